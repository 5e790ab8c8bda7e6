/*
 * Builds the menu scenes in code: a root object holding every menu canvas, the scripts that switch
 * between them, a scrolling background with its settings panel and drifting decoration prefabs,
 * and a loader aimed at the game scene. Only the main menu and background canvases start enabled;
 * options, level settings and exit start disabled. MainMenuButtons and MenuFunctionality are
 * handed all the canvases at the end. Each handler component is created before any button that
 * calls it, because buttons are wired straight to its methods. BuildLoadScene makes only the
 * loader.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using static Build;

/// <summary>
/// The "Menu" scene and the "LoadScene" scene: the menus that are kept across loads, their
/// scrolling background with its decorations, and a loader that brings in the game under them.
/// </summary>
public static class MenuScene
{
    public static void BuildMenu()
    {
        GameObject keepAlive = Obj("MainMenuKeepAlive", null);
        MenuFunctionality menu = keepAlive.AddComponent<MenuFunctionality>();
        keepAlive.AddComponent<KeepMenuObjects>();
        Obj("EventSystem", keepAlive.transform).AddComponent<EventSystem>();

        // Build.AddButton's sound listener and Look in Program both find this object by the name
        // MenuScripts, so renaming it breaks both.
        GameObject scripts = Obj("MenuScripts", keepAlive.transform);
        MainMenuButtons buttons = scripts.AddComponent<MainMenuButtons>();
        // The first AudioSource plays button sounds and the second holds the music. They sit on
        // one object, so only the references stored here tell them apart.
        AudioSource sounds = scripts.AddComponent<AudioSource>();
        sounds.playOnAwake = false;
        AudioSource music = scripts.AddComponent<AudioSource>();
        music.clip = Clip("MenuMusic");
        MenuSoundScript soundScript = scripts.AddComponent<MenuSoundScript>();
        soundScript.menuSounds = sounds;
        soundScript.sounds = new[] { Clip("Click") };
        scripts.AddComponent<MenuBackgroundMusicHandler>().menuBG = music;

        // Main menu.
        GameObject main = AddCanvas("MainMenu", keepAlive.transform, true);
        // The main menu buttons run from top to bottom, 50 units apart, from y 120 to -80.
        Button quickStart = AddButton("QuickStartButton", main.transform, "Quick Start", buttons.QuickStart, 0, 120);
        Button resume = AddButton("ContinueButton", main.transform, "Continue", buttons.Continue, 0, 70);
        AddButton("OptionsButton", main.transform, "Options", buttons.Options, 0, 20);
        AddButton("LevelSelectButton", main.transform, "Level Settings", buttons.LevelSelect, 0, -30);
        AddButton("ExitButton", main.transform, "Exit", buttons.Exit, 0, -80);
        AddLabel("Version", main.transform, "", 500, -330).gameObject.AddComponent<versionator>();
        AddImage("PressHint", main.transform, Blank("Hint", 200, 20), 0, -200).gameObject.AddComponent<BlinkBlink>();
        AddImage("Tutorial", main.transform, Blank("Tutorial", 300, 200), 0, 0).gameObject.AddComponent<DisableOnLaunch>();
        Animator intro = AddImage("IntroFlash", main.transform, Blank("Flash", 1280, 720)).gameObject.AddComponent<Animator>();
        // Unscaled time keeps the intro running at real speed whatever Time.timeScale is, zero
        // included.
        intro.updateMode = AnimatorUpdateMode.UnscaledTime;
        intro.stateLoops = false;
        // Looping is off, and AnimationAutoDestroy is attached as a state behaviour.
        intro.stateBehaviours.Add(ScriptableObject.CreateInstance<AnimationAutoDestroy>());

        // Options.
        GameObject options = AddCanvas("OptionsMenu", keepAlive.transform, false);
        OptionsMenuButtons optionButtons = options.AddComponent<OptionsMenuButtons>();
        AddButton("QualityDown", options.transform, "-", optionButtons.DecreaseQuality, -120, 100);
        optionButtons.qualityLevelText = AddLabel("QualityText", options.transform, "", 0, 100);
        AddButton("QualityUp", options.transform, "+", optionButtons.IncreaseQuality, 120, 100);
        // Volume is a whole number from 0 to 30. Both option sliders ignore the slider passed in
        // and call setters with no arguments.
        optionButtons.volumeSlider = AddSlider("Volume", options.transform, 0, 30, true, s => optionButtons.SetVolumeLevel(), 0, 40);
        optionButtons.volumeLevelText = AddLabel("VolumeText", options.transform, "", 150, 40);
        // Game speed is continuous, from 0.25 to 3.
        optionButtons.gameSpeedSlider = AddSlider("GameSpeed", options.transform, 0.25f, 3f, false, s => optionButtons.SetGameSpeed(), 0, -20);
        optionButtons.gameSpeedText = AddLabel("GameSpeedText", options.transform, "", 150, -20);
        Button optionsBack = AddButton("OptionsBack", options.transform, "Back", buttons.Back, 0, -120);

        // Level settings.
        GameObject level = AddCanvas("LevelSelectMenu", keepAlive.transform, false);
        LevelSelectMenuButtons levelButtons = level.AddComponent<LevelSelectMenuButtons>();
        // These five sliders take whole numbers and pass the slider straight to the
        // LevelSelectMenuButtons setters; minimum and maximum planet size share the range 10 to
        // 300.
        levelButtons.minPlanetSizeSlider = AddSlider("MinPlanetSize", level.transform, 10, 300, true, levelButtons.SetMinPlanetSize, 0, 150);
        levelButtons.minPlanetSizeText = AddLabel("MinPlanetSizeText", level.transform, "", 150, 150);
        levelButtons.maxPlanetSizeSlider = AddSlider("MaxPlanetSize", level.transform, 10, 300, true, levelButtons.SetMaxPlanetSize, 0, 110);
        levelButtons.maxPlanetSizeText = AddLabel("MaxPlanetSizeText", level.transform, "", 150, 110);
        levelButtons.numberOfPlanetsSlider = AddSlider("NumberOfPlanets", level.transform, 1, 20, true, levelButtons.SetNumberOfPlanets, 0, 70);
        levelButtons.numberOfPlanetsText = AddLabel("NumberOfPlanetsText", level.transform, "", 150, 70);
        levelButtons.gravityScaleSlider = AddSlider("GravityScale", level.transform, 1, 100, true, levelButtons.SetGravityScale, 0, 30);
        levelButtons.gravityScaleText = AddLabel("GravityScaleText", level.transform, "", 150, 30);
        levelButtons.bulletTimeSlider = AddSlider("BulletTime", level.transform, 1, 30, true, levelButtons.SetBulletTime, 0, -10);
        levelButtons.bulletTimeText = AddLabel("BulletTimeText", level.transform, "", 150, -10);
        AddButton("DefaultsButton", level.transform, "Defaults", levelButtons.SetDefaults, -200, -60);
        AddButton("EasyButton", level.transform, "Easy", levelButtons.SetEasy, 0, -60);
        AddButton("HardButton", level.transform, "Hard", levelButtons.SetHard, 200, -60);
        AddButton("SinglePlayerButton", level.transform, "Single Player", buttons.SinglePlayer, -100, -110);
        AddButton("MultiPlayerButton", level.transform, "Multi Player", buttons.MultiPlayer, 100, -110);
        // Play calls the same QuickStart handler as the main menu's Quick Start button.
        Button play = AddButton("PlayButton", level.transform, "Play", buttons.QuickStart, -100, -160);
        Button levelResume = AddButton("LevelContinueButton", level.transform, "Continue", buttons.Continue, 100, -160);
        AddButton("LevelBack", level.transform, "Back", buttons.Back, 0, -210);

        // Exit prompt.
        GameObject exit = AddCanvas("ExitMenu", keepAlive.transform, false);
        AddLabel("ExitQuestion", exit.transform, "Leave the game?", 0, 50);
        AddButton("LeaveButton", exit.transform, "Leave", buttons.Leave, -100, 0);
        Button returnButton = AddButton("ReturnButton", exit.transform, "Return", buttons.Return, 100, 0);

        // Scrolling background with its settings panel and drifting decorations.
        GameObject background = AddCanvas("MenuBackground", keepAlive.transform, true);
        // The background canvas moves to the screen's centre in pixels, relative to the root at
        // the origin: for example, (640, 360) on a 1280 by 720 screen.
        background.transform.localPosition = new Vector3(Screen.width / 2f, Screen.height / 2f, 0);
        RawImage raw = background.AddComponent<RawImage>();
        SlidingSpriteBackground sliding = background.AddComponent<SlidingSpriteBackground>();
        sliding.backgrounds = Blanks("Background", 3, 512);
        sliding.backgroundRenderer = raw;
        Flow flow = background.AddComponent<Flow>();
        // Flow spawns the comet, a decoration that does not spin, and SpawnRandomShit spawns the
        // spinning asteroid; both use randomScale 2.
        flow.spawnThis = Decoration("Comet", false);
        flow.menuBackground = background;
        flow.menuSliding = sliding;
        flow.menuRectangle = background.GetComponent<RectTransform>();
        flow.randomScale = 2;
        SpawnRandomShit spawner = background.AddComponent<SpawnRandomShit>();
        spawner.spawnThis = Decoration("Asteroid", true);
        spawner.menuBackground = background;
        spawner.randomScale = 2;

        GameObject panel = UI("BackgroundSettings", background.transform, 400, 300, 560, 0);
        ShowHideList list = panel.AddComponent<ShowHideList>();
        list.text = AddButton("ShowHideButton", panel.transform, "<<", list.ShowHide, -180, 0).GetComponentInChildren<Text>();
        // Background takes whole numbers from 0 to 2, one index per sprite in the three-sprite
        // set. Repeat and both speeds are continuous, with the speeds running from -3 to 3.
        list.sliders = new[]
        {
            AddSlider("Repeat", panel.transform, 1, 10, false, sliding.SetRepeat, 0, 90),
            AddSlider("SpeedX", panel.transform, -3, 3, false, sliding.SetSpeedX, 0, 50),
            AddSlider("SpeedY", panel.transform, -3, 3, false, sliding.SetSpeedY, 0, 10),
            AddSlider("Background", panel.transform, 0, 2, true, sliding.SetBackground, 0, -30),
        };
        // The click lambda captures flowToggle before the component can exist, since it goes on
        // the button's own object. The lambda reads the variable only when clicked, and by then it
        // holds the component.
        FlowDisableEnable flowToggle = null;
        GameObject toggle = AddButton("FlowToggle", panel.transform, "Decorations", () => flowToggle.FlowEnableDisable(), 0, -70).gameObject;
        flowToggle = toggle.AddComponent<FlowDisableEnable>();
        flowToggle.flow = flow;
        // The check box is a child of the toggle button, so Look skips it as an image inside a
        // selectable.
        flowToggle.checkBox = AddImage("CheckBox", toggle.transform, Blank("Check", 20, 20), -90, 0);

        // Both Continue buttons start non-interactable and carry the ContinueButtons tag.
        resume.interactable = false;
        resume.tag = "ContinueButtons";
        levelResume.interactable = false;
        levelResume.tag = "ContinueButtons";
        // Chained assignment gives MainMenuButtons and MenuFunctionality the same canvas
        // references.
        buttons.mainMenu = menu.mainMenu = main;
        buttons.optionsMenu = menu.optionsMenu = options;
        buttons.levelSelectMenu = menu.levelSelectMenu = level;
        buttons.exitMenu = menu.exitMenu = exit;
        buttons.menuBackground = menu.menuBackground = background;
        // Each menu's default is one of its buttons: Continue, Back, Play and Return.
        buttons.mainMenuDefault = resume.gameObject;
        buttons.optionsDefault = optionsBack.gameObject;
        buttons.levelSelectDefault = play.gameObject;
        buttons.exitDefault = returnButton.gameObject;
        buttons.quickStartButton = quickStart.gameObject;
        buttons.continueButtons = new[] { resume, levelResume };
        menu.continueButton = resume;
        menu.quickStartButton = quickStart;

        // The loader is a root object outside MainMenuKeepAlive, aimed at the scene that Program
        // registers as TestSceneStartup.
        Obj("Loader", null).AddComponent<LoadMenu>().sceneName = "TestSceneStartup";
    }

    public static void BuildLoadScene()
    {
        Obj("Loader", null).AddComponent<LoadMenu>().sceneName = "TestSceneStartup";
    }

    /// <summary>A decoration prefab that drifts with the background; spinners turn and animate,
    /// the others rotate.</summary>
    static GameObject Decoration(string name, bool spinner)
    {
        // It has no parent, and the 64 by 64 RectTransform matches the sprite.
        GameObject go = new GameObject(name);
        RectTransform rect = go.AddComponent<RectTransform>();
        rect.sizeDelta = new Vector2(64, 64);
        go.AddComponent<Image>().sprite = Blank(name, 64, 64);
        go.AddComponent<BoxCollider2D>();
        go.AddComponent<RectBoxSize>();
        go.AddComponent<MoveSpeed>();
        if (spinner)
        {
            go.AddComponent<TurnTurn>();
            go.AddComponent<AnimationSpeed>().animator = go.AddComponent<Animator>();
        }
        else
        {
            go.AddComponent<RotateThis>();
        }
        // The caller receives whatever Engine.Prefab returns for this object.
        return Engine.Prefab(go);
    }
}

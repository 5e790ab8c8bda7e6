/*
 * Tests of the menus: startup state, switching canvases, options and level settings that persist
 * across starts, and the scrolling menu background with its spawned decorations and speed sliders.
 * Fresh begins with no PlayerPrefs file, while Restart starts again on the saved one, so each
 * setting is checked once as applied and again after the next start.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

public class MenuTests
{
    [Fact]
    public void StartLoadsTheGameUnderThePausedMainMenu()
    {
        Fresh();
        // A fresh start has both players loaded but paused under the main menu, at time scale 0,
        // with Continue disabled.
        Assert.Equal("TestSceneStartup", Engine.activeScene);
        Assert.NotNull(Find("1"));
        Assert.NotNull(Find("2"));
        Assert.True(MenuFunctionality.isPaused);
        Assert.Equal(0f, Time.timeScale);
        Assert.True(CanvasOn("MainMenu"));
        Assert.False(Get<Button>("ContinueButton").interactable);
        Assert.Equal("Demo Version 1.0", Text("Version"));
        Assert.Contains("paused, music on", Game.Look());
    }

    [Fact]
    public void MenusShowTheirCanvasesAndEscapePausesAGameThatContinueResumes()
    {
        Fresh();
        Do("click", "OptionsButton");
        Assert.True(CanvasOn("OptionsMenu"));
        Assert.False(CanvasOn("MainMenu"));
        Do("click", "OptionsBack");
        Do("click", "LevelSelectButton");
        Assert.True(CanvasOn("LevelSelectMenu"));
        Do("click", "LevelBack");
        Assert.False(CanvasOn("LevelSelectMenu"));
        Do("click", "ExitButton");
        Assert.True(CanvasOn("ExitMenu"));
        // The exit dialog opens over the main menu, which stays on.
        Assert.True(CanvasOn("MainMenu"));
        Do("click", "ReturnButton");
        Assert.False(CanvasOn("ExitMenu"));
        // Command is called directly because a disabled button returns this message instead of the
        // empty reply that Do requires.
        Assert.Equal("ContinueButton is not interactable\n", Game.Command("click", "ContinueButton"));

        Do("click", "QuickStartButton");
        Wait(1);
        Assert.False(MenuFunctionality.isPaused);
        Assert.False(CanvasOn("MainMenu"));
        Do("key", "Escape");
        Assert.True(MenuFunctionality.isPaused);
        Assert.True(CanvasOn("MainMenu"));
        // Look reports the music as on after Escape pauses the game.
        Assert.Contains("music on", Game.Look());
        Do("click", "ContinueButton");
        Assert.False(MenuFunctionality.isPaused);
        Assert.False(CanvasOn("MainMenu"));
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void OptionsApplyAndComeBackAtTheNextStart()
    {
        Fresh();
        Do("click", "OptionsButton");
        string before = Text("QualityText");
        Do("click", "QualityUp");
        string quality = Text("QualityText");
        Assert.NotEqual(before, quality);
        // The label shows the name of the active QualitySettings level.
        Assert.Equal(quality, QualitySettings.names[QualitySettings.GetQualityLevel()]);
        // Volume 15 shows "15" and sets AudioListener.volume to 0.5; GameSpeed 1.5 shows two
        // decimals as "x1.50".
        Do("slide", "Volume", "15");
        Do("slide", "GameSpeed", "1.5");
        Assert.Equal("15", Text("VolumeText"));
        Assert.Equal(0.5f, AudioListener.volume);
        Assert.Equal("x1.50", Text("GameSpeedText"));
        Assert.Equal(1.5f, MenuFunctionality.gameSpeed);

        Restart();
        Assert.Equal(quality, Text("QualityText"));
        Assert.Equal(quality, QualitySettings.names[QualitySettings.GetQualityLevel()]);
        // After a restart the sliders, listener volume and game speed all come back from
        // PlayerPrefs.
        Assert.Equal(15f, Get<Slider>("Volume").value);
        Assert.Equal(0.5f, AudioListener.volume);
        Assert.Equal("x1.50", Text("GameSpeedText"));
        Assert.Equal(1.5f, MenuFunctionality.gameSpeed);
    }

    [Fact]
    public void QualityStopsAtItsEnds()
    {
        Fresh();
        Do("click", "OptionsButton");
        // Eight clicks run past either end; the stored level is 0 at "Very Low", and -1 would mean
        // it was never saved.
        for (int i = 0; i < 8; i++) Do("click", "QualityUp");
        Assert.Equal("Ultra", Text("QualityText"));
        for (int i = 0; i < 8; i++) Do("click", "QualityDown");
        Assert.Equal("Very Low", Text("QualityText"));
        Assert.Equal(0, PlayerPrefs.GetInt("QualityLevel", -1));
    }

    [Fact]
    public void LevelPresetsAndSlidersReachPlayerPrefsAndTheNextGame()
    {
        Fresh();
        Do("click", "LevelSelectButton");
        Do("click", "HardButton");
        // The Hard preset sets these four labels and writes its values to PlayerPrefs at once.
        Assert.Equal(new[] { "30", "120", "40", "10" },
            new[] { "GravityScaleText", "MaxPlanetSizeText", "MinPlanetSizeText", "NumberOfPlanetsText" }.Select(Text));
        Assert.Equal(30, PlayerPrefs.GetInt("GravityScale"));
        Do("click", "EasyButton");
        Do("slide", "NumberOfPlanets", "5");
        Assert.Equal("5", Text("NumberOfPlanetsText"));
        Assert.Equal(5, PlayerPrefs.GetInt("NumberOfPlanets"));
        Do("click", "PlayButton");
        Wait(1);
        GameObject[] planets = Planets();
        Assert.Equal(5, planets.Length);
        // With the Easy preset and 5 planets, each scale lies in 0.15..0.65 and the effector pulls
        // with -10 times the scale, -4 for a scale of 0.4, matching the gravity of 10 restored
        // below.
        Assert.All(planets, p => Assert.InRange(p.transform.localScale.x, 0.15f, 0.65f));
        Assert.All(planets, p => Assert.Equal(-10f * p.transform.localScale.x, p.GetComponent<PointEffector2D>().forceMagnitude, 3));

        Restart();
        Assert.Equal(5f, Get<Slider>("NumberOfPlanets").value);
        Assert.Equal(10f, Get<Slider>("GravityScale").value);
    }

    [Fact]
    public void MenuBackgroundScrollsWhilePausedAndSpawnsDecorationsThatTheToggleStops()
    {
        Fresh();
        // Repeat starts at 3 and is already saved to PlayerPrefs at the first start.
        Assert.Equal(3f, Get<Slider>("Repeat").value);
        Assert.Equal(3f, PlayerPrefs.GetFloat("Repeat"));
        // A Flow with no background set finds the one named MenuBackground.
        Flow unset = new GameObject("Spawner").AddComponent<Flow>();
        // Copies what to spawn and the sliding background from the existing Flow, leaving its
        // background unset.
        unset.spawnThis = Get<Flow>("MenuBackground").spawnThis;
        unset.menuSliding = Get<SlidingSpriteBackground>("MenuBackground");
        RawImage background = Get<RawImage>("MenuBackground");
        // uvRect width is the 1280 screen width over 512 times the repeat, 7.5 for a repeat of 3.
        Assert.Equal(1280f / 512 * 3, background.uvRect.width, 3);
        float x = background.uvRect.x;
        Wait(12);
        // Twelve seconds on the paused menu scroll the background, and the new Flow has found
        // MenuBackground and spawned children of its own.
        Assert.True(background.uvRect.x > x);
        Assert.Same(Find("MenuBackground"), unset.menuBackground);
        Assert.True(unset.transform.childCount > 0);
        Transform[] decorations = Decorations();
        Assert.Contains(decorations, d => d.name == "Comet(Clone)");
        Assert.Contains(decorations, d => d.name == "Asteroid(Clone)");
        Vector3 place = decorations[0].position;
        Wait(1);
        // Decorations include comets and asteroids and keep moving.
        Assert.NotEqual(place, decorations[0].position);

        Do("click", "FlowToggle");
        // Turning the toggle off saves 0 and disables the Flow, so no new comets appear in 20 s.
        Assert.Equal(0, PlayerPrefs.GetInt("FlowCheck"));
        Assert.False(Get<Flow>("MenuBackground").enabled);
        int comets = Decorations().Count(d => d.name == "Comet(Clone)");
        Wait(20);
        Assert.Equal(comets, Decorations().Count(d => d.name == "Comet(Clone)"));
        Do("click", "FlowToggle");
        Assert.True(Get<Flow>("MenuBackground").enabled);

        Do("click", "QuickStartButton");
        Wait(1);
        x = background.uvRect.x;
        Wait(1);
        // Once a game is running the background stops scrolling.
        Assert.Equal(x, background.uvRect.x);
    }

    static Transform[] Decorations()
    {
        Transform menu = Find("MenuBackground").transform;
        // Decorations are the children of MenuBackground whose names end in "(Clone)".
        return Enumerable.Range(0, menu.childCount).Select(menu.GetChild).Where(t => t.name.EndsWith("(Clone)")).ToArray();
    }

    [Fact]
    public void DecorationsNeverSpawnOnAnotherCollider()
    {
        Fresh();
        Wait(60);
        Transform[] decorations = Decorations();
        // After 60 s there are more than four decorations, and within a radius of 10 no other
        // clone's collider overlaps any of them.
        Assert.True(decorations.Length > 4);
        foreach (Transform d in decorations)
            Assert.DoesNotContain(Physics2D.OverlapCircleAll(d.position, 10), c => c.gameObject != d.gameObject && c.name.EndsWith("(Clone)"));
    }

    [Fact]
    public void ChosenBackgroundStaysWhenTheRepeatChanges()
    {
        Fresh();
        Do("slide", "Background", "2");
        Do("slide", "Repeat", "5");
        Wait(0.1f);
        RawImage background = Get<RawImage>("MenuBackground");
        Assert.Equal("Background2", background.texture.name);
        // The texture picked with Background stays Background2 while Repeat 5 widens uvRect to
        // 1280/512*5, that is 12.5.
        Assert.Equal(1280f / 512 * 5, background.uvRect.width, 3);
        Assert.Equal(2, PlayerPrefs.GetInt("BackgroundNumber"));
    }

    [Fact]
    public void AfterAResizeDecorationOffsetsMatchAFreshStartAtThatSize()
    {
        Fresh();
        Do("slide", "SpeedX", "3");
        Do("slide", "SpeedY", "-3");
        Do("resize", "1024", "768");
        Flow flow = Get<Flow>("MenuBackground");
        int[] resized = { flow.offsetX, flow.offsetY };

        Restart(1024, 768);
        Do("slide", "SpeedX", "3");
        Do("slide", "SpeedY", "-3");
        flow = Get<Flow>("MenuBackground");
        Assert.Equal(new[] { flow.offsetX, flow.offsetY }, resized);
        // Offsets after a resize equal a fresh start at 1024×768; SpeedX 3 gives
        // e^3/30*512/3*768/1024, about 85.7, truncated to 85.
        Assert.Equal((int)(Mathf.Exp(3) / 30 * 512 / 3 * 768 / 1024), flow.offsetX);
    }

    [Fact]
    public void SpeedSlidersSnapNearZeroAndGrowExponentiallyWithTheirSign()
    {
        Fresh();
        SlidingSpriteBackground sliding = Get<SlidingSpriteBackground>("MenuBackground");
        // Speed is e^|slider|/30 with the slider's sign, so a slider at 0.405 gives about
        // 1.4994/30, that is 0.05; the SpeedY default of -0.405 gives -0.05.
        Assert.Equal(0.05f, sliding.slidingSpeedX, 5);
        Assert.Equal(-0.405f, Get<Slider>("SpeedY").value, 3);
        Do("slide", "SpeedX", "0.02");
        // Slider values close to zero, such as 0.02 and -0.03, snap the speed to 0.
        Assert.Equal(0f, sliding.slidingSpeedX);
        Do("slide", "SpeedX", "-0.5");
        Assert.Equal(-Mathf.Exp(0.5f) / 30, sliding.slidingSpeedX, 5);
        Do("slide", "SpeedY", "-0.03");
        Assert.Equal(0f, sliding.slidingSpeedY);
        Do("slide", "SpeedY", "1");
        // A slider at 1 gives e/30, about 0.0906, and that speed is saved as SlidingSpeedY.
        Assert.Equal(Mathf.Exp(1) / 30, sliding.slidingSpeedY, 5);
        Assert.Equal(sliding.slidingSpeedY, PlayerPrefs.GetFloat("SlidingSpeedY"));

        Do("slide", "SpeedX", "2");
        Do("slide", "SpeedY", "-1.5");
        Restart();
        sliding = Get<SlidingSpriteBackground>("MenuBackground");
        // After a restart the sliders read back 2 and -1.5 to four decimals, restored from the
        // saved speeds.
        Assert.Equal(2f, Get<Slider>("SpeedX").value, 4);
        Assert.Equal(-1.5f, Get<Slider>("SpeedY").value, 4);
        Assert.Equal(Mathf.Exp(2) / 30, sliding.slidingSpeedX, 5);
        Assert.Equal(-Mathf.Exp(1.5f) / 30, PlayerPrefs.GetFloat("SlidingSpeedY"), 5);
    }
}

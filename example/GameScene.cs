/*
 * Builds the match scene in code: cameras, two players with their bullet prefabs, a planet prefab
 * handed to the level generator, trigger edges around the view, the HUD and the end-game menu.
 * BuildGame creates the pieces in dependency order: the bullets come before the players that fire
 * them, and the players come before the level and the end menu, which hold references to them.
 * Each helper returns the object or component whose fields BuildGame then fills. References are
 * wired by direct assignment, except the button sound in Build.AddButton, which is found by name.
 */
using UnityEngine;
using UnityEngine.UI;
using static Build;

/// <summary>
/// The "TestSceneStartup" scene: the camera with its trails, the two players, the planets' level,
/// the HUD and the end-game panel with its score tables.
/// </summary>
public static class GameScene
{
    public static void BuildGame()
    {
        // The camera stands ten units back on z, and every object built here sits on the z = 0
        // plane.
        GameObject cameraObject = Obj("Main Camera", null);
        cameraObject.tag = "MainCamera";
        cameraObject.transform.position = new Vector3(0, 0, -10);
        cameraObject.AddComponent<Camera>();
        // Six trail renderers hang under the camera; Look in Program lists only trails whose
        // parent is named Main Camera.
        foreach (string trail in new[] { "Trail1", "Trail12", "Trail13", "Trail2", "Trail22", "Trail23" })
            Obj(trail, cameraObject.transform).AddComponent<TrailRenderer>();
        GameObject bulletCamObject = Obj("BulletCam", null);
        Camera bulletCam = bulletCamObject.AddComponent<Camera>();
        // The bullet camera starts off. Its viewport is in the lower-left corner, 30% of the
        // screen each way and inset by 5%.
        bulletCam.enabled = false;
        bulletCam.rect = new Rect(0.05f, 0.05f, 0.3f, 0.3f);

        // Each player's FireShell needs its bullet, so both bullets exist first: red goes to
        // player 1 and blue to player 2.
        GameObject bulletRed = Bullet("BulletRed");
        GameObject bulletBlue = Bullet("BulletBlue");
        // Players sit eight units either side of the centre. A turn of -45 for player 1 and 45 for
        // player 2 points each one's local up, where its fire flash and direction marker sit,
        // upwards and inwards.
        GameObject player1 = Player("1", -8, -45, bulletRed);
        GameObject player2 = Player("2", 8, 45, bulletBlue);

        RandomPlanets planets = Obj("Level", null).AddComponent<RandomPlanets>();
        planets.planet = Planet();
        planets.player1 = player1;
        planets.player2 = player2;
        planets.planetSprites = Blanks("Planet", 3, 128);
        // The level's scorch renderer is the same component as the one on the red bullet prefab's
        // Scorch child.
        planets.scorchMark = bulletRed.GetComponent<BulletBehaviour>().scorch.GetComponent<SpriteRenderer>();

        GameObject backdrop = Obj("GameBackground", null);
        Activator activator = backdrop.AddComponent<Activator>();
        activator.sr = backdrop.AddComponent<SpriteRenderer>();
        // The backdrop renderer starts disabled and has no sprite; Activator is given the three
        // space sprites.
        activator.sr.enabled = false;
        activator.backgrounds = Blanks("Space", 3, 1024);
        GameObject prop = Obj("Satellite", null, -3, 4);
        prop.AddComponent<SpriteRenderer>().sprite = Blank("Satellite", 40, 40);
        prop.AddComponent<TestAnimation>();

        // A frame of layer 8 triggers just outside the view, for the off-screen arrow's raycast.
        float halfWidth = 5f * Screen.width / Screen.height;
        // halfWidth scales 5 by the screen's aspect ratio. The 5f makes the product a float before
        // the division, so a 1280 by 720 screen gives 8.89, not the 5 that integer division would
        // give. Each edge is one unit thick and centred half a unit out, so its inner face lies on
        // y = ±5 or x = ±halfWidth. The lengths of 40 and 20 run past the corners.
        Edge("EdgeTop", 0, 5.5f, 40, 1);
        Edge("EdgeBottom", 0, -5.5f, 40, 1);
        Edge("EdgeLeft", -halfWidth - 0.5f, 0, 1, 20);
        Edge("EdgeRight", halfWidth + 0.5f, 0, 1, 20);

        GameObject hud = AddCanvas("HUD", null, true);
        PlayerText("1", hud.transform, -500);
        // Only player 2's readout gets DisableIfSinglePlayer.
        PlayerText("2", hud.transform, 500).gameObject.AddComponent<DisableIfSinglePlayer>();
        TurnImage("Player-HUD-Red-Img", hud.transform, -560);
        TurnImage("Player-HUD-Blue-Img", hud.transform, 560);
        ControlsImageChanger controls = UI("Controls", hud.transform, 300, 100, 0, -300).AddComponent<ControlsImageChanger>();
        controls.empty = Blank("Empty", 1, 1);
        // Key stores the key's two sprites through the out field and shows the first one. From
        // left to right the keys are left, up, right, down and fire, at x -140, -80, -20, 20 and
        // 100.
        controls.fire = Key("FireKey", controls, 100, out controls.fireSp);
        controls.left = Key("LeftKey", controls, -140, out controls.leftSp);
        controls.right = Key("RightKey", controls, -20, out controls.rightSp);
        controls.up = Key("UpKey", controls, -80, out controls.upSp);
        controls.down = Key("DownKey", controls, 20, out controls.downSp);
        // The frame's own Image becomes pipImage, and its starting sprite is kept in pip.pip. It
        // shares the 1 by 1 empty sprite with the controls.
        PipImageChanger pip = AddImage("PIPBorder", hud.transform, Blank("Pip", 400, 220), -420, -220).gameObject.AddComponent<PipImageChanger>();
        pip.pipImage = pip.GetComponent<Image>();
        pip.pipRect = pip.GetComponent<RectTransform>();
        pip.empty = controls.empty;
        pip.pip = pip.pipImage.sprite;
        pip.bulletCam = bulletCam;
        pip.red = new Color(1, 0.3f, 0.3f);
        pip.blue = new Color(0.3f, 0.5f, 1);
        // The arrow starts hidden. Its distance label is its child, so the label moves with it.
        Image arrow = AddImage("ArrowIndicator", hud.transform, Blank("Arrow", 40, 40));
        arrow.enabled = false;
        DistanceText distance = arrow.gameObject.AddComponent<DistanceText>();
        distance.img = arrow;
        distance.distance = AddLabel("Distance", arrow.transform, "");
        AddImage("DPad", hud.transform, Blank("DPad", 120, 120), -540, -260).gameObject.AddComponent<DisableIfPC>();
        AddImage("Fire", hud.transform, Blank("FireButton", 120, 120), 540, -260).gameObject.AddComponent<DisableIfPC>();
        // HUDPauser is a separate root object with the HUD as the only entry in its list.
        Obj("HUDPauser", null).AddComponent<DisableOnPause>().disableThese = new[] { hud };

        // EndGame takes the players because its menu functions hold references to them.
        EndGame(player1, player2);
    }

    static GameObject Player(string name, float x, float turn, GameObject bullet)
    {
        GameObject player = Obj(name, null, x, 0);
        player.transform.rotation = Quaternion.Euler(0, 0, turn);
        player.AddComponent<SpriteRenderer>().sprite = Blank("Player" + name, 100, 100);
        // At Sprite.Create's default of 100 pixels per unit, the 100-pixel sprite is one unit
        // wide, so a radius of 0.5 matches its edge.
        player.AddComponent<CircleCollider2D>().radius = 0.5f;
        AudioSource shot = player.AddComponent<AudioSource>();
        shot.playOnAwake = false;
        shot.clip = Clip("Shot");
        FireShell fire = player.AddComponent<FireShell>();
        fire.audioSource = shot;
        fire.bullet = bullet;
        // Frames are named like Idle1-0 to Idle1-3; the sets hold 4 idle, 6 death and 9 firing
        // frames.
        fire.idleAnim = Blanks("Idle" + name + "-", 4, 100);
        fire.deathAnim = Blanks("Death" + name + "-", 6, 100);
        fire.fireAnim = Blanks("FireFlash" + name + "-", 9, 60);
        player.AddComponent<PositionToScreen>();
        fire.RCS = Obj("RCS", player.transform).AddComponent<Animator>();
        fire.RCS.stateBehaviours.Add(ScriptableObject.CreateInstance<GetAxis>());
        // The fire flash and the direction image sit above the centre in local space, so they turn
        // with the player.
        fire.firingAnimator = Obj("FireFlash", player.transform, 0, 0.8f).AddComponent<SpriteRenderer>();
        fire.directionIndicator = AddImage("Direction", player.transform, Blank("Direction", 20, 100), 0, 0.5f);
        // This is a separate trigger ring of radius 2, four times the body's radius, on its own
        // child object.
        CircleCollider2D blocker = Obj("PlanetBlocker", player.transform).AddComponent<CircleCollider2D>();
        blocker.isTrigger = true;
        blocker.radius = 2f;
        return player;
    }

    static GameObject Bullet(string name)
    {
        // Made with new GameObject rather than Obj, so it has no parent and keeps the default
        // position. The caller gets whatever Engine.Prefab returns.
        GameObject bullet = new GameObject(name);
        SpriteRenderer sr = bullet.AddComponent<SpriteRenderer>();
        bullet.AddComponent<CircleCollider2D>().radius = 0.1f;
        bullet.AddComponent<Rigidbody2D>();
        BulletBehaviour behaviour = bullet.AddComponent<BulletBehaviour>();
        bullet.AddComponent<ArrowIndicator>();
        behaviour.sr = sr;
        behaviour.trail = Obj("Trail", bullet.transform);
        behaviour.tr = behaviour.trail.AddComponent<TrailRenderer>();
        behaviour.scorch = Obj("Scorch", bullet.transform);
        behaviour.scorch.AddComponent<SpriteRenderer>().sprite = Blank("Scorch", 32, 32);
        behaviour.scorch.AddComponent<ScorchMarkScript>().scorchMark = Blanks("Scorch", 3, 32);
        behaviour.hitPlanet = Clip("HitPlanet");
        behaviour.hitPlayer = Clip("HitPlayer");
        // Every bullet carries both colour sets of 20 frames each.
        behaviour.ShellAnimationRed = Blanks("ShellRed", 20, 20);
        behaviour.ShellAnimationBlue = Blanks("ShellBlue", 20, 20);
        return Engine.Prefab(bullet);
    }

    static GameObject Planet()
    {
        GameObject planet = new GameObject("Planet");
        // The solid radius of 0.64 matches the 128-pixel sprite at 100 pixels per unit. A trigger
        // of radius 2.5 surrounds it, and the PointEffector2D on the same object is handed to
        // EffectorBulletExists.
        planet.AddComponent<CircleCollider2D>().radius = 0.64f;
        CircleCollider2D field = planet.AddComponent<CircleCollider2D>();
        field.isTrigger = true;
        field.radius = 2.5f;
        planet.AddComponent<EffectorBulletExists>().pe2d = planet.AddComponent<PointEffector2D>();
        // The sprite sits on a child, apart from the colliders on the root.
        Obj("Planet", planet.transform).AddComponent<SpriteRenderer>().sprite = Blank("Planet", 128, 128);
        return Engine.Prefab(planet);
    }

    static void Edge(string name, float x, float y, float width, float height)
    {
        GameObject edge = Obj(name, null, x, y);
        edge.layer = 8;
        BoxCollider2D box = edge.AddComponent<BoxCollider2D>();
        // As a trigger, each edge reports contacts without blocking movement.
        box.isTrigger = true;
        box.size = new Vector2(width, height);
    }

    static UpdateText PlayerText(string player, Transform hud, float x)
    {
        // Speed sits 20 units above, and angle 20 below, the middle of the 200 by 80 block.
        UpdateText text = UI("Player-" + player + "-Text", hud, 200, 80, x, 300).AddComponent<UpdateText>();
        text.speed = AddLabel("Speed" + player, text.transform, "", 0, 20);
        text.angle = AddLabel("Angle" + player, text.transform, "", 0, -20);
        UI("Interfacinator" + player, text.transform, 10, 10).AddComponent<TurnIndicator>();
        return text;
    }

    static void TurnImage(string name, Transform hud, float x)
    {
        // One sprite serves both turns, so only the colour tells them apart: white on the player's
        // turn, dark grey otherwise.
        PlayerTurnImageChanger changer = AddImage(name, hud, Blank("Turn", 80, 80), x, 300).gameObject.AddComponent<PlayerTurnImageChanger>();
        changer.image = changer.GetComponent<Image>();
        changer.playerTurn = changer.image.sprite;
        changer.enemyTurn = changer.image.sprite;
        changer.playerTurnColor = Color.white;
        changer.enemyTurnColor = new Color(0.3f, 0.3f, 0.3f);
    }

    static Image Key(string name, ControlsImageChanger controls, float x, out Sprite[] sprites)
    {
        // Each key gets two sprites, named like FireKey0 and FireKey1, and the image starts on the
        // first.
        sprites = Blanks(name, 2, 40);
        return AddImage(name, controls.transform, sprites[0], x, 0);
    }

    static void EndGame(GameObject player1, GameObject player2)
    {
        // The outer canvas is enabled, but the menu below it has its own disabled Canvas.
        // Program.Shown therefore treats everything in the menu as hidden until that inner canvas
        // is turned on.
        GameObject canvas = AddCanvas("EndGameCanvas", null, true);
        EndGameMenuFunctions functions = canvas.AddComponent<EndGameMenuFunctions>();
        HSController scores = canvas.AddComponent<HSController>();
        canvas.AddComponent<MD5Test>();
        GameObject menu = UI("EndGameMenu", canvas.transform, 600, 500);
        menu.AddComponent<Canvas>().enabled = false;
        EndGameBehaviour end = menu.AddComponent<EndGameBehaviour>();
        end.hsc = scores;
        end.endGameText = AddLabel("EndGameText", menu.transform, "", 0, 220);
        // Ending an edit passes the typed text to HSController.SetName.
        end.nameField = AddField("NameField", menu.transform, scores.SetName, 0, 170);

        GameObject local = UI("LocalScores", menu.transform, 300, 250, 0, 20);
        end.scoreBoardTexts = new Text[5];
        // The five rows are 40 apart: y = 80, 40, 0, -40 and -80 for Score1 to Score5.
        for (int i = 0; i < 5; i++) end.scoreBoardTexts[i] = AddLabel("Score" + (i + 1), local.transform, "", 0, 80 - 40 * i);
        // The buttons in both tables call the same ToggleOnlineScores handler.
        Button showOnline = AddButton("ShowOnlineScores", local.transform, "Online Scores", functions.ToggleOnlineScores, 0, -120);

        GameObject online = UI("OnlineScores", menu.transform, 300, 250, 0, 20);
        // The online table starts inactive, so only the local table shows at first.
        online.SetActive(false);
        scores.HSLine = AddLabel("HSLine", online.transform, "", -100, 40);
        scores.HSName = AddLabel("HSName", online.transform, "", 0, 40);
        scores.HSScore = AddLabel("HSScore", online.transform, "", 100, 40);
        HighScoreButtons pages = online.AddComponent<HighScoreButtons>();
        pages.hsc = scores;
        // The page field's text is dropped, and SetPage is called with no arguments.
        pages.pageNumber = AddField("PageNumber", online.transform, text => pages.SetPage(), 0, -80);
        AddButton("PreviousPage", online.transform, "<", pages.PreviousPage, -120, -80);
        AddButton("NextPage", online.transform, ">", pages.NextPage, 120, -80);
        Button showLocal = AddButton("ShowLocalScores", online.transform, "Local Scores", functions.ToggleOnlineScores, 0, -120);

        Button replay = AddButton("EGReplay", menu.transform, "Replay", functions.Restart, -100, -180);
        Button mainMenu = AddButton("EGMainMenu", menu.transform, "Main Menu", functions.MainMenu, 100, -180);
        AddButton("SendScore", menu.transform, "Send Score", end.SendScore, -100, -220);
        AddButton("BuyGame", menu.transform, "Buy", end.BuyGame, 100, -220);
        Sprite up = Blank("Up", 40, 20), down = Blank("Down", 40, 20);
        GameObject[] showHide = new GameObject[2];
        for (int i = 0; i < 2; i++)
        {
            // Two buttons at x -280 and 280 share the ShowHide handler and the same up and down
            // sprites. Each starts with the up sprite and the label Hide.
            Button button = AddButton("ShowHide" + (i + 1), menu.transform, "Hide", functions.ShowHide, i == 0 ? -280 : 280, 240);
            UpDown arrow = button.gameObject.AddComponent<UpDown>();
            arrow.upSprite = up;
            arrow.downSprite = down;
            arrow.arrowImage = button.GetComponent<Image>();
            arrow.arrowImage.sprite = up;
            // arrowText is the label that AddButton created as the button's child.
            arrow.arrowText = button.GetComponentInChildren<Text>();
            showHide[i] = button.gameObject;
        }

        functions.replayButton = replay.gameObject;
        functions.menuButton = mainMenu.gameObject;
        functions.showHideButton1 = showHide[0];
        functions.showHideButton2 = showHide[1];
        functions.player1 = player1;
        functions.player2 = player2;
        functions.endGameMenu = menu;
        functions.localScoreTable = local;
        functions.onlineScoreTable = online;
        functions.showOnlineScores = showOnline.gameObject;
        functions.showLocalScores = showLocal.gameObject;
    }
}

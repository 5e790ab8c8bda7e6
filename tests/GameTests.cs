/*
 * Tests that play through aiming, firing, scoring and the end panel by driving the game with
 * Play's helpers. Each test begins with Fresh or Restart, then issues clicks, slides and key
 * presses and advances time with Wait, at 60 frames a second. Aim, PlanetsAway, Shell and Score,
 * defined below, set up a clean line of fire and read back what a shot did. Shot runs a whole
 * single-player game for each damage case, so each call starts again from an empty PlayerPrefs
 * file.
 */
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

public class GameTests
{
    /// <summary>
    /// Sets an absolute z rotation rather than turning; in these tests 270 for player 1 and 90 for
    /// player 2 point each at the other.
    /// </summary>
    static void Aim(string player, float turn) { Find(player).transform.rotation = Quaternion.Euler(0, 0, turn); }
    /// <summary>
    /// Moving the holder moves all its child planets with it, which clears the flight path without
    /// changing how many planets there are.
    /// </summary>
    static void PlanetsAway() { Find("Planet Holder").transform.position = new Vector3(1000, 1000, 0); }
    /// <summary>
    /// Either player's shell clone, or null when no shell is in flight.
    /// </summary>
    static GameObject Shell() { return Find("BulletRed(Clone)") ?? Find("BulletBlue(Clone)"); }
    static float Score()
    {
        // Strips the words around the number, so "That shot got you 4,500 points!" parses to 4500
        // with AllowThousands under the invariant culture.
        string text = Text("EndGameText").Replace("That shot got you ", "").Replace(" points!", "");
        return float.Parse(text, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture);
    }

    [Fact]
    public void PlanetsFollowTheSettingsAndKeepApartFromEachOtherAndThePlayers()
    {
        Fresh();
        Do("click", "LevelSelectButton");
        // Slider values 20 and 60 become planet scales 0.2 and 0.6, the range checked below.
        Do("slide", "MinPlanetSize", "20");
        Do("slide", "MaxPlanetSize", "60");
        QuickStart(singlePlayer: true, planets: 8);
        GameObject[] planets = Planets();
        Assert.Equal(8, planets.Length);
        foreach (GameObject p in planets)
        {
            float size = p.transform.localScale.x;
            Assert.InRange(size, 0.2f, 0.6f);
            Assert.All(planets.Where(q => q != p), q =>
                Assert.True(Vector2.Distance(p.transform.position, q.transform.position) > 0.64f * (size + q.transform.localScale.x)));
            foreach (string player in new[] { "1", "2" })
                Assert.True(Vector2.Distance(p.transform.position, Find(player).transform.position) > 2f + 0.64f * size);
        }
        // Both FireShell components hold the same turn value, and single player starts on player
        // 1.
        Assert.Equal("1", Player("1").playerTurn);
        Assert.Equal("1", Player("2").playerTurn);
    }

    [Fact]
    public void ArrowKeysTurnThePlayerAndSpeedStaysWithinOneToTwelve()
    {
        Fresh();
        QuickStart(singlePlayer: true);
        float turn = Find("1").transform.eulerAngles.z;
        // The third argument sets how long the key is held; it is passed straight to Game.Command.
        Do("key", "LeftArrow", "30");
        float turned = Find("1").transform.eulerAngles.z;
        Assert.True(turned > turn);
        // For this small turn the Angle1 label is z plus 90, wrapped at 360 and shown with one
        // decimal.
        Assert.Equal(((turned + 90) % 360).ToString("0.0"), Text("Angle1"));
        Do("key", "RightArrow", "60");
        Assert.True(Find("1").transform.eulerAngles.z < turned);
        // A long hold drives speed to its cap of 12, where the Direction image's fill is full; the
        // same hold on DownArrow reaches the floor of 1.
        Do("key", "UpArrow", "600");
        Assert.Equal(12f, Player("1").speed);
        Assert.Equal("12.0", Text("Speed1"));
        Assert.Equal(1f, Get<Image>("Direction").fillAmount);
        Do("key", "DownArrow", "600");
        Assert.Equal(1f, Player("1").speed);
        Assert.Equal("1.0", Text("Speed1"));
    }

    [Fact]
    public void SpaceFiresAfterTheDelayPassesTheTurnAndGravityPullsOnlyInFlight()
    {
        Fresh();
        QuickStart(singlePlayer: false, planets: 1);
        string shooter = Player("1").playerTurn, other = shooter == "1" ? "2" : "1";
        GameObject planet = Planets()[0];
        // A unit-scale planet 1.6 above the origin pulls a shell flying level toward positive y,
        // which the loop below measures.
        planet.transform.localScale = Vector3.one;
        planet.transform.position = new Vector3(0, 1.6f, 0);
        PointEffector2D gravity = planet.GetComponent<PointEffector2D>();
        Aim(shooter, shooter == "1" ? 270 : 90);
        Wait(0.1f);
        // The planet's effector stays off until a shell is in the air.
        Assert.False(gravity.enabled);

        Do("key", "Space");
        Wait(0.3f);
        // The shell has not appeared 0.3 s after Space but has by 0.6 s, and the turn has already
        // passed to the other player.
        Assert.Null(Shell());
        Wait(0.3f);
        Assert.Equal(shooter == "1" ? "BulletRed(Clone)" : "BulletBlue(Clone)", Shell().name);
        Assert.Equal(other, Player("1").playerTurn);
        Assert.Equal(other, Player("2").playerTurn);
        Assert.Equal(0f, Shell().GetComponent<Rigidbody2D>().velocity.y, 3);
        float pulled = 0f;
        // Samples every 0.05 s for at most 5 s while the shell exists, keeping the largest upward
        // speed the planet gave it.
        for (int i = 0; i < 100 && Shell() != null; i++)
        {
            Assert.True(gravity.enabled);
            pulled = Mathf.Max(pulled, Shell().GetComponent<Rigidbody2D>().velocity.y);
            Wait(0.05f);
        }
        Assert.True(pulled > 0.5f);
        // After 15 s the shell is gone, gravity is off again and the shooter no longer has a
        // shell.
        Wait(15);
        Assert.Null(Shell());
        Assert.False(gravity.enabled);
        Assert.False(Player(shooter).bulletExists);
    }

    [Fact]
    public void AShellEndsAtItsLifetimeOrInAPlanetThatKeepsTheScorchMark()
    {
        Fresh();
        Do("click", "LevelSelectButton");
        // BulletTime 1 gives a shell that still exists 1.2 s after Space but is gone by 1.7 s,
        // with the only planet moved far away.
        Do("slide", "BulletTime", "1");
        QuickStart(singlePlayer: true, planets: 1);
        GameObject planet = Planets()[0];
        planet.transform.position = new Vector3(1000, 0, 0);
        Aim("1", 0);
        Do("key", "Space");
        Wait(1.2f);
        Assert.NotNull(Shell());
        Wait(0.5f);
        Assert.Null(Shell());
        Transform trail = Find("Trail2").transform;
        // The ended shell's trail ends up under Main Camera, which then holds 7 children.
        Assert.Equal("Main Camera", trail.parent.name);
        Assert.Equal(7, Find("Main Camera").transform.childCount);

        planet.transform.localScale = Vector3.one;
        // A unit-scale planet at (-5, 0) lies on the 270 line of fire, so the shell ends inside it
        // within 1.5 s.
        planet.transform.position = new Vector3(-5, 0, 0);
        Aim("1", 270);
        Do("key", "Space");
        Wait(1.5f);
        Assert.Null(Shell());
        Transform sprite = planet.transform.GetChild(0);
        // The planet's sprite child gains a single Scorch child whose renderer is on but which no
        // longer carries ScorchMarkScript.
        Assert.Equal(1, sprite.childCount);
        Transform scorch = sprite.GetChild(0);
        Assert.Equal("Scorch", scorch.name);
        Assert.True(scorch.GetComponent<SpriteRenderer>().enabled);
        Assert.Null(scorch.GetComponent<ScorchMarkScript>());
    }

    [Fact]
    public void AHitEndsTheGameWithItsScoreAndTheEndPanelLeadsToReplayOrTheMenu()
    {
        Fresh();
        QuickStart(singlePlayer: true, planets: 1);
        PlanetsAway();
        Aim("1", 270);
        Do("key", "Space");
        Wait(7);
        // A hit on player 2 removes it, opens the end menu and pauses the game.
        Assert.Null(Find("2"));
        Assert.True(CanvasOn("EndGameMenu"));
        Assert.True(MenuFunctionality.isPaused);
        float first = Score();
        Assert.True(first > 0);
        // Score1 uses the format "0,000.", so 4512.3 shows as "4,512".
        Assert.Equal(first.ToString("0,000."), Text("Score1"));
        Assert.False(Get<Button>("ContinueButton").interactable);
        Do("click", "SendScore");
        // Sending a score only replaces the end text with this message.
        Assert.Equal("You can only send scores if you buy the game.", Text("EndGameText"));

        Do("click", "EGReplay");
        Wait(1);
        Assert.False(MenuFunctionality.isPaused);
        Assert.NotNull(Find("2"));
        Assert.False(CanvasOn("EndGameMenu"));
        PlanetsAway();
        Aim("1", 270);
        // The second shot flies faster, and the table then lists the two scores higher first.
        Do("key", "UpArrow", "60");
        Do("key", "Space");
        Wait(7);
        float second = Score();
        Assert.Equal(Mathf.Max(first, second).ToString("0,000."), Text("Score1"));
        Assert.Equal(Mathf.Min(first, second).ToString("0,000."), Text("Score2"));

        Do("click", "EGMainMenu");
        Assert.True(CanvasOn("MainMenu"));
        // Back on the main menu Continue is disabled, yet Escape still pauses.
        Assert.False(Get<Button>("ContinueButton").interactable);
        Do("key", "Escape");
        Assert.True(MenuFunctionality.isPaused);
    }

    /// <summary>Player 1 fires right at player 2 with the planets out of the way.</summary>
    static float Shot(int planets, int gravity, string target = "2", bool turnBack = false)
    {
        Fresh();
        Do("click", "LevelSelectButton");
        // MaxPlanetSize 10 keeps the planets small before PlanetsAway moves them off the path.
        Do("slide", "MaxPlanetSize", "10");
        Do("slide", "GravityScale", gravity.ToString());
        QuickStart(singlePlayer: true, planets: planets);
        Assert.Equal(planets, Planets().Length);
        PlanetsAway();
        // Only changes where player 2 stands; the test below expects such a shot to score 0.
        if (target == "1") Find("2").transform.position = new Vector3(-5.4f, 0, 0);
        Aim("1", 270);
        Do("key", "Space");
        Wait(3);
        // Reversing the velocity 3 s into the flight sends the shell back, and that case expects a
        // score below -1000.
        if (turnBack) Shell().GetComponent<Rigidbody2D>().velocity *= -1;
        Wait(turnBack ? 3 : 6);
        Assert.True(CanvasOn("EndGameMenu"));
        return Score();
    }

    [Fact]
    public void DamageGrowsWithFlightPlanetsAndGravityWithinItsFloorsAndCap()
    {
        float plain = Shot(planets: 1, gravity: 15);
        // The baseline is one planet at gravity 15; precision 0 compares after rounding, so a
        // baseline of 4500 needs 6300 for seven planets and 9000 at the cap.
        Assert.InRange(plain, 4000, 5500);
        // Five planets and gravity 50 still give exactly the baseline, the floors of both factors.
        Assert.Equal(plain, Shot(planets: 5, gravity: 50));
        Assert.Equal(plain * 1.4f, Shot(planets: 7, gravity: 15), 0);
        Assert.Equal(plain * 2f, Shot(planets: 15, gravity: 15), 0);
        // Gravity 100 reaches the same cap of twice the baseline as 15 planets.
        Assert.Equal(plain * 2f, Shot(planets: 1, gravity: 100), 0);
        Assert.Equal(0f, Shot(planets: 1, gravity: 15, target: "1"));
        Assert.True(Shot(planets: 1, gravity: 15, turnBack: true) < -1000);
    }

    [Fact]
    public void AngleLabelsCountFromTheHorizonTowardTheOtherPlayer()
    {
        Fresh();
        QuickStart();
        UpdateText one = Get<UpdateText>("Player-1-Text"), two = Get<UpdateText>("Player-2-Text");
        string[] Labels(float z)
        {
            Aim("1", z);
            Aim("2", z);
            // SetText is called directly so the labels update without running a frame.
            one.SetText();
            two.SetText();
            return new[] { Text("Angle1"), Text("Angle2") };
        }
        // Player 1 shows z plus 90 and player 2 shows z minus 90, both wrapped into -180..180: at
        // z 300 that is 390 to 30 and 210 to -150, and at z 200 it is 290 to -70 and 110.
        Assert.Equal(new[] { "90.0", "-90.0" }, Labels(0));
        Assert.Equal(new[] { "30.0", "-150.0" }, Labels(300));
        Assert.Equal(new[] { "-70.0", "110.0" }, Labels(200));
    }

    [Fact]
    public void TheLocalTableKeepsTheTopFiveInOrder()
    {
        Fresh();
        int[] saved = { 100, 50, 20, 0, 0 };
        // Seeds the five saved scores 100, 50, 20, 0, 0.
        for (int i = 0; i < 5; i++) PlayerPrefs.SetInt("NewScoreTable" + i, saved[i]);
        string[] After(float score)
        {
            // Each Restart reloads the table that the previous Appear saved.
            Restart();
            Find("EndGameMenu").BroadcastMessage("Appear", score);
            return Enumerable.Range(1, 5).Select(i => Text("Score" + i)).ToArray();
        }
        // 70 slots in between 100 and 50, and the last 0 drops off.
        Assert.Equal(new[] { "0,100", "0,070", "0,050", "0,020", "0,000" }, After(70f));
        // -5 is below every entry, so the table stays the same.
        Assert.Equal(new[] { "0,100", "0,070", "0,050", "0,020", "0,000" }, After(-5f));
        // 1234.6 is stored rounded as 1235, shown "1,235", and pushes the last 0 out.
        Assert.Equal(new[] { "1,235", "0,100", "0,070", "0,050", "0,020" }, After(1234.6f));
        Assert.Equal(new[] { 1235, 100, 70, 50, 20 }, Enumerable.Range(0, 5).Select(i => PlayerPrefs.GetInt("NewScoreTable" + i)));
        // A second end in the same scene keeps the top score.
        Find("EndGameMenu").BroadcastMessage("Appear", 10f);
        Assert.Equal(new[] { 1235, 100, 70, 50, 20 }, Enumerable.Range(0, 5).Select(i => PlayerPrefs.GetInt("NewScoreTable" + i)));
    }

    [Fact]
    public void ResumingUsesTheGameSpeedOnlyWhileAShellFlies()
    {
        Fresh();
        Do("click", "OptionsButton");
        Do("slide", "GameSpeed", "2");
        Do("click", "OptionsBack");
        Do("click", "QuickStartButton");
        Wait(1);
        // GameSpeed 2 is saved, yet play runs at 1 while no shell is in flight.
        Assert.Equal(1f, Time.timeScale);
        MenuFunctionality.TogglePause();
        Assert.Equal(0f, Time.timeScale);
        MenuFunctionality.bulletExists = true;
        MenuFunctionality.TogglePause();
        // With a shell in flight, unpausing sets the time scale to the chosen speed.
        Assert.Equal(2f, Time.timeScale);
    }
}

using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game as the example does, on a fresh engine and a PlayerPrefs file of the
/// test's own, and reads what the scenes hold.</summary>
static class Play
{
    static readonly string Prefs = Path.Combine(Path.GetTempPath(), "artillery-test-prefs-" + Environment.ProcessId + ".txt");

    /// <summary>A first start: no PlayerPrefs file.</summary>
    public static void Fresh()
    {
        File.Delete(Prefs);
        Restart();
    }

    /// <summary>A later start that reads what earlier ones saved.</summary>
    public static void Restart(int width = 1280, int height = 720)
    {
        Engine.Reset();
        Screen.SetResolution(width, height, false);
        MenuFunctionality.isPaused = MenuFunctionality.bulletExists = MenuFunctionality.singlePlayer = false;
        MenuFunctionality.escapedOnInputField = false;
        MenuFunctionality.gameSpeed = 1f;
        PlayerPrefs.FilePath = Prefs;
        Game.Start();
    }

    public static void Do(string verb, string name, string rest = null)
    {
        string said = rest == null ? Game.Command(verb, name) : Game.Command(verb, name, rest);
        Xunit.Assert.Equal("", said);
    }

    public static void Wait(float seconds) { Game.Run((int)(seconds * 60)); }

    /// <summary>Runs frames until the condition holds, for what waits on real time (HTTP).</summary>
    public static void Until(Func<bool> condition, float seconds = 10)
    {
        Stopwatch clock = Stopwatch.StartNew();
        while (!condition())
        {
            Xunit.Assert.True(clock.Elapsed.TotalSeconds < seconds, "timed out");
            Game.Run(1);
            Thread.Sleep(5);
        }
    }

    /// <summary>Starts a game from the main menu, in single player when asked (player 1 begins).</summary>
    public static void QuickStart(bool singlePlayer = false, int planets = 0)
    {
        if (CanvasOn("MainMenu")) Do("click", "LevelSelectButton");
        Do("click", singlePlayer ? "SinglePlayerButton" : "MultiPlayerButton");
        if (planets > 0) Do("slide", "NumberOfPlanets", planets.ToString());
        Do("click", "PlayButton");
        Wait(1);
    }

    public static GameObject Find(string name) { return GameObject.Find(name); }
    public static T Get<T>(string name) { return GameObject.Find(name).GetComponent<T>(); }
    public static string Text(string name) { return Find(name).GetComponent<Text>()?.text ?? Get<InputField>(name).text; }
    public static bool CanvasOn(string name) { return Get<Canvas>(name).enabled; }
    public static FireShell Player(string name) { return Get<FireShell>(name); }

    public static GameObject[] Planets()
    {
        Transform holder = Find("Planet Holder").transform;
        return Enumerable.Range(0, holder.childCount).Select(i => holder.GetChild(i).gameObject).ToArray();
    }
}

/*
 * Runs the game from a console. Start maps scene names to the builders in MenuScene and GameScene,
 * loads the menu and runs three frames; Main then passes each typed line to Command. Command
 * either advances frames directly (wait, resize, key) or finds a named object, checks Shown, acts
 * on its Button, Slider or InputField and then runs one frame. Look prints the scene by walking
 * each root's tree depth first. Frames advance only through Run, 1/60 of a second each, and Run
 * stops once a quit is requested.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The start: plays the engine's part. It registers the scenes' builders, loads "Menu", runs
/// frames at 60 a second and reads typed commands from standard input.
/// </summary>
public static class Game
{
    const float Frame = 1f / 60f;

    public static void Start()
    {
        // These are the names that the loaders' sceneName fields use.
        Engine.RegisterScene("Menu", MenuScene.BuildMenu);
        Engine.RegisterScene("LoadScene", MenuScene.BuildLoadScene);
        Engine.RegisterScene("TestSceneStartup", GameScene.BuildGame);
        UnityEngine.SceneManagement.SceneManager.LoadScene("Menu");
        Run(3);
    }

    public static void Run(int frames)
    {
        // A count of zero or less runs no frames, and a quit request ends the loop between frames.
        for (int i = 0; i < frames && !Engine.quitRequested; i++) Engine.Frame(Frame);
    }

    public static void Main()
    {
        Start();
        Console.WriteLine("Commands: click NAME, slide NAME VALUE, type NAME TEXT, key KEY [FRAMES], wait SECONDS, resize W H, look, quit");
        string line;
        while (!Engine.quitRequested && (line = Console.ReadLine()) != null)
        {
            // Splitting into at most three words keeps the rest of the line whole, so "type
            // NameField Red Team" gives type, NameField and "Red Team". Extra spaces between words
            // are dropped.
            string[] words = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            if (words[0] == "quit") break;
            try { Console.Write(Command(words)); }
            catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
            {
                // Bad numbers, missing words, unknown keys and unknown verbs print a question mark
                // with the line; other exceptions are not caught.
                Console.WriteLine("? " + line);
            }
        }
        // Quit runs after the loop, whether it ended on quit, end of input or a quit request.
        Engine.Quit();
    }

    /// <summary>Carries out one typed command (its verb, a name, and the rest of the line) and
    /// says what came of it.</summary>
    public static string Command(params string[] words)
    {
        // These verbs need no target, so they return before the name lookup.
        switch (words[0])
        {
            case "look": return Look();
            // Seconds become frames at 60 a second, rounded: wait 0.5 runs 30 frames and wait 0.01
            // runs 1.
            case "wait": Run((int)Math.Round(float.Parse(words[1], CultureInfo.InvariantCulture) * 60)); return "";
            case "resize":
                Screen.SetResolution(int.Parse(words[1]), int.Parse(words[2]), false);
                Run(1);
                return "";
            case "key":
                // Key names match without regard to case, so space finds KeyCode.Space.
                KeyCode code = Enum.Parse<KeyCode>(words[1], true);
                Engine.KeyDown(code);
                // The key is held for the given number of frames, one by default, and one more
                // frame runs after its release.
                Run(words.Length > 2 ? int.Parse(words[2]) : 1);
                Engine.KeyUp(code);
                Run(1);
                return "";
        }
        string name = words[1];
        GameObject target = GameObject.Find(name);
        if (target == null) return "nothing named " + name + " is there\n";
        // A target under a disabled canvas is reported as off the screen even though it exists.
        if (!Shown(target)) return name + " is not on the screen\n";
        switch (words[0])
        {
            case "click":
                Button button = target.GetComponent<Button>();
                if (button == null) return name + " is not a button\n";
                if (!button.interactable) return name + " is not interactable\n";
                // Invoking onClick runs every listener in order, so a button made by AddButton
                // also plays the menu sound.
                button.onClick.Invoke();
                break;
            case "slide":
                Slider slider = target.GetComponent<Slider>();
                if (slider == null) return name + " is not a slider\n";
                // Setting value clamps it to the slider's range and fires the listener only when
                // the value changes.
                slider.value = float.Parse(words[2], CultureInfo.InvariantCulture);
                break;
            case "type":
                InputField field = target.GetComponent<InputField>();
                if (field == null) return name + " is not a field\n";
                // The field is selected first; then its text is set and onEndEdit is called
                // directly with it. With no text given, the field is emptied.
                EventSystem.current.SetSelectedGameObject(target);
                field.text = words.Length > 2 ? words[2] : "";
                field.onEndEdit.Invoke(field.text);
                break;
            default:
                // An unknown verb reaches here only when its name is found and shown; otherwise
                // the lookup message is returned.
                throw new ArgumentException(words[0]);
        }
        Run(1);
        return "";
    }

    /// <summary>Shown when every canvas it stands in is enabled.</summary>
    static bool Shown(GameObject go)
    {
        // The walk climbs through every parent, and an object with no canvas above it counts as
        // shown. Active state is not checked here; Look checks it separately.
        for (Transform t = go.transform; t != null; t = t.parent)
        {
            Canvas canvas = t.GetComponent<Canvas>();
            if (canvas != null && !canvas.enabled) return false;
        }
        return true;
    }

    /// <summary>The screen as text: each shown canvas's texts, buttons, sliders, fields and
    /// images; each shown sprite with its place and turn; pause, selection and music.</summary>
    public static string Look()
    {
        StringBuilder s = new StringBuilder();
        GameObject selected = EventSystem.current == null ? null : EventSystem.current.currentSelectedGameObject;
        GameObject scripts = GameObject.Find("MenuScripts");
        // Music counts as off when MenuScripts is missing.
        bool music = scripts != null && scripts.GetComponent<MenuBackgroundMusicHandler>().menuBG.isPlaying;
        s.AppendLine((MenuFunctionality.isPaused ? "paused" : "playing") + ", music " + (music ? "on" : "off")
            + ", selected " + (selected == null ? "nothing" : selected.name));
        // Objects are visited depth first from each root, parents before children, and skipped if
        // inactive or under a disabled canvas.
        foreach (Transform t in Engine.Roots.SelectMany(Tree).Where(t => t.gameObject.activeInHierarchy && Shown(t.gameObject)))
        {
            GameObject go = t.gameObject;
            if (go.GetComponent<Canvas>() != null)
                s.AppendLine("[" + go.name + "]" + (t.localPosition == Vector3.zero || t.parent == null ? "" : " at " + t.localPosition));
            else if (t is RectTransform && t.childCount > 0 && go.GetComponent<Graphic>() == null && go.GetComponent<Selectable>() == null)
                s.AppendLine("  panel " + go.name + " at " + t.localPosition);
            Text text = go.GetComponent<Text>();
            RawImage raw = go.GetComponent<RawImage>();
            Image image = go.GetComponent<Image>();
            SpriteRenderer sprite = go.GetComponent<SpriteRenderer>();
            if (go.GetComponent<Button>() is Button b)
                s.AppendLine("  button " + go.name + " \"" + b.GetComponentInChildren<Text>().text + "\"" + (b.interactable ? "" : " (not interactable)"));
            else if (go.GetComponent<Slider>() is Slider slider)
                s.AppendLine("  slider " + go.name + " " + slider.value.ToString(CultureInfo.InvariantCulture));
            else if (go.GetComponent<InputField>() is InputField field)
                s.AppendLine("  field " + go.name + " \"" + field.text + "\"");
            else if (text != null && text.enabled && text.text != "" && t.parent.GetComponent<Button>() == null)
                s.AppendLine("  " + go.name + ": " + text.text.TrimEnd('\n').Replace("\n", " | "));
            if (raw != null && raw.enabled)
                s.AppendLine("  " + go.name + " shows " + raw.texture.name + " uv " + raw.uvRect);
            // Images on a control or directly under one are skipped, which hides button
            // backgrounds and the flow toggle's check box. Colour is printed only when not white,
            // and the anchor only when not centred.
            if (image != null && image.enabled && image.sprite != null && go.GetComponent<Selectable>() == null && t.parent.GetComponent<Selectable>() == null)
                s.AppendLine("  image " + go.name + " at " + t.localPosition + Turn(t) + (image.color.Equals(Color.white) ? "" : " " + image.color)
                    + (((RectTransform)t).anchorMin == new Vector2(0.5f, 0.5f) ? "" : " anchored at " + ((RectTransform)t).anchorMin));
            if (sprite != null && sprite.enabled && sprite.sprite != null)
                s.AppendLine("sprite " + go.name + " (" + sprite.sprite.name + ") at " + t.position + Turn(t)
                    + (t.lossyScale.x != 1f ? " size " + t.lossyScale.x.ToString("0.00", CultureInfo.InvariantCulture) : ""));
            if (go.GetComponent<TrailRenderer>() != null && t.parent != null && t.parent.name == "Main Camera")
                s.AppendLine("trail " + go.name);
        }
        return s.ToString();
    }

    static string Turn(Transform t)
    {
        // eulerAngles gives z from 0 to 360, so player 1's -45 prints as turn 315.0, and exactly
        // zero prints nothing.
        float z = t.eulerAngles.z;
        return z == 0f ? "" : " turn " + z.ToString("0.0", CultureInfo.InvariantCulture);
    }

    static System.Collections.Generic.IEnumerable<Transform> Tree(GameObject go) { return Tree(go.transform); }
    static System.Collections.Generic.IEnumerable<Transform> Tree(Transform t)
    {
        // Each transform is yielded before its children, which follow in child index order.
        yield return t;
        for (int i = 0; i < t.childCount; i++)
            foreach (Transform c in Tree(t.GetChild(i))) yield return c;
    }
}

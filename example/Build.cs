/*
 * Creates scene objects in code and wires UI controls to callers' handlers. Obj parents and places
 * a plain object, UI adds a sized RectTransform to it, and each Add helper builds on UI and
 * attaches one control, hooking its event to a delegate the caller passes. Blank, Blanks and Clip
 * make empty textures, numbered sprite sets and one-second mono clips.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Helpers that make scene objects as the editor would: named objects, UI controls wired to the
/// scripts' public methods, and blank placeholder art and sound.
/// </summary>
public static class Build
{
    public static Sprite Blank(string name, int width, int height)
    {
        // The sprite's rect covers the whole texture, and its pivot is the centre.
        Texture2D texture = new Texture2D(width, height) { name = name };
        return Sprite.Create(texture, new Rect(0, 0, width, height), new Vector2(0.5f, 0.5f));
    }

    public static Sprite[] Blanks(string name, int count, int size)
    {
        // The index is appended to each name, so Blanks("Planet", 3, 128) gives Planet0, Planet1
        // and Planet2, and a count of zero gives an empty array.
        return Enumerable.Range(0, count).Select(i => Blank(name + i, size, size)).ToArray();
    }

    /// <summary>
    /// 44100 samples at 44100 Hz in one channel make a clip one second long, not streamed.
    /// </summary>
    public static AudioClip Clip(string name) { return AudioClip.Create(name, 44100, 1, 44100, false); }

    public static GameObject Obj(string name, Transform parent, float x = 0, float y = 0)
    {
        GameObject go = new GameObject(name);
        // Passing false keeps the placement relative to the parent, so the position set next is
        // local; with no parent it is a world position.
        if (parent != null) go.transform.SetParent(parent, false);
        go.transform.localPosition = new Vector3(x, y, 0);
        return go;
    }

    public static GameObject UI(string name, Transform parent, float width, float height, float x = 0, float y = 0)
    {
        GameObject go = Obj(name, parent, x, y);
        go.AddComponent<RectTransform>().sizeDelta = new Vector2(width, height);
        return go;
    }

    public static GameObject AddCanvas(string name, Transform parent, bool enabled)
    {
        // The canvas takes the screen size at build time, and a later resize leaves it unchanged.
        GameObject go = UI(name, parent, Screen.width, Screen.height);
        go.AddComponent<Canvas>().enabled = enabled;
        return go;
    }

    public static Text AddLabel(string name, Transform parent, string text, float x = 0, float y = 0)
    {
        Text t = UI(name, parent, 200, 40, x, y).AddComponent<Text>();
        t.text = text;
        return t;
    }

    public static Image AddImage(string name, Transform parent, Sprite sprite, float x = 0, float y = 0)
    {
        Image image = UI(name, parent, sprite.rect.width, sprite.rect.height, x, y).AddComponent<Image>();
        image.sprite = sprite;
        return image;
    }

    /// <summary>A button whose click calls the script's method and the menu's button sound.</summary>
    public static Button AddButton(string name, Transform parent, string label, UnityAction click, float x = 0, float y = 0)
    {
        GameObject go = UI(name, parent, 160, 40, x, y);
        go.AddComponent<Image>();
        Button button = go.AddComponent<Button>();
        AddLabel("Text", go.transform, label);
        button.onClick.AddListener(click);
        // MenuScripts is looked up on each click, after the caller's listener has run, so the
        // sound needs an object of that name at click time.
        button.onClick.AddListener(() => GameObject.Find("MenuScripts").GetComponent<MenuSoundScript>().ButtonSound());
        return button;
    }

    public static Slider AddSlider(string name, Transform parent, float min, float max, bool whole, Action<Slider> change, float x = 0, float y = 0)
    {
        Slider slider = UI(name, parent, 160, 20, x, y).AddComponent<Slider>();
        slider.minValue = min;
        slider.maxValue = max;
        slider.wholeNumbers = whole;
        // The new value is dropped and the slider itself is passed on. The listener is added last,
        // so setting the range cannot call it.
        slider.onValueChanged.AddListener(v => change(slider));
        return slider;
    }

    public static InputField AddField(string name, Transform parent, UnityAction<string> endEdit, float x = 0, float y = 0)
    {
        GameObject go = UI(name, parent, 200, 40, x, y);
        InputField field = go.AddComponent<InputField>();
        go.AddComponent<InputFieldActivateOnFocus>();
        field.onEndEdit.AddListener(endEdit);
        return field;
    }
}

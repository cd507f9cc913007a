/*
 * Drives the game from outside its scenes: boot resets the engine, registers prefabs and scenes
 * and loads the first scene, and command turns one typed line into one action. Each action finds
 * its target among the active scene objects by a slash path matched from the object upward. It
 * then acts on the target directly or through queued touches or a key press, and calls wait so the
 * scripts react before the next command. show lists what is active, and popup reads the newest
 * entry of MNPopup.open.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host's console: starts the game at its first scene and carries out the typed commands
/// (show, click, tap, swipe, type, pick, slide, key escape, ok, dismiss, wait).
/// </summary>
public static class Host
{
    /// <summary>
    /// This is the step wait passes to Engine.run; boot waits one second and every other action
    /// waits half a second.
    /// </summary>
    public const float frameTime = 0.02f;

    /// <summary>Starts the game: scenes and prefabs registered, the RuntimeInitializeOnLoadMethods
    /// run, the first scene loaded and one second run.</summary>
    public static void boot(string firstScene = "StartScene")
    {
        // Registration comes before Engine.start so the scene builders, and the Prefabs fields
        // they read, exist when the first scene is built; MNPopup.open is cleared because popup
        // reads that list.
        Engine.reset();
        MNPopup.open.Clear();
        Prefabs.register();
        Scenes.register();
        Engine.start(typeof(homeButtons).Assembly, firstScene);
        wait(1);
    }

    public static void wait(float seconds) { Engine.run(seconds, frameTime); }

    /// <summary>The latest made active object of that name, preferring one that has a T. A name
    /// may start with its parents' names, as "r/Percent".</summary>
    public static GameObject find<T>(string name)
    {
        GameObject found = null;
        foreach (GameObject go in Engine.sceneObjects())
            if (named(go, name) && go.activeInHierarchy && (found == null || go.GetComponent<T>() != null || found.GetComponent<T>() == null))
                found = go;
        if (found == null) throw new ArgumentException("no active object named " + name);
        return found;
    }

    public static bool named(GameObject go, string name)
    {
        // Parts are compared from the last upward through the parents: "r/Percent" needs an object
        // named Percent whose parent is named r, levels above r go unchecked, and running out of
        // parents fails.
        string[] parts = name.Split('/');
        Transform t = go.transform;
        for (int i = parts.Length - 1; i >= 0; i--, t = t.parent)
            if (t == null || t.name != parts[i]) return false;
        return true;
    }

    public static void click(string name)
    {
        Button button = null;
        foreach (GameObject go in Engine.sceneObjects())
            if (named(go, name) && go.activeInHierarchy && go.GetComponent<Button>() is Button b && (button == null || b.interactable))
                button = b;
        if (button == null) throw new ArgumentException("no active button named " + name);
        if (!button.interactable) throw new ArgumentException("button " + name + " is off");
        button.onClick.Invoke();
        wait(0.5f);
    }

    public static void tap(string name)
    {
        Vector2 at = find<Collider>(name).transform.position;
        // A begin and an end at the collider object's position with its z dropped, and nothing
        // between.
        Input.queueTouch(new Touch { phase = TouchPhase.Began, position = at });
        Input.queueTouch(new Touch { phase = TouchPhase.Ended, position = at });
        wait(0.5f);
    }

    public static void swipe(string name, float dx)
    {
        Vector2 from = find<Collider>(name).transform.position;
        Input.queueTouch(new Touch { phase = TouchPhase.Began, position = from });
        // Four Stationary touches hold still, then the end lands dx to the side: "swipe Pack -300"
        // ends 300 units left of the pack.
        for (int i = 1; i < 5; i++) Input.queueTouch(new Touch { phase = TouchPhase.Stationary, position = from });
        Input.queueTouch(new Touch { phase = TouchPhase.Ended, position = new Vector2(from.x + dx, from.y) });
        wait(0.5f);
    }

    public static void type(string name, string text)
    {
        find<InputField>(name).GetComponent<InputField>().text = text;
        wait(0.5f);
    }

    public static void pick(string name, int option)
    {
        find<Dropdown>(name).GetComponent<Dropdown>().value = option;
        wait(0.5f);
    }

    public static void slide(string name, float value)
    {
        Slider slider = find<Slider>(name).GetComponent<Slider>();
        if (!slider.interactable) throw new ArgumentException("slider " + name + " is off");
        slider.value = value;
        wait(0.5f);
    }

    public static void escape()
    {
        Input.press(KeyCode.Escape);
        wait(0.5f);
    }

    /// <summary>
    /// Null when MNPopup.open is empty, which ok and dismiss report as an error.
    /// </summary>
    public static MNPopup popup { get { return MNPopup.open.Count > 0 ? MNPopup.open[MNPopup.open.Count - 1] : null; } }

    public static void ok()
    {
        if (popup == null) throw new InvalidOperationException("no popup is open");
        popup.answer("Ok");
        wait(0.5f);
    }

    public static void dismiss()
    {
        if (popup == null) throw new InvalidOperationException("no popup is open");
        popup.dismiss();
        wait(0.5f);
    }

    /// <summary>The text of the latest made active Text of that name.</summary>
    public static string text(string name) { return find<Text>(name).GetComponent<Text>().text; }

    /// <summary>What the screen shows: the scene, its texts, dropdowns, buttons, tappable objects
    /// and the open popup.</summary>
    public static string show()
    {
        StringBuilder s = new StringBuilder("scene: " + Engine.sceneName + "\n");
        List<string> buttons = new List<string>(), taps = new List<string>();
        foreach (GameObject go in Engine.sceneObjects())
        {
            if (!go.activeInHierarchy) continue;
            Text t = go.GetComponent<Text>();
            Transform parent = go.transform.parent;
            // Texts inside a Dropdown or InputField are left out since their own lines show them;
            // empty texts are left out and line breaks print as " / ".
            if (t && t.text != "" && !(parent != null && (parent.GetComponent<Dropdown>() != null || parent.GetComponent<InputField>() != null)))
                s.Append("  text " + path(go) + ": " + t.text.Replace("\n", " / ") + "\n");
            if (go.GetComponent<Dropdown>() is Dropdown d)
            {
                List<string> options = d.options.ConvertAll(o => o.text);
                s.Append("  dropdown " + go.name + ": [" + string.Join(", ", options) + "] chosen " + d.value + "\n");
            }
            if (go.GetComponent<InputField>() is InputField f) s.Append("  input " + go.name + ": " + f.text + "\n");
            if (go.GetComponent<Slider>() is Slider sl) s.Append("  slider " + go.name + ": " + sl.value + (sl.interactable ? "" : " (off)") + "\n");
            if (go.GetComponent<Button>() is Button b) buttons.Add(b.interactable ? go.name : go.name + " (off)");
            // One entry per enabled collider, so an object with two is listed twice.
            foreach (Collider c in go.GetComponents<Collider>()) if (c.enabled) taps.Add(go.name);
        }
        s.Append("  buttons: " + string.Join(", ", buttons) + "\n");
        s.Append("  tappable: " + string.Join(", ", taps) + "\n");
        if (popup != null) s.Append("  popup: " + popup.message.Replace("\n", " / ") + " [ok, dismiss]\n");
        return s.ToString();
    }

    /// <summary>The object's name after its parents' (the canvas left out).</summary>
    static string path(GameObject go)
    {
        string p = go.name;
        // Parent names are prefixed up to, but not including, Canvas, or up to the root outside
        // it, giving paths such as SettingsPanel/ClubName2 that find and click accept.
        for (Transform t = go.transform.parent; t != null && t.name != "Canvas"; t = t.parent) p = t.name + "/" + p;
        return p;
    }

    /// <summary>Carries out one typed command; blank lines and # lines are skipped.</summary>
    public static void command(string line)
    {
        line = line.Trim();
        if (line.Length == 0 || line.StartsWith("#")) return;
        string verb = line.Split(' ')[0];
        string rest = line.Length > verb.Length ? line.Substring(verb.Length + 1).Trim() : "";
        switch (verb)
        {
            case "show": Console.Write(show()); break;
            case "click": click(rest); break;
            case "tap": tap(rest); break;
            case "swipe": swipe(before(rest), number(rest)); break;
            // The first word of rest is the name and everything after its space is the text, inner
            // spaces kept: "type PackNameInput My pack" types "My pack".
            case "type": type(rest.Split(' ')[0], rest.Length > rest.Split(' ')[0].Length ? rest.Substring(rest.Split(' ')[0].Length + 1) : ""); break;
            case "pick": pick(before(rest), (int)number(rest)); break;
            case "slide": slide(before(rest), number(rest)); break;
            case "key": if (rest == "escape") escape(); else throw new ArgumentException("only 'key escape' is known"); break;
            case "ok": ok(); break;
            case "dismiss": dismiss(); break;
            case "wait": wait(number(rest)); break;
            default: throw new ArgumentException("unknown command " + verb);
        }
    }

    /// <summary>
    /// The name is everything before the last space, so it may hold spaces; with no space Substring
    /// gets length -1 and throws ArgumentOutOfRangeException, an ArgumentException.
    /// </summary>
    static string before(string rest) { return rest.Substring(0, rest.LastIndexOf(' ')); }

    /// <summary>
    /// The word after the last space, read with the invariant culture so a dot marks decimals; with
    /// no space the whole rest is read, so "wait 2" works; bad text throws FormatException.
    /// </summary>
    static float number(string rest) { return float.Parse(rest.Substring(rest.LastIndexOf(' ') + 1), CultureInfo.InvariantCulture); }
}

// The host's commands, one a line: wait, click, press, release, point, scroll, type, key, show. Taps reach the game
// as NGUI delivers them, by message to every component of the object (UICamera.Notify); two clicks on an object
// within 0.35 s are a double-click; press and release with no PATH touch the bare screen. point puts the pointer at
// screen pixels or over an object (hover), scroll turns the wheel, and key Mouse1 is the right mouse button. click,
// press, release, point, scroll, type and key then run one frame, so that what they start (new panels' Start,
// destroys) has happened.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.StandIn;

public static class Commands
{
    public static void Run(string line, TextWriter output)
    {
        string text = line.TrimEnd('\r', '\n').TrimStart();
        if (text.Trim().Length == 0) return;
        int space = text.IndexOf(' ');
        string name = space < 0 ? text : text.Substring(0, space);
        string rest = space < 0 ? "" : text.Substring(space + 1);
        try
        {
            switch (name)
            {
                case "wait": Wait(rest.Trim(), output); break;
                case "click": Tap(rest.Trim(), output, UICamera.Click); break;
                case "press": Tap(rest.Trim(), output, go => UICamera.Press(go, true), true); break;
                case "release": Tap(rest.Trim(), output, go => UICamera.Press(go, false), true); break;
                case "point": Point(rest.Trim(), output); break;
                case "scroll": Scroll(rest.Trim(), output); break;
                case "type": Type(rest, output); break;
                case "key": Key(rest.Trim(), output); break;
                case "show": Show(output); break;
                default: output.WriteLine("error: unknown command " + name); break;
            }
        }
        catch (Exception e)
        {
            // As in Unity, an exception in the game's handlers is logged and play goes on.
            Debug.LogException(e);
        }
    }

    static void Wait(string arg, TextWriter output)
    {
        float seconds;
        if (!float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds) || seconds < 0f)
        {
            output.WriteLine("error: wait needs seconds, not " + arg);
            return;
        }
        Player.RunSeconds(seconds);
    }

    static void Tap(string path, TextWriter output, Action<GameObject> deliver, bool onScreen = false)
    {
        GameObject go = Find(path);
        if (!(onScreen && path.Length == 0) && !Usable(go, path, output)) return;
        deliver(go);
        Player.RunFrames(1);
    }

    static GameObject s_Hovered;

    // "point X Y" puts the pointer at those screen pixels; "point PATH" puts it over that object, which NGUI tells
    // by OnHover (and the object it left by OnHover(false)).
    static void Point(string arg, TextWriter output)
    {
        string[] xy = arg.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        GameObject go = null;
        if (xy.Length == 2 && float.TryParse(xy[0], NumberStyles.Float, CultureInfo.InvariantCulture, out float x)
            && float.TryParse(xy[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float y))
            Player.Mouse(new Vector3(x, y, 0));
        else if (!Usable(go = Find(arg), arg, output)) return;
        if (s_Hovered != go)
        {
            UICamera.Notify(s_Hovered, "OnHover", false);
            UICamera.Notify(go, "OnHover", true);
            s_Hovered = go;
        }
        Player.RunFrames(1);
    }

    static void Scroll(string arg, TextWriter output)
    {
        float delta;
        if (!float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out delta))
        {
            output.WriteLine("error: scroll needs a wheel turn, not " + arg);
            return;
        }
        Player.Scroll(delta);
        Player.RunFrames(1);
    }

    // "type PATH TEXT": the longest prefix of the line that names an object is the path, the rest is the text.
    static void Type(string rest, TextWriter output)
    {
        string path = rest.Trim();
        string value = "";
        GameObject go = Find(path);
        for (int i = rest.Length - 1; go == null && i > 0; i--)
        {
            if (rest[i] != ' ') continue;
            string prefix = rest.Substring(0, i).Trim();
            go = Find(prefix);
            if (go != null)
            {
                path = prefix;
                value = rest.Substring(i + 1);
            }
        }
        if (!Usable(go, path, output)) return;
        UIInput[] inputs = go.GetComponents<UIInput>();
        if (inputs.Length == 0)
        {
            output.WriteLine("error: no UIInput at " + path);
            return;
        }
        // Setting the value runs onChange when it changes, as typing does in NGUI; Enter then submits.
        inputs[0].value = value;
        EventDelegate.Execute(inputs[0].onSubmit);
        Player.RunFrames(1);
    }

    static void Key(string arg, TextWriter output)
    {
        KeyCode key;
        if (!Enum.TryParse(arg, true, out key) || !Enum.IsDefined(typeof(KeyCode), key))
        {
            output.WriteLine("error: no key " + arg);
            return;
        }
        Player.KeyDown(key);
        Player.RunFrames(1);
    }

    // Every active object under UI Root/Camera, indented by depth, with its full path and what it shows.
    static void Show(TextWriter output)
    {
        GameObject root = Find("UI Root/Camera");
        if (root == null || !root.activeInHierarchy)
        {
            output.WriteLine("error: no active UI Root/Camera");
            return;
        }
        foreach (Transform child in root.transform) ShowTree(child, "UI Root/Camera/", 0, output);
    }

    static void ShowTree(Transform t, string parentPath, int depth, TextWriter output)
    {
        if (!t.gameObject.activeSelf) return;
        string path = parentPath + Segment(t);
        StringBuilder sb = new StringBuilder();
        sb.Append(' ', depth * 2).Append(path);
        foreach (MonoBehaviour c in t.gameObject.GetComponents<MonoBehaviour>())
        {
            if (c is UILabel label) Append(sb, "label", label.text);
            else if (c is UISprite sprite) Append(sb, "sprite", sprite.spriteName);
            else if (c is UITexture tex) Append(sb, "texture", tex.mainTexture != null ? tex.mainTexture.name : "");
            else if (c is UIInput input) Append(sb, "input", input.value);
        }
        output.WriteLine(sb.ToString());
        foreach (Transform child in t) ShowTree(child, path + "/", depth + 1, output);
    }

    static void Append(StringBuilder sb, string kind, string value)
    {
        sb.Append("  ").Append(kind).Append(" \"").Append((value ?? "").Replace("\r", "").Replace("\n", "\\n")).Append('"');
    }

    // PATH runs from a root object, inactive objects included; "name#k" is the k-th of the siblings named name.
    static GameObject Find(string path)
    {
        string[] parts = path.TrimStart('/').Split('/');
        if (parts[0].Length == 0) return null;
        Transform t = Pick(Player.Roots().Select(g => g.transform), parts[0]);
        for (int i = 1; i < parts.Length && t != null; i++) t = Pick(t.Cast<Transform>(), parts[i]);
        return t != null ? t.gameObject : null;
    }

    static Transform Pick(IEnumerable<Transform> candidates, string part)
    {
        string name = part;
        int k = 1;
        int hash = part.LastIndexOf('#');
        if (hash > 0 && int.TryParse(part.Substring(hash + 1), NumberStyles.None, CultureInfo.InvariantCulture, out int n) && n > 0)
        {
            name = part.Substring(0, hash);
            k = n;
        }
        foreach (Transform t in candidates)
        {
            if (t.name == name && --k == 0) return t;
        }
        return null;
    }

    // The path segment that Find reads back: the name, with #k from the second sibling of that name on.
    static string Segment(Transform t)
    {
        if (t.parent == null) return t.name;
        int k = 0;
        foreach (Transform sibling in t.parent)
        {
            if (sibling.name == t.name) k++;
            if (sibling == t) break;
        }
        return k > 1 ? t.name + "#" + k : t.name;
    }

    // The object found at PATH can take input: it exists and is active; else says why not.
    static bool Usable(GameObject go, string path, TextWriter output)
    {
        if (go == null)
        {
            output.WriteLine("error: no object at " + path);
            return false;
        }
        if (!go.activeInHierarchy)
        {
            output.WriteLine("error: " + path + " is not active");
            return false;
        }
        return true;
    }
}

// The host's input: a pointer that presses, moves and releases named objects, calling the input
// wiring that the scene layouts give them, and the other typed commands (wait, show).
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>What the scene wires to an object's pointer events; each gets the object's RectTransform.</summary>
public class Wiring : Component
{
    public Action<RectTransform> click, begin, drag, end;
}

public static class Host
{
    static GameObject held;
    static bool reported;

    /// <summary>Starts the game: registers the scenes and loads the first one.</summary>
    public static void Begin(string scene = "MainMenu")
    {
        Scenes.Register();
        Engine.Reset();
        held = null;
        Engine.Load(scene);
    }

    public static void Run(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        var rest = words.Skip(1).ToArray();
        reported = false;
        switch (words[0])
        {
            case "click" when rest.Length == 1 && Found(rest[0]) is GameObject o:
                var button = o.GetComponent<Button>();
                Engine.Step(() => { if (button == null || button.interactable) Fire(o, o.GetComponent<Wiring>()?.click); });
                break;
            case "press" when rest.Length == 1 && Found(rest[0]) is GameObject o:
                Press(o);
                break;
            case "move" when rest.Length > 0 && held:
                Move(rest);
                break;
            case "release" when held:
                Release();
                break;
            case "drag" when rest.Length > 2 && Found(rest[0]) is GameObject o:
                if (rest[1] == "to" && rest.Skip(2).Any(n => Found(n) == null)) break;
                Press(o);
                Move(rest.Skip(1).ToArray());
                Release();
                break;
            case "wait" when rest.Length == 1 && float.TryParse(rest[0], NumberStyles.Float, CultureInfo.InvariantCulture, out var seconds):
                for (int i = (int)Math.Round(seconds / Engine.FrameTime); i > 0; i--) Engine.Step();
                break;
            case "show" when rest.Length == 1:
                var shown = Engine.Objects.FirstOrDefault(g => g.name == rest[0] && g.activeInHierarchy) ?? Engine.Objects.FirstOrDefault(g => g.name == rest[0]);
                Engine.Print(shown ? Show(shown) : "no object: " + rest[0]);
                break;
            default:
                if (!reported) Engine.Print("unknown command: " + line);
                break;
        }
    }

    static GameObject Found(string name)
    {
        var o = GameObject.Find(name);
        if (!o) Engine.Print("no object: " + name);
        reported |= !o;
        return o;
    }

    static void Fire(GameObject o, Action<RectTransform> handler)
    {
        if (handler != null && o) Engine.Guard("input on " + o.name, () => handler((RectTransform)o.transform));
    }

    static void Press(GameObject o)
    {
        held = o;
        Engine.Step(() =>
        {
            Input.mousePosition = o.transform.position;
            Fire(o, o.GetComponent<Wiring>()?.begin);
        });
    }

    /// <summary>Moves the pointer to each named object in turn ("to A B ...") or by an offset ("by DX DY"),
    /// in steps of at most 5 units, one frame a step, calling the held object's drag wiring each step.</summary>
    static void Move(string[] how)
    {
        if (how[0] == "by" && how.Length == 3)
        {
            var d = new Vector3(Number(how[1]), Number(how[2]));
            MoveTo(Input.mousePosition + d);
        }
        else if (how[0] == "to")
        {
            foreach (var name in how.Skip(1))
                if (Found(name) is GameObject target) MoveTo(target.transform.position);
        }
        else Engine.Print("unknown move: " + string.Join(" ", how));
    }

    static void MoveTo(Vector3 end)
    {
        var start = Input.mousePosition;
        var d = end - start;
        int steps = (int)Math.Ceiling(Math.Sqrt(d.x * d.x + d.y * d.y) / 5);
        for (int i = 1; i <= steps; i++)
        {
            var at = start + d * ((float)i / steps);
            Engine.Step(() =>
            {
                Input.mousePosition = at;
                Fire(held, held.GetComponent<Wiring>()?.drag);
            });
        }
    }

    static void Release()
    {
        var o = held;
        held = null;
        Engine.Step(() => Fire(o, o.GetComponent<Wiring>()?.end));
    }

    static float Number(string s) => float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out var v) ? v : 0;

    static string F(float v) => Math.Round(v, 2).ToString(CultureInfo.InvariantCulture);

    /// <summary>One line: name, active or not, position, scale, tag, and the state of its components.</summary>
    static string Show(GameObject o)
    {
        var t = o.transform;
        var line = o.name + ": " + (o.activeInHierarchy ? "active" : "inactive") + ", position (" + F(t.localPosition.x) + ", " + F(t.localPosition.y)
            + "), scale (" + F(t.localScale.x) + ", " + F(t.localScale.y) + "), tag " + o.tag;
        if (o.GetComponent<Image>() is Image image)
            line += ", image " + (image.enabled ? "on" : "off") + " sprite " + (image.sprite ? image.sprite.name : "none")
                + " colour (" + F(image.color.r) + ", " + F(image.color.g) + ", " + F(image.color.b) + ") alpha " + F(image.shownAlpha);
        if (o.GetComponent<Text>() is Text text) line += ", text \"" + text.text + "\"" + (text.enabled ? "" : " hidden");
        if (o.GetComponent<Button>() is Button b) line += ", button " + (b.interactable ? "interactable" : "not interactable");
        if (o.GetComponent<BoxCollider2D>() is BoxCollider2D box) line += ", collider " + (box.enabled ? "on" : "off");
        return line;
    }
}

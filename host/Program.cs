// The start: builds the game's two scenes on the engine stand-in and drives it by typed commands, one a line
// on standard input, until end of input or Application.Quit.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Start must run before Run: it resets the engine, registers the two scene builders in slots 0 and
/// 1 and boots slot 0. Each command then acts on whatever objects are live at that moment.
/// </summary>
public static class Game
{
    public static void Start()
    {
        Engine.Reset();
        Application.platform = RuntimePlatform.Android;
        Engine.scenes[0] = Scenes.Start;
        Engine.scenes[1] = Scenes.Game;
        Engine.Boot(0);
    }

    public static void Wait(float seconds)
    {
        // Frames are counted at 50 per second, so 0.04 s runs 2 frames and 1.5 s runs 75. The loop
        // stops early once a quit is requested.
        for (int i = 0; i < Math.Round(seconds * 50) && !Application.quitRequested; i++) Engine.Frame();
    }

    /// <summary>
    /// Throws ArgumentException rather than returning null, so Run prints only the message for an
    /// unknown name.
    /// </summary>
    static GameObject Find(string name) => GameObject.Find(name) ?? throw new ArgumentException("no active object " + name);

    /// <summary>Runs one typed command; false once the program should end.</summary>
    public static bool Run(string line)
    {
        // At most three words are taken, so the last one keeps its spaces: "type input a b" gives
        // type, input and "a b".
        var words = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return true;
        // Invariant culture reads "1.5" the same under any locale. A bad number throws
        // FormatException and prints as its message; a missing word throws
        // IndexOutOfRangeException and prints in full.
        float F(int i) => float.Parse(words[i], CultureInfo.InvariantCulture);
        try
        {
            switch (words[0])
            {
                case "wait": Wait(F(1)); break;
                case "click":
                    var button = Find(words[1]).GetComponent<Button>();
                    if (button == null || !button.enabled) throw new ArgumentException("no enabled button on " + words[1]);
                    // onClick is invoked directly, so only the enabled check above gates the
                    // listeners; one frame then runs.
                    button.onClick.Invoke();
                    Engine.Frame();
                    break;
                case "tap":
                    Input.Tap(new Vector2(F(1), F(2)));
                    // A tap is followed by 0.04 s, which is two frames, before the next command.
                    Wait(0.04f);
                    break;
                case "hold":
                    Input.Hold(new Vector2(F(1), F(2)));
                    Engine.Frame();
                    break;
                case "release":
                    Input.Release();
                    Engine.Frame();
                    break;
                case "drag":
                    // The first active object with a begin-drag handler is used, and its
                    // ScrollRect and end-drag handler come from that same object. The number is
                    // added to the scroll position between the begin and end calls.
                    var list = Engine.Objects.First(o => o.activeInHierarchy && o.GetComponent<IBeginDragHandler>() != null);
                    list.GetComponent<IBeginDragHandler>().OnBeginDrag(new PointerEventData());
                    list.GetComponent<ScrollRect>().horizontalNormalizedPosition += F(1);
                    list.GetComponent<IEndDragHandler>().OnEndDrag(new PointerEventData());
                    Engine.Frame();
                    break;
                case "type":
                    var field = Find(words[1]).GetComponent<InputField>();
                    // One frame runs while the field is focused and another after the text is set
                    // and focus is dropped, so per-frame code sees both states. With no third word
                    // the text becomes empty.
                    field.isFocused = true;
                    Engine.Frame();
                    field.text = words.Length > 2 ? words[2] : "";
                    field.isFocused = false;
                    Engine.Frame();
                    break;
                case "key":
                    // The key name must match a KeyCode member exactly; an unknown name throws
                    // ArgumentException.
                    Input.PressKey(Enum.Parse<KeyCode>(words[1]));
                    Engine.Frame();
                    break;
                case "pause": Engine.Broadcast("OnApplicationPause", true); break;
                case "resume": Engine.Broadcast("OnApplicationPause", false); break;
                case "show": Show(); break;
                case "quit": return false;
                default: Console.WriteLine("unknown command: " + words[0]); break;
            }
        }
        catch (Exception e)
        {
            // Expected input errors print only their message; anything else prints with its stack
            // trace.
            Console.WriteLine(e is ArgumentException || e is FormatException ? e.Message : e.ToString());
        }
        return !Application.quitRequested;
    }

    /// <summary>Prints each active object with a Text as "name: text", and each active, enabled button as "[name]";
    /// then, while the ball exists, "ball: X Z TAG" and the rows of floor tiles from 2 behind it to 12 ahead as
    /// "row Z: L M R", the tags of the tiles at x = -2, 0, 2 standing at floor height, else "-".</summary>
    public static void Show()
    {
        foreach (var root in Engine.Objects.Where(o => o.transform.parent == null)) Show(root.transform);
        var ball = Engine.Objects.FirstOrDefault(o => o.GetComponent<playerScript>() != null)?.transform;
        if (ball == null) return;
        Console.WriteLine(FormattableString.Invariant($"ball: {ball.position.x:F1} {ball.position.z:F1} {ball.tag}"));
        // Only parented tiles count, which leaves out the prefabs and the root player tagged
        // colorA. With the ball at z 10 the window runs from z 8 to 22, and tiles are grouped by
        // rounded z.
        var rows = Engine.Objects.Where(o => o.activeInHierarchy && (o.tag == "colorA" || o.tag == "colorB") && o.transform.parent != null
                && o.transform.position.z >= ball.position.z - 2 && o.transform.position.z <= ball.position.z + 12)
            .GroupBy(o => (int)Math.Round(o.transform.position.z)).OrderBy(g => g.Key);
        foreach (var row in rows)
        {
            // A tile raised to 12 or sunk to -8 fails the height test and shows as "-", as does a
            // column with no tile.
            var cells = new[] { -2, 0, 2 }.Select(x => row.FirstOrDefault(o => Math.Abs(o.transform.position.x - x) < 0.5f
                && Math.Abs(o.transform.position.y) < 1)?.tag ?? "-");
            Console.WriteLine("row " + row.Key + ": " + string.Join(" ", cells));
        }
    }

    static void Show(Transform t)
    {
        if (!t.gameObject.activeInHierarchy) return;
        var text = t.GetComponent<Text>();
        if (text != null) Console.WriteLine(t.name + ": " + text.text);
        var button = t.GetComponent<Button>();
        if (button != null && button.enabled) Console.WriteLine("[" + t.name + "]");
        foreach (Transform child in t) Show(child);
    }
}

public static class Program
{
    public static void Main()
    {
        Game.Start();
        string line;
        // The loop ends at end of input, when ReadLine returns null, or when Run returns false.
        while ((line = Console.ReadLine()) != null && Game.Run(line)) { }
    }
}

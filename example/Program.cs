// The start: plays the engine's part. Registers the scene builders, loads scene 0, then turns the
// commands read from standard input into taps, clicks, drags and keys, stepping frames of 0.02 s.
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Length of every simulated frame in seconds; Wait turns a duration into a count of these
    /// frames, so 1 s is 50 frames.
    /// </summary>
    public const float Step = 0.02f;

    public static void Main()
    {
        Host.Reset("PlayerPrefs.txt");
        // Order matters here: the scene builders are registered before LoadLevel asks for index 0,
        // and one frame is stepped before any command is read.
        Scenes.Register();
        Application.LoadLevel(0);
        Host.Step(Step);
        string line;
        while (!Host.QuitRequested && (line = Console.ReadLine()) != null)
        {
            // Blank lines and lines starting with # are skipped without an echo, which also
            // guarantees that Run gets at least one word.
            if (line.Trim().Length == 0 || line.TrimStart().StartsWith("#")) continue;
            // The trimmed command is echoed so the output pairs each command with what it printed.
            Console.WriteLine("> " + line.Trim());
            // RemoveEmptyEntries lets words be separated by several spaces.
            Run(line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries));
        }
    }

    /// <summary>Runs one command, then a frame where it acts on the game.</summary>
    public static void Run(string[] words)
    {
        string command = words[0];
        // Quit only sets the flag, which stops both the read loop and any running Wait; no frame
        // is stepped.
        if (command == "quit") { Host.QuitRequested = true; return; }
        if (command == "wait") { Wait(float.Parse(words[1], CultureInfo.InvariantCulture)); return; }
        if (command == "press" || command == "release")
        {
            // The key name must match a KeyCode member exactly, since this parse is case-sensitive
            // (for example "press Space"); an unknown name prints an error and steps no frame.
            if (!Enum.TryParse(words[1], out KeyCode key)) { Console.WriteLine("No such key: " + words[1]); return; }
            if (command == "press") Host.Press(key); else Host.Release(key);
            Host.Step(Step);
            return;
        }
        if (words.Length < 2) { Console.WriteLine("Unknown command: " + string.Join(" ", words)); return; }
        // Show is handled before GameObject.Find because it also reports inactive objects, and
        // Find returns only active ones.
        if (command == "show") { Show(words[1]); return; }
        GameObject target = GameObject.Find(words[1]);
        if (!target) { Console.WriteLine("No active object named " + words[1]); return; }
        // "tap NAME METHOD [ARG]" calls METHOD on the object through SendMessage; a tap with no
        // method name falls through to the last branch and is reported as unknown.
        if (command == "tap" && words.Length >= 3)
        {
            if (words.Length > 3) target.SendMessage(words[2], Number(words[3])); else target.SendMessage(words[2]);
        }
        else if (command == "click")
        {
            var handlers = target.GetComponents<IPointerClickHandler>();
            if (handlers.Length == 0) Console.WriteLine(words[1] + " takes no clicks");
            // Each click handler on the object gets its own event, built with no event system.
            foreach (var h in handlers) h.OnPointerClick(new PointerEventData(null));
        }
        else if (command == "drag" && words.Length >= 3)
        {
            // When an object has both a Scrollbar and a Slider, the Scrollbar gets the value.
            float value = float.Parse(words[2], CultureInfo.InvariantCulture);
            if (target.GetComponent<Scrollbar>()) target.GetComponent<Scrollbar>().value = value;
            else if (target.GetComponent<Slider>()) target.GetComponent<Slider>().value = value;
            else Console.WriteLine(words[1] + " has no Scrollbar or Slider");
        }
        else { Console.WriteLine("Unknown command: " + string.Join(" ", words)); return; }
        // Only commands that acted reach this frame step; every error path returns before it.
        Host.Step(Step);
    }

    static object Number(string word)
    {
        // Integers are tried first, so "3" is passed as an int and "0.5" as a float, which lets a
        // receiver taking either type get the right one.
        if (int.TryParse(word, out int i)) return i;
        return float.Parse(word, CultureInfo.InvariantCulture);
    }

    public static void Wait(float seconds)
    {
        // The count is rounded: 0.1 s gives 5 frames, but 0.01 s gives 0.5, which Math.Round takes
        // to 0 (ties go to the even number), so no frame runs. A quit ends the remaining frames
        // early.
        for (int i = (int)Math.Round(seconds / Step); i > 0 && !Host.QuitRequested; i--) Host.Step(Step);
    }

    /// <summary>Prints the object (NAME or PARENT/NAME), active or not, and per component its type, enabled and public values.</summary>
    static void Show(string name)
    {
        GameObject go = Host.FindAny(name);
        if (!go) { Console.WriteLine("No object named " + name); return; }
        // There are three states: active in the hierarchy, active itself but under an inactive
        // parent, or inactive itself.
        Console.WriteLine(go.name + (go.activeInHierarchy ? " (active)" : go.activeSelf ? " (inactive parent)" : " (inactive)") + " tag " + go.tag);
        foreach (Component c in go.GetComponents<Component>())
        {
            Type type = c.GetType();
            Console.WriteLine("  " + type.Name + (c is Behaviour b ? (b.enabled ? " enabled" : " disabled") : ""));
            // Because && binds tighter than ||, a type counts as engine when its namespace starts
            // with UnityEngine or it sits in Host's assembly; only these also get their properties
            // listed.
            bool engine = type.Namespace != null && type.Namespace.StartsWith("UnityEngine") || type.Assembly == typeof(Host).Assembly;
            var flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly;
            // DeclaredOnly limits the fields to those the component's own class declares, leaving
            // out its base classes.
            foreach (FieldInfo f in type.GetFields(flags)) Console.WriteLine("    " + f.Name + " = " + Format(f.GetValue(c)));
            // An engine component's own values and those it inherits (a RectTransform's position),
            // not those every component has (name, tag, enabled).
            if (engine)
                foreach (PropertyInfo p in type.GetProperties(BindingFlags.Instance | BindingFlags.Public).Where(p => p.CanRead && p.Name != "material"
                    && p.DeclaringType.IsSubclassOf(typeof(Component)) && p.DeclaringType != typeof(Behaviour) && p.GetIndexParameters().Length == 0))
                    Console.WriteLine("    " + p.Name + " = " + Format(p.GetValue(c)));
        }
    }

    static string Format(object value)
    {
        // Unity objects print by name, or as "null" when the object tests false; a Material prints
        // its ToString instead.
        if (value is UnityEngine.Object o) return o ? (o is Material ? o.ToString() : o.name) : "null";
        if (value == null) return "null";
        // Strings are handled before IEnumerable because a string is itself enumerable and would
        // otherwise print as a list of characters; newlines are escaped to keep each value on one
        // line.
        if (value is string s) return "\"" + s.Replace("\n", "\\n") + "\"";
        // Floats show at most three decimals, so 1.23456 prints as 1.235 and 0.5 as 0.5.
        if (value is float f) return f.ToString("0.###", CultureInfo.InvariantCulture);
        if (value is IEnumerable list)
        {
            var items = list.Cast<object>().ToList();
            // Lists print their first 10 items, each formatted by this same method, so a list of
            // 30 prints 10 items and then ", ... 30 in all".
            return "[" + string.Join(", ", items.Take(10).Select(Format)) + (items.Count > 10 ? ", ... " + items.Count + " in all" : "") + "]";
        }
        return value.ToString();
    }
}

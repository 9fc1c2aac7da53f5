// The start of Biolith, in the place of the Unity player on a phone: builds each level, runs frames,
// takes typed taps and button presses, and prints what a player would see and hear.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Drives the game from standard input: each line is one command, and commands that change the game
/// run one or more Engine frames.
/// </summary>
static class Program
{
    const string Help = "commands: tap NAME | click NAME | set NAME VALUE | wait SECONDS | focus on|off | show | quit";
    /// <summary>
    /// True only while Levels.Build runs, so panels shown or hidden during a build are not printed.
    /// </summary>
    static bool building;

    static int Main(string[] args)
    {
        // --screen WIDTHxHEIGHT: the phone's screen (1920x1080 unless given)
        int at = Array.IndexOf(args, "--screen");
        // A --screen with no value after it is ignored; a value without an 'x' or with non-numbers
        // throws before the game starts.
        if (at >= 0 && at + 1 < args.Length)
        {
            string[] size = args[at + 1].Split('x');
            (Screen.width, Screen.height) = (int.Parse(size[0]), int.Parse(size[1]));
        }
        // Both the default and the current culture are invariant, so "0.5" parses the same on any
        // machine.
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        // finally resets building even when a build throws.
        Engine.BuildLevel = level => { building = true; try { Levels.Build(level); } finally { building = false; } };
        Engine.Shown = (g, shown) =>
        {
            if (!building && Levels.Panels.Contains(g)) Console.WriteLine((shown ? "shown " : "hidden ") + g.name);
            // WhenShown calls run even during a build, unlike the printing above.
            if (shown && Levels.WhenShown.TryGetValue(g, out var call)) call();
        };
        Console.WriteLine("Biolith – " + Help);
        Engine.LoadLevel(0);
        // One frame runs before the first command is read.
        Engine.Frame();
        string line;
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
        {
            string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            // Blank lines and lines starting with # are skipped without an echo.
            if (words.Length == 0 || words[0].StartsWith("#")) continue;
            Console.WriteLine("> " + line.Trim());
            try
            {
                // An unknown command or a wrong word count prints Help; exceptions thrown outside
                // Run are printed as "error:" and the loop goes on.
                if (!Command(words)) Console.WriteLine(Help);
            }
            catch (Exception e) { Console.WriteLine("error: " + e.Message); }
        }
        return 0;
    }

    static bool Command(string[] w)
    {
        switch (w[0])
        {
            case "tap" when w.Length == 2:
                GameObject target = Find(w[1]);
                if (target == null) return Say("nothing called " + w[1] + " is shown");
                // The tap lands at the object's x and z; its height is ignored.
                Input.Tap(target.transform.position.x, target.transform.position.z);
                Engine.Frame();
                return true;
            case "click" when w.Length == 2:
                return Click(w[1]);
            case "set" when w.Length == 3:
                return SetValue(w[1], w[2]);
            case "wait" when w.Length == 2:
                // Seconds divided by frame time, rounded: a wait shorter than half a frame, or a
                // negative one, runs no frame, and a quit request stops the loop early.
                int frames = (int)Math.Round(float.Parse(w[1], CultureInfo.InvariantCulture) / Engine.FrameTime);
                for (int i = 0; i < frames && !Engine.QuitRequested; i++) Engine.Frame();
                return true;
            case "focus" when w.Length == 2:
                // Iterates a copy of the object list; any word other than on sends false.
                foreach (GameObject g in Engine.objects.ToList()) Engine.SendToObject(g, "OnApplicationFocus", w[1] == "on");
                Engine.Frame();
                return true;
            case "show":
                Report.Show();
                return true;
            case "quit":
                Application.Quit();
                return true;
        }
        return false;
    }

    static bool Say(string s) { Console.WriteLine(s); return true; }

    /// <summary>
    /// Returns the first active object with that exact name, so where two shown objects share a
    /// name, such as Restart, the earlier one in Engine.objects wins.
    /// </summary>
    public static GameObject Find(string name) =>
        Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);

    // A finger on the UI control NAME: a button runs its onClick list, a toggle turns over and runs its change calls.
    static bool Click(string name)
    {
        GameObject g = Find(name);
        if (g == null) return Say(name + " is not shown");
        Selectable control = g.GetComponent<Selectable>();
        if (!(control is Button || control is Toggle)) return Say(name + " cannot be pressed");
        if (!control.interactable || !control.enabled) return Say(name + " cannot be pressed now");
        // Toggles flip isOn; buttons invoke their onClick list.
        return Run(name, () => { if (control is Toggle toggle) toggle.isOn = !toggle.isOn; else ((Button)control).onClick.Invoke(); });
    }

    static bool SetValue(string name, string value)
    {
        GameObject g = Find(name);
        if (g == null) return Say(name + " is not shown");
        // bool.Parse and float.Parse run before Run, so bad text is printed by Main as "error:"
        // rather than as an exception in NAME.
        if (g.GetComponent<Toggle>() is Toggle toggle) { bool on = bool.Parse(value); return Run(name, () => toggle.isOn = on); }
        if (g.GetComponent<Slider>() is Slider slider) { float at = float.Parse(value, CultureInfo.InvariantCulture); return Run(name, () => slider.value = at); }
        if (g.GetComponent<InputField>() is InputField field) return Run(name, () => field.text = value);
        return Say(name + " takes no value");
    }

    // The calls a control makes; what they throw is reported as Unity logs it, and the game goes on.
    static bool Run(string name, Action calls)
    {
        try { calls(); }
        catch (Exception e) { Console.WriteLine("exception in " + name + ": " + e); }
        // A frame follows every control, even one whose calls threw, unless a quit was requested.
        if (!Engine.QuitRequested) Engine.Frame();
        return true;
    }
}

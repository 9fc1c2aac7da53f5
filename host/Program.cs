// The start of Biolith, in the place of the Unity player on a phone: builds each level, runs frames,
// takes typed taps and button presses, and prints what a player would see and hear.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

static class Program
{
    const string Help = "commands: tap NAME | click NAME METHOD [ARG] | set NAME VALUE | wait SECONDS | focus on|off | show | quit";
    static bool building;

    static int Main(string[] args)
    {
        // --screen WIDTHxHEIGHT: the phone's screen (1920x1080 unless given)
        int at = Array.IndexOf(args, "--screen");
        if (at >= 0 && at + 1 < args.Length)
        {
            string[] size = args[at + 1].Split('x');
            (Screen.width, Screen.height) = (int.Parse(size[0]), int.Parse(size[1]));
        }
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Engine.BuildLevel = level => { building = true; try { Levels.Build(level); } finally { building = false; } };
        Engine.Shown = (g, shown) => { if (!building && Levels.Panels.Contains(g)) Console.WriteLine((shown ? "shown " : "hidden ") + g.name); };
        Console.WriteLine("Biolith – " + Help);
        Engine.LoadLevel(0);
        Engine.Frame();
        string line;
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
        {
            string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0 || words[0].StartsWith("#")) continue;
            Console.WriteLine("> " + line.Trim());
            try
            {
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
                Input.Tap(target.transform.position.x, target.transform.position.z);
                Engine.Frame();
                return true;
            case "click" when w.Length >= 3:
                return Click(w[1], w[2], w.Length > 3 ? w[3] : null);
            case "set" when w.Length == 3:
                return SetValue(w[1], w[2]);
            case "wait" when w.Length == 2:
                int frames = (int)Math.Round(float.Parse(w[1], CultureInfo.InvariantCulture) / Engine.FrameTime);
                for (int i = 0; i < frames && !Engine.QuitRequested; i++) Engine.Frame();
                return true;
            case "focus" when w.Length == 2:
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

    public static GameObject Find(string name) =>
        Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);

    // A UI button, toggle or slider calls METHOD of the component that has it (on itself or a parent), as onClick does.
    static bool Click(string name, string method, string arg)
    {
        GameObject g = Find(name);
        if (g == null) return Say(name + " is not shown");
        Selectable control = g.GetComponent<Selectable>();
        if (control != null && (!control.interactable || !control.enabled)) return Say(name + " cannot be pressed now");
        for (Transform t = g.transform; t != null; t = t.parent)
            foreach (MonoBehaviour c in t.gameObject.GetComponentsInChildren<MonoBehaviour>().Where(c => c.gameObject == t.gameObject))
            {
                MethodInfo m = c.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public)
                    .FirstOrDefault(mi => mi.Name == method && mi.GetParameters().Length == (arg == null ? 0 : 1));
                if (m == null) continue;
                object[] args = arg == null ? null : new[] { Convert.ChangeType(arg, m.GetParameters()[0].ParameterType, CultureInfo.InvariantCulture) };
                m.Invoke(m.IsStatic ? null : c, args);
                if (!Engine.QuitRequested) Engine.Frame();
                return true;
            }
        return Say(name + " has no " + method);
    }

    static bool SetValue(string name, string value)
    {
        GameObject g = Find(name);
        if (g == null) return Say(name + " is not shown");
        if (g.GetComponent<Toggle>() is Toggle toggle) toggle.isOn = bool.Parse(value);
        else if (g.GetComponent<Slider>() is Slider slider) slider.value = float.Parse(value, CultureInfo.InvariantCulture);
        else if (g.GetComponent<InputField>() is InputField field) field.text = value;
        else return Say(name + " takes no value");
        return true;
    }
}

using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// Unity's part: loads the scene, runs frames of 1/30 s in simulated time and takes commands, one
/// a line, from standard input (tap, wait, touch, show). Ends at Application.Quit or the end of input.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Scene.Load();
        string line;
        while (!Engine.quitRequested && (line = Console.ReadLine()) != null)
        {
            try { Command(line); }
            catch (Exception e) { Console.WriteLine("error: " + (e is TargetInvocationException ? e.InnerException : e)); }
        }
        PlayerPrefs.Save();
    }

    /// <summary>The menu on top of the navigation stack.</summary>
    public static BaseMenu Top
    {
        get
        {
            var state = (GameManager.GameState)Singleton<MenuManager>.Instance.navigationStack.Peek();
            foreach (BaseMenu menu in Object.FindObjectsOfType<BaseMenu>())
                if (menu.state == state) return menu;
            return null;
        }
    }

    /// <summary>An object of the top menu, by its path from the menu's root.</summary>
    public static GameObject Find(string path)
    {
        Transform found = Top.transform.Find(path);
        return found == null ? null : found.gameObject;
    }

    public static void Command(string line)
    {
        string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        if (words[0] == "tap" && words.Length >= 2) Tap(words[1], words.Length > 2 ? words[2] : null);
        else if (words[0] == "wait" && words.Length == 2) Wait(float.Parse(words[1], System.Globalization.CultureInfo.InvariantCulture));
        else if (words[0] == "touch" && words.Length == 3) Touch(words[1], words[2]);
        else if (words[0] == "show") Show();
        else Console.WriteLine("commands: tap NAME [ARG] | wait SECONDS | touch A B | show");
    }

    // Clicks the object NAME of the top menu; else calls the menu's method NAME, as a UI button would.
    static void Tap(string name, string argument)
    {
        GameObject target = Find(name);
        BaseMenu menu = Top;
        MethodInfo method = menu.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        if (target != null) Engine.Click(target);
        else if (method == null) Console.WriteLine("tap: " + menu.state + " has no object or method " + name);
        else method.Invoke(menu, method.GetParameters().Length == 1 ? new object[] { Find(argument) } : null);
        Engine.Frame(Scene.FrameTime);
    }

    public static void Wait(float seconds)
    {
        for (int i = (int)Math.Round(seconds / Scene.FrameTime); i > 0 && !Engine.quitRequested; i--) Engine.Frame(Scene.FrameTime);
    }

    static void Touch(string first, string second)
    {
        GameObject a = Find(first), b = Find(second);
        if (a == null || b == null)
        {
            Console.WriteLine("touch: no object " + (a == null ? first : second));
            return;
        }
        // A blank placeholder is given the collider the overlap needs.
        a.GetComponent<Collider2D>();
        b.GetComponent<Collider2D>();
        Engine.Touch(a, b);
        Engine.Frame(Scene.FrameTime);
    }

    static void Show()
    {
        var states = new List<string>();
        foreach (object state in Singleton<MenuManager>.Instance.navigationStack) states.Insert(0, state.ToString());
        Console.WriteLine("stack: " + string.Join(" > ", states));
        ShowTexts(Top.transform, "");
        var prefs = new List<string>();
        foreach (KeyValuePair<string, int> pref in Engine.Prefs) prefs.Add(pref.Key + "=" + pref.Value);
        Console.WriteLine("prefs: " + string.Join(" ", prefs));
    }

    static void ShowTexts(Transform t, string path)
    {
        foreach (Text text in t.GetComponents<Text>())
            if (!string.IsNullOrEmpty(text.text)) Console.WriteLine("text " + path + ": " + text.text);
        for (int i = 0; i < t.childCount; i++)
            ShowTexts(t.GetChild(i), path == "" ? t.GetChild(i).name : path + "/" + t.GetChild(i).name);
    }
}

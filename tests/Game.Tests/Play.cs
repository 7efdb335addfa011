using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test: a fresh scene loaded through the example, with its own PlayerPrefs file and captured output.</summary>
public abstract class Play : IDisposable
{
    readonly TextWriter console = Console.Out;
    protected readonly StringWriter log = new StringWriter();
    protected readonly string prefsFile = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".prefs");

    protected Play()
    {
        Environment.SetEnvironmentVariable("PLAYERPREFS", prefsFile);
        Console.SetOut(log);
        Scene.Load();
    }

    protected void Do(params string[] commands)
    {
        foreach (string command in commands) Program.Command(command);
    }

    protected static GameObject Obj(string path) { return Program.Find(path); }

    protected int Count(string line)
    {
        int count = 0;
        foreach (string l in log.ToString().Split('\n')) if (l.Contains(line)) count++;
        return count;
    }

    protected static void WaitUntil(Func<bool> condition, float seconds)
    {
        for (int i = 0; i < seconds * 30 && !condition(); i++) Engine.Frame(Scene.FrameTime);
        Assert.True(condition());
    }

    /// <summary>From the Intro through the main menu into level 1, its dialogue skipped: the tutorial or wave one has just begun.</summary>
    protected void StartLevelOne()
    {
        Do("tap OnNextButtonPress", "tap OnPlayButtonPress", "wait 0.5", "tap ChapterOneButtonPress", "wait 7", "tap SkillTutorial", "wait 4.8");
    }

    protected static T Top<T>() where T : BaseMenu { return (T)Program.Top; }

    protected static GameManager.GameState Peek { get { return Singleton<GameManager>.Instance.Stack_Peek; } }

    public void Dispose()
    {
        Console.SetOut(console);
        File.Delete(prefsFile);
    }
}

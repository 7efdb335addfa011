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

    protected static T Top<T>() where T : BaseMenu { return (T)Program.Top; }

    protected static GameManager.GameState Peek { get { return Singleton<GameManager>.Instance.Stack_Peek; } }

    public void Dispose()
    {
        Console.SetOut(console);
        File.Delete(prefsFile);
    }
}

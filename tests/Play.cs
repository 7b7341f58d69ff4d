using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>One run of the example, as the program starts it, with its own PlayerPrefs file.</summary>
public sealed class Play : IDisposable
{
    public readonly List<string> Log = new List<string>();
    public readonly string PrefsPath;

    public Play(string start = "Preloader", bool mobile = false, string prefsPath = null)
    {
        PrefsPath = prefsPath ?? Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt");
        Engine.Log = Log.Add;
        Host.Start(PrefsPath, mobile, start);
    }

    /// <summary>A new start of the game on the same PlayerPrefs file.</summary>
    public Play Restart(string start = "Preloader")
    {
        PlayerPrefs.Save();
        return new Play(start, false, PrefsPath);
    }

    /// <summary>From the menu, GameController.LoadLevel, as a level button does.</summary>
    public Play Enter(string scene)
    {
        Do("send GameController LoadLevel " + scene, "wait 2.1");
        return this;
    }

    /// <summary>Return, then the countdown: the fight is on.</summary>
    public Play Fight()
    {
        Do("key Return", "wait 3.5");
        return this;
    }

    public Play Do(params string[] commands) { foreach (var c in commands) Host.Execute(c); return this; }
    public GameObject Find(string path) { return Engine.Find(path); }
    public T Get<T>(string path) { return Find(path).GetComponent<T>(); }

    public void Dispose() { File.Delete(PrefsPath); }
}

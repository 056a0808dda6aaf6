using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine's state is static (PlayerPrefs, Time, the scene), so the tests run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from cleared PlayerPrefs and a fresh scene 0, built as example/ builds it.</summary>
public abstract class SceneTest
{
    readonly StringWriter screen = new StringWriter();

    protected SceneTest()
    {
        Console.SetOut(screen);
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1f;
        AudioListener.volume = 1f;
        Example.Start();
    }

    /// <summary>Types the player's lines into the example and returns what the screen printed.</summary>
    protected string Type(params string[] lines)
    {
        int start = screen.GetStringBuilder().Length;
        foreach (var line in lines) Example.Type(line);
        return screen.ToString().Substring(start);
    }

    protected string Land(int times)
    {
        var lines = new string[times];
        Array.Fill(lines, "land");
        return Type(lines);
    }

    protected static GameObject Find(string name) => Example.Objects[name];
    protected static T Get<T>(string name) => Find(name).GetComponent<T>();
    protected static UI Menu => Get<UI>("Canvas");
}

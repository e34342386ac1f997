// Test helpers: a fresh first run of the example, its commands, and readings of its screen.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Play
{
    /// <summary>
    /// Ends what a previous test left (the kept objects, a pause, saved data) and starts the
    /// example as a first run does.
    /// </summary>
    public static void Fresh()
    {
        foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>().Where(t => t.parent == null))
        {
            UnityEngine.Object.DestroyImmediate(t.gameObject);
        }
        Game.pause = false;
        Host.exceptions.Clear();
        PlayerPrefs.DeleteAll();
        Example.Start();
    }

    /// <summary>
    /// Runs the commands and gives what they print; no script may throw meanwhile.
    /// </summary>
    public static string Run(params string[] lines)
    {
        string output = string.Concat(lines.Select(Example.Run));
        Assert.Empty(Host.exceptions);
        return output;
    }

    /// <summary>
    /// Starts fresh and plays into the Level scene, with its first frames run.
    /// </summary>
    public static void Level()
    {
        Fresh();
        Run("click PlayButton", "wait 0.2");
        Assert.Equal("Level", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
    }

    /// <summary>
    /// The screen's line for the object NAME, or null when it shows nothing.
    /// </summary>
    public static string Shown(string name)
    {
        return Example.Show().Split('\n').FirstOrDefault(l => l.StartsWith(name + ":"));
    }

    public static T Find<T>(string name) where T : Component
    {
        GameObject go = GameObject.Find(name);
        return go == null ? null : go.GetComponent<T>();
    }

    /// <summary>
    /// What Debug prints while the action runs.
    /// </summary>
    public static string Log(Action action)
    {
        TextWriter old = Console.Out;
        StringWriter log = new StringWriter();
        Console.SetOut(log);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(old);
        }
        return log.ToString();
    }
}

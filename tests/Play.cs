/*
 * Resets engine, preferences, reported scores and static game state before starting the program,
 * then feeds it text commands and reads back collected output, named components, slot sprites and
 * log lines.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts each test afresh at Menu, as the example does, and drives it by the example's commands.
/// </summary>
static class Play
{
    static Play()
    {
        // A per-process temp folder keeps saved data apart between runs; setting it in the static
        // constructor puts it in place before any member of Play is used.
        string folder = Path.Combine(Path.GetTempPath(), "spaceshooter-tests-" + Environment.ProcessId);
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", folder);
    }

    public static void Begin(int seed = 1)
    {
        Engine.Reset();
        PlayerPrefs.DeleteAll();
        Social.reportedScores.Clear();
        AdController.instance = null;
        ShipSlot.page = 0;
        // A fixed seed makes random outcomes repeat identically per test.
        UnityEngine.Random.InitState(seed);
        Program.Start();
    }

    public static string Run(params string[] commands)
    {
        StringWriter output = new StringWriter();
        foreach (string command in commands) Program.Execute(command, output);
        return output.ToString();
    }

    public static T Find<T>(string name)
    {
        return GameObject.Find(name).GetComponent<T>();
    }

    public static string Sprite(string slot)
    {
        // Reads the first child's sprite, so the slot needs a child with a SpriteRenderer.
        return GameObject.Find(slot).transform.GetChild(0).GetComponent<SpriteRenderer>().sprite.name;
    }

    public static bool Logged(string text)
    {
        return Engine.log.Any(line => line.Contains(text));
    }
}

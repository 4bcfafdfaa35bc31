using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

// The engine stand-in is one static world: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game in the host on the title screen with a fresh save, and drives it with the
/// host's commands. Every command must leave no error logged.
/// </summary>
public abstract class GameTest
{
    protected readonly Host host = new Host();

    protected GameTest()
    {
        Debug.output = TextWriter.Null;
        // The settings controller is a plain singleton that caches the save it read first.
        typeof(PlayerPrefsController).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        host.Start(1280, 720);
    }

    /// <summary>Runs the commands and returns what the host said.</summary>
    protected string Run(params string[] commands)
    {
        List<string> replies = new List<string>();
        foreach (string command in commands)
        {
            string reply = host.Run(command);
            Assert.True(Debug.errorCount == 0, command + ": " + string.Join("\n", Debug.lines.FindAll(l => l.StartsWith("Error"))));
            if (reply.Length > 0)
                replies.Add(reply);
        }
        return string.Join("\n", replies);
    }

    /// <summary>Title, level select, ready panel of that level, start: the level is playing
    /// with the mission box dismissed.</summary>
    protected void PlayLevel(int level)
    {
        Run("click BT_Start", "wait 2.5", "click Level" + level, "send TipController BT_StartGame", "wait 2.5",
            "wait 1", "click missionButton", "wait 1");
    }

    protected static T Find<T>(string name) where T : Component
    {
        return GameObject.Find(name).GetComponent<T>();
    }

    protected static string Label(string name) { return Find<UILabel>(name).text; }

    protected static float Alpha(string name) { return Find<UIPanel>(name).alpha; }

    protected static bool Logged(string line) { return Debug.lines.Contains(line); }
}

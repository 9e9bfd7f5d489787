using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

[CollectionDefinition("Engine")]
public class EngineCollection
{
}

/// <summary>
/// Starts the player's scenes on a fresh save folder and keeps what they print.
/// </summary>
public static class Kit
{
    public static List<string> Lines = new List<string>();

    public static void Boot(string scene = "Menu", string dataPath = null)
    {
        if (dataPath == null)
        {
            dataPath = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
        }
        Environment.SetEnvironmentVariable("GAME_DATA_PATH", dataPath);
        Lines.Clear();
        Host.Output = Lines.Add;
        Host.Reset();
        Program.Register();
        Host.Start(scene);
        Host.Wait(0.1f);
    }

    public static void Run(params string[] commands)
    {
        foreach (string command in commands)
        {
            Program.Execute(command);
        }
    }

    public static string Screen()
    {
        return string.Join("\n", Host.Screen());
    }

    public static bool Printed(string part)
    {
        return Lines.Exists(line => line.Contains(part));
    }
}

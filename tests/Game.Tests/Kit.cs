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

    // DataControl reads the save folder once per process, so every test shares one folder.
    public static readonly string DataPath = Path.Combine(Path.GetTempPath(), "game-tests-" + Environment.ProcessId);

    /// <summary>
    /// Starts a scene; keepSave starts it again on the last test's save, as a second start of the app.
    /// </summary>
    public static void Boot(string scene = "Menu", bool keepSave = false)
    {
        if (!keepSave && Directory.Exists(DataPath))
        {
            Directory.Delete(DataPath, true);
        }
        Directory.CreateDirectory(DataPath);
        Environment.SetEnvironmentVariable("GAME_DATA_PATH", DataPath);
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

using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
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
        ResetStatics();
        Program.Register();
        Host.Start(scene);
        Host.Wait(0.1f);
    }

    /// <summary>
    /// A returning player: a new profile that change sets up, saved, at the next start of the app.
    /// </summary>
    public static void Returning(Action<ProfileModel> change)
    {
        Boot();
        change(ProfileController.Instance);
        ProfileController.Instance.Save();
        Boot("Menu", true);
        Run("wait 1.2");
    }

    /// <summary>
    /// The game's static state, as a new process of the app has it: no event subscribers, singletons,
    /// store connection or profile of an earlier start.
    /// </summary>
    private static void ResetStatics()
    {
        foreach (Type type in typeof(ProfileController).Assembly.GetTypes())
        {
            foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if (!field.IsLiteral && !field.IsInitOnly && !type.ContainsGenericParameters && (typeof(Delegate).IsAssignableFrom(field.FieldType)
                    || typeof(UnityEngine.Object).IsAssignableFrom(field.FieldType) || field.FieldType.Namespace == "UnityEngine.Purchasing"))
                {
                    field.SetValue(null, null);
                }
            }
        }
        Static(typeof(DataControl), "FILE_PATH", Application.persistentDataPath + "/");
        Static(typeof(ProfileController), "m_instance", new ProfileModel(StaticManager.FILE_NAME_OF_PLAYER_DATA));
    }

    private static void Static(Type type, string name, object value)
    {
        type.GetField(name, BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, value);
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

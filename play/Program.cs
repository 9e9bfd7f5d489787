/*
 * Registers the three scenes, starts Menu and runs one frame. It then reads standard input line by
 * line until input ends or a quit command arrives. Execute splits each line into a command, an
 * argument and a rest. It maps the command to a Host call, a PlayerPrefs write or a SceneManager
 * call, and an exception is printed without stopping the loop.
 */
using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The host's part: registers the scenes, starts the Menu, runs frames and reads typed commands.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        Register();
        Host.Start("Menu");
        Host.Frame();
        string line;
        while ((line = Console.In.ReadLine()) != null)
        {
            if (!Execute(line))
            {
                // Execute has already called Host.Quit for quit, so returning here skips the
                // second call below; only end of input reaches it.
                return;
            }
        }
        Host.Quit();
    }

    public static void Register()
    {
        Host.RegisterScene("Menu", MenuScene.Build);
        Host.RegisterScene("Game", GameScene.Build);
        Host.RegisterScene("Balance", BalanceScene.Build);
    }

    /// <summary>
    /// Runs one command line; false after quit.
    /// </summary>
    public static bool Execute(string line)
    {
        int comment = line.IndexOf('#');
        // Anything after # is dropped, and the split keeps at most three words, so the last one
        // holds the remaining spaces. "set Title Big Car # x" gives set, Title and "Big Car".
        string[] words = (comment >= 0 ? line.Substring(0, comment) : line).Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return true;
        }
        string arg = words.Length > 1 ? words[1] : "";
        try
        {
            switch (words[0])
            {
                case "wait": Host.Wait(Seconds(arg)); break;
                case "away": Host.Away(Seconds(arg)); break;
                case "click": Host.Click(arg); break;
                case "down": Host.PointerDown(arg); break;
                case "up": Host.PointerUp(arg); break;
                case "set": Host.Set(arg, words.Length > 2 ? words[2] : ""); break;
                case "pref": PlayerPrefs.SetString(arg, words.Length > 2 ? words[2] : ""); break;
                case "screen": Host.Screen().ForEach(Host.Output); break;
                case "load": SceneManager.LoadScene(arg); break;
                case "scene": Host.Output(SceneManager.GetActiveScene().name); break;
                case "quit": Host.Quit(); return false;
                default: Host.Output("unknown command: " + words[0]); break;
            }
        }
        catch (Exception e)
        {
            Host.Output("Exception: " + e);
        }
        return true;
    }

    private static float Seconds(string value)
    {
        // Parses with the invariant culture, so "1.5" means the same in every locale. A bad number
        // throws a FormatException, which Execute catches and prints.
        return float.Parse(value, CultureInfo.InvariantCulture);
    }
}

// Stand-in for Google Analytics v4 (the GoogleAnalyticsV4 component): logs the session start and
// each screen, keeping them in Hits.
using System.Collections.Generic;
using UnityEngine;

public class GoogleAnalyticsV4 : MonoBehaviour
{
    public static readonly List<string> Hits = new List<string>();

    public void StartSession()
    {
        Hit("session start");
    }

    public void LogScreen(string title)
    {
        Hit("screen " + title);
    }

    private void Hit(string line)
    {
        Hits.Add(line);
        Host.Log("[GA] " + line);
    }
}

// Stand-in for Firebase Analytics (Firebase.Analytics): logs each event with its parameters and keeps
// the lines in Logged.
using System.Collections.Generic;
using UnityEngine;

namespace Firebase.Analytics
{
    public static class FirebaseAnalytics
    {
        public static readonly List<string> Logged = new List<string>();

        public static void LogEvent(string name)
        {
            Add(name);
        }

        public static void LogEvent(string name, string parameterName, string parameterValue)
        {
            Add(name + " {" + parameterName + "=" + parameterValue + "}");
        }

        private static void Add(string line)
        {
            Logged.Add(line);
            Host.Log("[Firebase] " + line);
        }
    }
}

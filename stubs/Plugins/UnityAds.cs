// Stand-in for Unity Ads (UnityEngine.Advertisements): initializes, is then ready, and "shows" a
// video by logging it and calling back Finished.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        public static bool isSupported => true;
        public static bool isInitialized { get; private set; }

        public static void Initialize(string gameId)
        {
            isInitialized = true;
            Host.Log("[Ads] initialized " + gameId);
        }

        public static bool IsReady(string placementId)
        {
            return isInitialized;
        }

        /// <summary>
        /// Every call reports Finished at once and inside the call; in Unity Ads the callback comes
        /// after the ad closes and can also report Skipped or Failed.
        /// </summary>
        public static void Show(string placementId, ShowOptions options)
        {
            Host.Log("[Ads] show " + placementId + ": finished");
            if (options != null && options.resultCallback != null)
            {
                options.resultCallback(ShowResult.Finished);
            }
        }
    }
}

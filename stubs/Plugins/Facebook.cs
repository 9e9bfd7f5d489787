// Stand-in for the Facebook SDK (Facebook.Unity.FB): records that it was initialized.
using UnityEngine;

namespace Facebook.Unity
{
    public static class FB
    {
        public static bool IsInitialized { get; private set; }

        public static void Init()
        {
            IsInitialized = true;
            Host.Log("[Facebook] initialized");
        }
    }
}

// Stand-in for Google Mobile Ads (GoogleMobileAds.Api): an interstitial that loads at once and
// "shows" by logging, then closes.
using System;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() { return new AdRequest(); }
        }
    }

    public class AdFailedToLoadEventArgs : EventArgs { }

    public class CustomNativeEventArgs : EventArgs { }

    public class InterstitialAd
    {
        private readonly string m_adUnitId;
        private bool m_loaded;

        public InterstitialAd(string adUnitId) { m_adUnitId = adUnitId; }

        /// <summary>
        /// The request is ignored and the ad counts as loaded at once; in the real SDK, loading is
        /// asynchronous and can fail.
        /// </summary>
        public void LoadAd(AdRequest request)
        {
            m_loaded = true;
            UnityEngine.Host.Log("[AdMob] interstitial loaded " + m_adUnitId);
        }

        public bool IsLoaded() { return m_loaded; }

        public void Show()
        {
            if (!m_loaded) return;
            m_loaded = false;
            UnityEngine.Host.Log("[AdMob] interstitial shown " + m_adUnitId);
        }

        public void Destroy()
        {
            m_loaded = false;
            UnityEngine.Host.Log("[AdMob] interstitial destroyed " + m_adUnitId);
        }
    }
}

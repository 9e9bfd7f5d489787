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

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message { get; set; }
    }

    public class CustomNativeEventArgs : EventArgs { }

    public class InterstitialAd
    {
        private readonly string m_adUnitId;
        private bool m_loaded;

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<EventArgs> OnAdClosed;

        public InterstitialAd(string adUnitId) { m_adUnitId = adUnitId; }

        public void LoadAd(AdRequest request)
        {
            m_loaded = true;
            UnityEngine.Host.Log("[AdMob] interstitial loaded " + m_adUnitId);
            OnAdLoaded?.Invoke(this, EventArgs.Empty);
        }

        public bool IsLoaded() { return m_loaded; }

        public void Show()
        {
            if (!m_loaded) return;
            m_loaded = false;
            UnityEngine.Host.Log("[AdMob] interstitial shown " + m_adUnitId);
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }

        public void Destroy()
        {
            m_loaded = false;
            UnityEngine.Host.Log("[AdMob] interstitial destroyed " + m_adUnitId);
        }
    }
}

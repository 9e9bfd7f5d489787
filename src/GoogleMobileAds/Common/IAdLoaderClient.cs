namespace GoogleMobileAds.Common
{
    using System;
    using GoogleMobileAds.Api;

    public interface IAdLoaderClient
    {
        // Called when an adloader fails to load a native ad.
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        
        // Called when an adloader loads a native custom template ad.
        event EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;
        
        /// <summary>
        /// Returns nothing; success or failure is reported through the two events above.
        /// </summary>
        void LoadAd(AdRequest request);
    }
}

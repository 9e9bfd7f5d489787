/*
 * Shows a Google Mobile Ads interstitial each time StatisticUI raises OpenMenuEvent, but only for
 * players at level 2 or above. Start creates and loads one interstitial if the profile level
 * already qualifies. The handler subscribed in OnEnable shows it once it reports loaded, and
 * OnDestroy releases it.
 */
using UnityEngine;

public class AdMobController : MonoBehaviour
{
    GoogleMobileAds.Api.InterstitialAd interstitial;

    /// <summary>
    /// Compared with ProfileController.Instance.CurrentLevel in both Start and ShowInterstitial, so
    /// a level-1 player neither loads nor sees an ad.
    /// </summary>
    private const int MIN_PLAYER_LEVEL_FOR_SHOW_ADS = 2;
    private void OnEnable()
    {
        StatisticUI.OpenMenuEvent += ShowInterstitial;  
    }
    private void OnDisable()
    {
        StatisticUI.OpenMenuEvent -= ShowInterstitial;  
    }
    private void OnDestroy()
    {
        // No interstitial is requested below level 2.
        if (interstitial != null)
        {
            interstitial.Destroy();
        }
    }

    void Start()
    {
        if (ProfileController.Instance.CurrentLevel >= MIN_PLAYER_LEVEL_FOR_SHOW_ADS)
        {
            RequestInterstitial();
        }
    }

    private void RequestInterstitial()
    {
        string adUnitId = "YOUR_ADMOB_INTERSTITIAL_AD_UNIT_ID";

        interstitial = new GoogleMobileAds.Api.InterstitialAd(adUnitId);

        // Create an empty ad request.
        GoogleMobileAds.Api.AdRequest request = new GoogleMobileAds.Api.AdRequest.Builder().Build();

        // Load the interstitial with the request.
        interstitial.LoadAd(request);
    }

    void ShowInterstitial()
    {
        try
        {
            // The level is re-read on every menu event, so a player still below level 2 never
            // reaches the interstitial. Any exception from IsLoaded or Show is swallowed and only
            // logged.
            if(ProfileController.Instance.CurrentLevel >= MIN_PLAYER_LEVEL_FOR_SHOW_ADS)
            if (interstitial.IsLoaded())
            {
                interstitial.Show();
            }
        }
        catch
        {
            Debug.Log("Ad crash");
        }
        
    }
}

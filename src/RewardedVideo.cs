/*
 * Plays a Unity Ads rewarded video when EnergyController raises ShowAdsEvent, and runs the
 * supplied reward action only after the ad finishes. Start initializes Unity Ads with the Android
 * game id when the platform supports ads. The reward action is held in a field between the show
 * call and the result callback.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;


public class RewardedVideo : MonoBehaviour
{
    private static string ADVERTISING_VIDEO_ID = "rewardedVideo";

    private static string ANDROID_ID = "YOUR_ANDROID_GAME_ID";
    private static string IOS_ID = "YOUR_IOS_GAME_ID";

    private UnityEngine.Events.UnityAction m_rewardAction;
    void Start()
    {
        string appID = ANDROID_ID;

        if (Advertisement.isSupported)
        {
            Advertisement.Initialize(appID);
        }

    }

    private void OnEnable()
    {
        EnergyController.ShowAdsEvent += ShowRewardedAd;

    }
    private void OnDisable()
    {
        EnergyController.ShowAdsEvent -= ShowRewardedAd;

    }

    public void ShowRewardedAd(UnityEngine.Events.UnityAction rewardAction)
    {
        m_rewardAction = rewardAction;
        // If the placement is not ready, nothing is shown and the reward is not given. The stored
        // action stays until the next request replaces it.
        if (Advertisement.IsReady(ADVERTISING_VIDEO_ID))
        {
            var options = new ShowOptions { resultCallback = HandleShowResult };
            Advertisement.Show(ADVERTISING_VIDEO_ID, options);
        }
    }

    private void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            // Only Finished grants the reward; skipped and failed views only log.
            case ShowResult.Finished:
                Debug.Log("The ad was successfully shown.");
                m_rewardAction.Invoke();
                break;
            case ShowResult.Skipped:
                Debug.Log("The ad was skipped before reaching the end.");
                break;
            case ShowResult.Failed:
                Debug.LogError("The ad failed to be shown.");
                break;
        }
    }
}

/*
 * Decides when to ask the player to rate the app and carries out the rating. ShowRateApp raises
 * ShowDialogEvent only if the app is unrated and the career number is 2, 5 or 10. RateApp notifies
 * listeners, records the rating in the profile and opens the store page. The events are static, so
 * all instances share one set of subscribers.
 */
using UnityEngine;

public class RateAppModel
{
    public delegate void ShowRateAppDialog();
    public static event ShowRateAppDialog ShowDialogEvent;
    public static event ShowRateAppDialog CloseRateAppDialogEvent;
    public static event ShowRateAppDialog RateAppEvent;

    private const string ANDROID_APP_PATH = "market://details?id=";
    private const string ANDROID_APP_ID = "com.syverix.yachtracing";

    private bool m_isAppRated;
    private int m_currentCareerNumber;

    public RateAppModel(bool isAppRated, int currentCareerNumber)
    {
        m_isAppRated = isAppRated;
        m_currentCareerNumber = currentCareerNumber;
    }

    public void ShowRateApp()
    {
        if (m_isAppRated == true)
        {
            return;
        }

        // Any other career number, including 0, shows nothing.
        switch (m_currentCareerNumber)
        {
            case 2:
                ShowDialogEvent();
                break;
            case 5:
                ShowDialogEvent();
                break;
            case 10:
                ShowDialogEvent();
                break;
        }
    }

    public void CloseRateAppDialog()
    {
        if (CloseRateAppDialogEvent != null)
        {
            CloseRateAppDialogEvent();
        }
    }

    public void RateApp()
    {
        if (RateAppEvent != null)
        {
            RateAppEvent();
        }
        ProfileController.Instance.SetRateAppStatus();
        // The store link is the path constant followed by the app id.
        Application.OpenURL(string.Format("{0}{1}", ANDROID_APP_PATH, ANDROID_APP_ID));
    }
}

/*
 * Switches analytics, in-app purchase and rewarded video objects on or off from flags read out of
 * PlayerPrefs every frame. Awake registers the first instance as the static Instance. Update
 * re-reads the four keys through CheckBoolValue and turns each assigned object on when its flag is
 * true or when debug mode is off.
 */
using UnityEngine;

[ExecuteInEditMode]
public class DebugModeController : MonoBehaviour
{
    [Header("(Changable in Build Settings)")]
    [ReadOnly]
    public bool m_isDebugMode = true;

    private bool m_isInitAnalytics;
    private bool m_isInitAds;
    private bool m_isInitInApps;
    private bool m_isRewardedVideo;

    [Header("(If needed)")]
    [SerializeField]
    private GameObject m_analyticsObject;

    [Header("(If needed)")]
    [SerializeField]
    private Purchaser m_purchaser;

    [Header("(If needed)")]
    [SerializeField]
    private RewardedVideo m_rewardedVideoObject;

    static private DebugModeController m_instance;

    public bool IsDebugMode { get => m_isDebugMode; }
    public static DebugModeController Instance { get => m_instance; }

    public bool IsInitAnalytics { get => m_isInitAnalytics; set => m_isInitAnalytics = value; }
    public bool IsInitAds { get => m_isInitAds; set => m_isInitAds = value; }
    public bool IsInitInApps { get => m_isInitInApps; set => m_isInitInApps = value; }
    public bool IsRewardedVideo { get => m_isRewardedVideo; set => m_isRewardedVideo = value; }

    public void Awake()
    {
        // Only the first instance to wake becomes Instance; later ones leave it unchanged.
        if (m_instance == null)
        {
            m_instance = this;
        }
    }

    void Update()
    {
        // These reads overwrite the flags every frame, so a value set through a property lasts
        // only until the next Update.
        IsInitAds = CheckBoolValue(IsInitAds, "IsInitAds");
        IsInitInApps = CheckBoolValue(IsInitInApps, "IsInitInApps");
        IsInitAnalytics = CheckBoolValue(IsInitAnalytics, "IsInitAnalytics");
        IsRewardedVideo = CheckBoolValue(IsRewardedVideo, "IsRewardedVideo");

        // Outside debug mode every assigned object stays active whatever its flag says. Unassigned
        // references are skipped.
        if (m_analyticsObject != null)
            m_analyticsObject.SetActive(IsInitAnalytics || !m_isDebugMode);

        if (m_purchaser != null)
            m_purchaser.gameObject.SetActive(IsInitInApps || !m_isDebugMode);

        if (m_rewardedVideoObject != null)
            m_rewardedVideoObject.gameObject.SetActive(IsRewardedVideo || !m_isDebugMode);
    }

    private bool CheckBoolValue(bool currentValue, string s)
    {
        s = PlayerPrefs.GetString(s);
        bool savedValue;
        // An entry that is missing or not a boolean fails TryParse, which leaves savedValue false.
        bool.TryParse(s, out savedValue);

        // Either way the method returns the parsed saved value.
        if (currentValue != savedValue)
        {
            currentValue = savedValue;
        }

        return currentValue;
    }
}

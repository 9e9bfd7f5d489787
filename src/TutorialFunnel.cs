/*
 * Reports progress through the tutorial to Firebase Analytics as a funnel of events, from the
 * first story dialog in a race to the first upgrade purchase. Init marks the funnel loaded, and if
 * the profile already says the tutorial is complete, it destroys the object without subscribing.
 * Otherwise each step method is subscribed to a game event. The eighth step marks the tutorial
 * completed, unsubscribes every handler and destroys the object, which ends the funnel.
 */
using UnityEngine;
using Firebase.Analytics;

public class TutorialFunnel : MonoBehaviour
{
	private static TutorialFunnel m_instance;

    /// <summary>
    /// Set at the start of Init, before the completed check, so MainController skips Init on later
    /// runs even after the object is destroyed.
    /// </summary>
    private bool m_loaded;
    public bool Loaded
	{
		get { return m_loaded; }
    }

    public static TutorialFunnel Instance
	{
		get { return m_instance; }
	}

    public void Awake()
    {
        if (m_instance != null)
        {
            Debug.LogError("Dublication of Singleton");
            Destroy(gameObject);
        }
        else
            m_instance = this;
    }

    public void Init()
    {
        m_loaded = true;
        if (ProfileController.Instance.TutorialCompleted)
        {
            Destroy(gameObject);
            return;
        }
			
        // Steps are not tied to any state. Each handler logs whenever its event arrives and its
        // condition holds, so a step can be logged more than once or out of sequence.
        StoryModel.ShowStoryDialogEvent += FirstStep;
		LoadOfGame.StartOfRaceEvent += SecondStep;
		GameControl.FinishRaceEvent += ThirdStep;
		// FirstStep and FourthStep share ShowStoryDialogEvent and split it by the isRace flag:
		// race dialogs count as step 1 and all other dialogs as step 4.
		StoryModel.ShowStoryDialogEvent += FourthStep;
		ProfileModel.YachtPurchaseEvent += FifthStep;
		LoadOfGame.StartOfRaceEvent += SixthStep;
        LoadOfGame.StartOfRaceEvent += SeventhStep;
		ProfileModel.UpgradePurchaseEvent += EighthStep;
	}

	private void DestroyObject()
	{
		StoryModel.ShowStoryDialogEvent -= FirstStep;
		LoadOfGame.StartOfRaceEvent -= SecondStep;
		GameControl.FinishRaceEvent -= ThirdStep;
		StoryModel.ShowStoryDialogEvent -= FourthStep;
		ProfileModel.YachtPurchaseEvent -= FifthStep;
		LoadOfGame.StartOfRaceEvent -= SixthStep;
        LoadOfGame.StartOfRaceEvent -= SeventhStep;
        ProfileModel.UpgradePurchaseEvent -= EighthStep;

    }

    private void FirstStep(string name, string dialogText, bool isRace)
    {
        if (isRace)
        {
            Debug.Log("TUT_1: OPEN GAME");
            Firebase.Analytics.FirebaseAnalytics.LogEvent("TUT_1_OPEN_GAME");
        }
    }

    private void SecondStep(RaceType raceType)
    {
        if (raceType == RaceType.Tutorial)
        {
            Debug.Log("TUT_2: START TUTORIAL GAME");
            Firebase.Analytics.FirebaseAnalytics.LogEvent("TUT_2_START_TUT_GAME");
        }
    }

    private void ThirdStep(bool isPlayerWin, bool isCareer)
    {
        // Any finish that is not a career race counts as step 3, not only the tutorial race.
        if(!isCareer)
        {
            Firebase.Analytics.FirebaseAnalytics.LogEvent("TUT_3_FINISH_GAME");
            Debug.Log("TUT_3: FINISH GAME");
        }
    }
    
    private void FourthStep(string name,string dialogText, bool isRace)
    {
        if(!isRace)
        {
            Firebase.Analytics.FirebaseAnalytics.LogEvent("TUT_4_OPEN_MENU_AFTER_RACE");
            Debug.Log("TUT_4: OPEN MENU AFTER RACE");
        }
    }

    private void FifthStep(int yachtId)
    {
        Firebase.Analytics.FirebaseAnalytics.LogEvent("TUT_5_BUY_YACHT");
        Debug.Log("TUT_5: BUY YACHT");
    }
    private void SixthStep(RaceType raceType)
    {
        if (raceType == RaceType.Career)
        {
            Firebase.Analytics.FirebaseAnalytics.LogEvent("TUT_6_START_RACE_CAREER");
            Debug.Log("TUT_6: START FIRST CAREER RACE");
        }
    }

    private void SeventhStep(RaceType raceType)
    {
        if (raceType == RaceType.Single)
        {
            Firebase.Analytics.FirebaseAnalytics.LogEvent("TUT_7_START_SINGLE_CAREER");
            Debug.Log("TUT_7: START SINGLE RACE");
        }
    }

    private void EighthStep(int specNumber, int nextNumberOfUpgrade, int price)
    {
        Firebase.Analytics.FirebaseAnalytics.LogEvent("TUT_8_UPGRADE_PURCHACE");
        Debug.Log("TUT_8: OPEN UPGRADE SCREEN");

        // Only an upgrade purchase made while the tutorial is still incomplete marks it complete
        // and logs TUT_9.
        if (ProfileController.Instance.TutorialCompleted == false)
        {
            ProfileController.Instance.TutorialCompleted = true;
            Debug.Log("TUT_9: END OF TUTORIAL");
            Firebase.Analytics.FirebaseAnalytics.LogEvent("TUT_9_TUT_COMPLETED");
        }
        // Unsubscribing before Destroy matters because these events are static and would otherwise
        // keep calling handlers on the destroyed component.
        DestroyObject();
        Destroy(gameObject);
    }
}

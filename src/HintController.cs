/*
 * Decides when tutorial hints appear by listening to map, screen, career and profile events and
 * passing hint types to a HintModel. A type still in the model's dictionary is pending, and most
 * handlers gate on that plus profile state such as the story index. Init must run before any event
 * arrives, since the handlers use the model it creates.
 */
using System.Collections;
using System.Collections.Generic;
using Syverix;
using UnityEngine;

public class HintController : MonoBehaviour
{

    public static HintController Instance { get { return m_instance; } }

    private HintModel m_hintModel;

    private static HintController m_instance;

    /// <summary>
    /// Keeps a single instance; a second copy destroys its whole GameObject, not only this
    /// component.
    /// </summary>
    private void Awake()
    {
        if (m_instance != null)
        {
            Debug.LogError("Dublication of Singleton");
            Destroy(this.gameObject);
        }
        else
        {
            m_instance = this;
        }
        
    }

    /// <summary>
    /// With the tutorial already completed, the component removes itself and no model is built.
    /// Otherwise the model starts from the profile's completed hint ids, so finished hints are
    /// skipped.
    /// </summary>
    public void Init()
    {
        if (ProfileController.Instance.TutorialCompleted)
        {
            enabled = false;
            Destroy(this);
            return;
        }
        m_hintModel = new HintModel(ProfileController.Instance.CompletedHints);
    }

    private void OnEnable()
    {
        MapModel.OpenMapEvent += ShowOpenMapHint;
        MapModel.ShowCareerRacePreviewEvent += ShowMapCareerDialogHint;
        MapModel.MapCloseEvent += ShowMenuUpgradeHint;
        ScreenModel.OpenScreenEvent += ShowFirstHint;
        ProfileModel.YachtPurchaseEvent += ShowBackButton;
        CareerModel.CloseDialogEvent += ShowFirstHint;
        CareerModel.CloseDialogEvent += ShowZoneHint;
        ScreenModel.EndAnimationMenuEvent += ShowMenuHint;
        MapModel.CompleteUpgradeOfZoneEvent += ShowSingleRaceMapHint;
        MapModel.ShowSingleRacePreviewEvent += ShowSingleRaceDialogHint;
        ProfileModel.UpgradePurchaseEvent += FinishTutorial;
    }

    private void OnDisable()
    {
        MapModel.OpenMapEvent -= ShowOpenMapHint;
        MapModel.ShowCareerRacePreviewEvent -= ShowMapCareerDialogHint;
        MapModel.MapCloseEvent -= ShowMenuUpgradeHint;
        ScreenModel.OpenScreenEvent -= ShowFirstHint;
        ProfileModel.YachtPurchaseEvent -= ShowBackButton;
        CareerModel.CloseDialogEvent -= ShowFirstHint;
        CareerModel.CloseDialogEvent -= ShowZoneHint;
        ScreenModel.EndAnimationMenuEvent -= ShowMenuHint;
        MapModel.CompleteUpgradeOfZoneEvent -= ShowSingleRaceMapHint;
        MapModel.ShowSingleRacePreviewEvent -= ShowSingleRaceDialogHint;
        ProfileModel.UpgradePurchaseEvent -= FinishTutorial;
    }

    /// <summary>
    /// Shows only pending types unless isShowAgain forces the call. The model still returns early
    /// for a type missing from its dictionary.
    /// </summary>
    private void ShowHint(HintType type, bool isShowAgain = false)
    {
        if (m_hintModel.IsTypeExistInDictionary(type) || isShowAgain)
        {
            m_hintModel.ShowHint(type);
        }
    }

    public void ShowNextHint()
    {
        m_hintModel.ShowNextHint();
    }

    /// <summary>
    /// Story index 0 blocks the MenuShop hint. CareerModel.CloseDialogEvent calls this overload
    /// directly.
    /// </summary>
    private void ShowFirstHint()
    {
        if (ProfileController.Instance.StoryIndex == 0)
        {
            return;
        }
        ShowHint(HintType.MenuShop);
    }

    /// <summary>
    /// On screen open, this needs no story dialog showing, the Shop hint still pending, and a
    /// positive soft currency balance.
    /// </summary>
    private void ShowFirstHint(int screenIndex)
    {
        if (!StoryController.Instance.GetStoryDialogStatus() && m_hintModel.IsTypeExistInDictionary(HintType.Shop)
                                                             && ProfileController.Instance.SoftCurrency > 0)
        {
            ShowFirstHint();
        }
    }

    private void ShowMapCareerDialogHint(Reward reward, int numberOfEnemy, int numberOfStage)
    {
        StartCoroutine(ShowHintCoroutine(HintType.CareerDialog));
    }
    
    private void ShowBackButton(int yachtId)
    {
        StartCoroutine(ShowHintCoroutine(HintType.BackButton));
    }
    
    private void ShowMenuHint(int screenIndex)
    {
        switch (screenIndex)
        {
            case (int)ScreenIndex.Shop:
                ShowHint(HintType.Shop);
                break;
            case (int)ScreenIndex.Main:
                // The map hint on the main screen needs story index 2 and the Shop hint already
                // completed, so it follows the shop step.
                if (ProfileController.Instance.StoryIndex == 2 && !m_hintModel.IsTypeExistInDictionary(HintType.Shop))
                {
                    ShowHint(HintType.MenuMap);
                }
                break;
            case (int)ScreenIndex.Upgrade:
                // Upgrade is shown only once MenuUpgrade has been completed and removed from the
                // dictionary.
                if (!m_hintModel.IsTypeExistInDictionary(HintType.MenuUpgrade))
                {
                    StartCoroutine(ShowHintCoroutine(HintType.Upgrade));
                }
                break;
        }
    }
    
    private void ShowOpenMapHint(MapZone[] listOfZones)
    {
        if (m_hintModel.IsTypeExistInDictionary(HintType.MapCareer))
        {
            StartCoroutine(ShowHintCoroutine(HintType.MapCareer));
        }

        // CollectMoney appears on map open only while it is pending and SingleRaceDialog is
        // already done.
        if (!m_hintModel.IsTypeExistInDictionary(HintType.SingleRaceDialog) && m_hintModel.IsTypeExistInDictionary(HintType.CollectMoney))
        {
            StartCoroutine(ShowHintCoroutine(HintType.CollectMoney));
        }
    }

    private IEnumerator ShowHintCoroutine(HintType type)
    {
        // Waits 0.3 seconds of scaled time before showing, so a time scale of 0 holds the hint
        // back.
        yield return new WaitForSeconds(0.3f);
        ShowHint(type);
    }

    public void CloseHint()
    {
        m_hintModel.CloseHint();
    }

    private void ShowZoneHint()
    {
        // The zone hint needs exactly one career enemy in the profile and the CareerDialog hint
        // completed.
        if (ProfileController.Instance.CareerNumberOfEnemy == 1 && !m_hintModel.IsTypeExistInDictionary(HintType.CareerDialog))
        {
            ShowHint(HintType.MapZone);
        }
    }
    
    private void ShowSingleRaceMapHint(int numberOfZone, int numberOfNewLevel, int valueOfExperience)
    {
        StartCoroutine(ShowHintCoroutine(HintType.MapSingleRace));
    }

    private void ShowSingleRaceDialogHint(Reward reward, int numberOfStage, int currentRaceNumber, int maxRaceNumber, int numberOfZone)
    {
        StartCoroutine(ShowHintCoroutine(HintType.SingleRaceDialog));
    }

    private void ShowMenuUpgradeHint()
    {
        if (!m_hintModel.IsTypeExistInDictionary(HintType.CollectMoney))
        {
            StartCoroutine(ShowHintCoroutine(HintType.MenuUpgrade));
        }
    }

    private void FinishTutorial(int specNumber, int nextNumberOfUpgrade, int price)
    {
        // Any upgrade purchase ends the tutorial. Destroying the component runs OnDisable, which
        // unsubscribes every handler.
        ProfileController.Instance.TutorialCompleted = true;
        Destroy(this);
    }

}

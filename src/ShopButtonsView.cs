/*
 * Chooses which action panel the shop shows for a yacht. A yacht whose class is above the player's
 * career stage gets a disabled panel. An owned yacht gets a choose panel, and any other yacht gets
 * a purchase panel with soft and hard prices. Purchase and activation events switch straight to
 * the choose panel with the active title.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopButtonsView : MonoBehaviour
{
    #region Variables    
    [SerializeField] private GameObject m_purchasePanel;
    [SerializeField] private GameObject m_choosePanel;
    [SerializeField] private GameObject m_disabledPanel;
    [SerializeField] private Text m_chooseButtonText;
    [SerializeField] private Text m_softPriceButtonText;
    [SerializeField] private Text m_hardPriceButtonText;

    /// <summary>
    /// Used as localization keys; ACTIVE_BUTTON also locks the choose button.
    /// </summary>
    private const string ACTIVE_BUTTON = "active";
    private const string INACTIVE_BUTTON = "inactive";
    private const int NUMBER_OF_SOFT_BUTTON = 0;
    private const int NUMBER_OF_HARD_BUTTON = 1;
    #endregion

    #region UnityMethods
    private void OnEnable()
    {
        ShopModel.ShowYachtEvent += UpdateButtons;
        ProfileModel.YachtPurchaseEvent += ActiveButtonUpdate;
        ShopModel.YachtActiveEvent += ActiveButtonUpdate;
    }

    private void OnDisable()
    {        
        ShopModel.ShowYachtEvent -= UpdateButtons;
        ShopModel.YachtActiveEvent -= ActiveButtonUpdate;
        ProfileModel.YachtPurchaseEvent -= ActiveButtonUpdate;
    }
    #endregion

    #region PrivateMethods
    private void UpdateButtons(Yacht yacht, int currentYachtId, bool needChange)
    {
        // Locked yachts show only the disabled panel and skip the price setup.
        if ((int)yacht.YachtClass > ProfileController.Instance.CareerNumberOfStage)
        {
            m_choosePanel.gameObject.SetActive(false);
            m_purchasePanel.gameObject.SetActive(false);
            m_disabledPanel.gameObject.SetActive(true);
            return;
        }

        m_disabledPanel.gameObject.SetActive(false);

        // The yacht in use gets the "active" title with a non-clickable button. An owned but
        // unused yacht gets "inactive" with a clickable button.
        if (yacht.ID == currentYachtId)
        {
            SetActiveOfPanels(true, ACTIVE_BUTTON);                        
        }
        else
        {
            if (ProfileController.Instance.IsOpenedYachtById(yacht.ID))
            {
                SetActiveOfPanels(true, INACTIVE_BUTTON);
            }
            else
            {
                SetButtonStatus(yacht);
                m_softPriceButtonText.text = yacht.Price.GetCurrentValue(CurrencyType.Soft).ToString("N0");
                m_hardPriceButtonText.text = yacht.Price.GetCurrentValue(CurrencyType.Hard).ToString("N0");
                SetActiveOfPanels(false);
            }
        }
    }

    private void SetButtonStatus(Yacht yacht)
    {
        bool isActiveHardCoinBtn = true;
        bool isActiveSoftCoinBtn = true;
        // A price of zero in a currency hides that currency's buy button, so a yacht priced only
        // in hard currency shows only the hard button.
        if (yacht.Price.GetCurrentValue(CurrencyType.Soft) == 0)
        {
            isActiveSoftCoinBtn = false;
        }
        if (yacht.Price.GetCurrentValue(CurrencyType.Hard) == 0)
        {
            isActiveHardCoinBtn = false;
        }

        // Children 0 and 1 of the purchase panel must be the soft and hard buttons, in that order.
        m_purchasePanel.transform.GetChild(NUMBER_OF_SOFT_BUTTON).gameObject.SetActive(isActiveSoftCoinBtn);
        m_purchasePanel.transform.GetChild(NUMBER_OF_HARD_BUTTON).gameObject.SetActive(isActiveHardCoinBtn);
    }

    /// <summary>
    /// The yacht ID is not read, so any purchase or activation marks the shown yacht as active.
    /// </summary>
    private void ActiveButtonUpdate(int currentYachtId)
    {
        SetActiveOfPanels(true, ACTIVE_BUTTON);
    }

    private void SetActiveOfPanels(bool isChoosePanelActive, string activeButtonTitle = "")
    {
        m_choosePanel.SetActive(isChoosePanelActive);
        // The choose and purchase panels are always set opposite, so exactly one of them is
        // visible.
        m_purchasePanel.SetActive(!isChoosePanelActive);
        m_chooseButtonText.text = LocalizationManager.Instance.GetLocalizedValue(activeButtonTitle);
        if (activeButtonTitle == ACTIVE_BUTTON)
        {
            m_choosePanel.transform.GetChild(0).GetComponent<Button>().interactable = false;
        }
        else
        {
            m_choosePanel.transform.GetChild(0).GetComponent<Button>().interactable = true;
        }
    }

    private void ShowPurchasePanel()
    {
       
    }

    private void ShowChoosePanel()
    {
       
    }
    #endregion

}

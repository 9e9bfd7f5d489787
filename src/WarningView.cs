/*
 * Shows one warning dialog for several failure events raised by ProfileModel and LoadOfGame. Each
 * handler sets the title and description from localization keys, picks which child buttons of
 * m_buttons stay visible, and then activates the panel. The wrong-yacht warning adds the yacht
 * class name to its description. Close only hides the panel, so the text and buttons stay as they
 * were until the next event fills them again. Events are handled only while the component is
 * enabled.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Класс, который отображает окно с предупреждением при совершении не активируемых действий
/// </summary>
public class WarningView : MonoBehaviour
{
    [SerializeField]
    private GameObject m_warningDialogPanel;

    [SerializeField]
    private Text m_warningText;

    [SerializeField]
    private Text m_warningDescription;

    [SerializeField]
    private Transform m_buttons;

    // Номерация кнопок на панели.
    private const int NUMBER_BUTTON_OF_SHOP = 0;
    private const int NUMBER_BUTTON_OF_UPGRADE = 1;
    private const int NUMBER_BUTTON_OF_REFILL_ENERGY = 2;
    private const int NUMBER_BUTTON_OF_IN_APP = 3;
    /// <summary>
    /// These values are child indexes under m_buttons, so reordering the children changes which
    /// buttons each warning shows.
    /// </summary>
    private const int NUMBER_BUTTON_OF_RACE = 4;

    private void OnEnable()
    {
        // The events are reached through their type names, so they are static. Unsubscribing in
        // OnDisable stops them from calling this view after it is disabled or destroyed.
        ProfileModel.NotEnoughCurrencyEvent += NotEnoughCurrencyEvent;
        ProfileModel.NotEnoughCurrencyCareerEvent += NotEnoughCurrencyCareerEvent;
        ProfileModel.NotEnoughEnergyEvent += NotEnoughEnergyEvent;
        LoadOfGame.WrongYachtEvent += WrongYachtEvent;
        LoadOfGame.TooComplexRaceEvent += TooComplexRaceEvent;
    }

    private void OnDisable()
    {
        ProfileModel.NotEnoughCurrencyEvent -= NotEnoughCurrencyEvent;
        ProfileModel.NotEnoughEnergyEvent -= NotEnoughEnergyEvent;
        ProfileModel.NotEnoughCurrencyCareerEvent -= NotEnoughCurrencyCareerEvent;
        LoadOfGame.WrongYachtEvent -= WrongYachtEvent;
        LoadOfGame.TooComplexRaceEvent -= TooComplexRaceEvent;
    }

    private void Start()
    {

    }

    private void TooComplexRaceEvent()
    {
        m_warningText.text = LocalizationManager.Instance.GetLocalizedValue("warning_too_complex");
        m_warningDescription.text = LocalizationManager.Instance.GetLocalizedValue("warning_too_complex_description");
        // Shows two buttons, race and upgrade.
        UpdateButtons(new int[] { NUMBER_BUTTON_OF_RACE, NUMBER_BUTTON_OF_UPGRADE});
        Show();
    }

    private void NotEnoughEnergyEvent()
    {
        m_warningText.text = LocalizationManager.Instance.GetLocalizedValue("warning_fuel_refill");
        m_warningDescription.text = LocalizationManager.Instance.GetLocalizedValue("warning_fuel_refill_description");
        UpdateButtons(new int[] { NUMBER_BUTTON_OF_REFILL_ENERGY });
        Show();
    }

    private void NotEnoughCurrencyEvent()
    {
        m_warningText.text = LocalizationManager.Instance.GetLocalizedValue("warning_not_enough_money");
        m_warningDescription.text = LocalizationManager.Instance.GetLocalizedValue("warning_not_enough_money_description");
        UpdateButtons(new int[] { NUMBER_BUTTON_OF_IN_APP });
        Show();
    }

    private void NotEnoughCurrencyCareerEvent()
    {
        m_warningText.text = LocalizationManager.Instance.GetLocalizedValue("warning_not_enough_money");
        m_warningDescription.text = LocalizationManager.Instance.GetLocalizedValue("warning_not_enough_money_career_description");
        UpdateButtons(new int[] { NUMBER_BUTTON_OF_IN_APP });
        Show();
    }

    private void WrongYachtEvent(string className)
    {
        m_warningText.text = LocalizationManager.Instance.GetLocalizedValue("warning_wrong_yacht");
        // className is appended straight after the localized text. Any separator has to be part of
        // the localized string.
        m_warningDescription.text = LocalizationManager.Instance.GetLocalizedValue("warning_wrong_yacht_description") + className;
        UpdateButtons(new int[] { NUMBER_BUTTON_OF_SHOP });
        Show();
    }

    /// <summary>
    /// Each child is hidden and then reactivated if its index is in the list. Example with five
    /// children and {4, 1}: children 1 and 4 are shown, and 0, 2 and 3 are hidden. Indexes at or
    /// beyond childCount never match and are ignored. An empty array hides every button.
    /// </summary>
    private void UpdateButtons(int[] currentNumbersOfButton)
    {
        for (int i = 0; i < m_buttons.childCount; i++)
        {
            m_buttons.GetChild(i).gameObject.SetActive(false);

            for (int j = 0; j < currentNumbersOfButton.Length; j++)
            {
                if(i == currentNumbersOfButton[j])
                {
                    m_buttons.GetChild(currentNumbersOfButton[j]).gameObject.SetActive(true);
                }
            }
        }
    }

    private void Show()
    {
        // Called last, so the panel appears with its text and buttons already set.
        m_warningDialogPanel.SetActive(true);
    }

    public void Close()
    {
        // Public so a UI button can call it.
        m_warningDialogPanel.SetActive(false);
    }
}

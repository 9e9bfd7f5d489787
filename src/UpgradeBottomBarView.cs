/*
 * Colors the upgrade bottom bar. Each spec button is tinted as selected or default, and its row of
 * pips under child 1 shows completed upgrades as filled green pips and the next upgrade as a
 * marked pip. The style event repeats the last update with spec ID 4, so a spec event must come
 * first to set m_currentYacht.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UpgradeBottomBarView : MonoBehaviour
{
    #region Variables
    [SerializeField] private Transform m_bottomPanel;
    [SerializeField] private Color[] m_colors;
    [SerializeField] private Sprite[] m_buttonSprites;
    [SerializeField] private Color m_selectedButtonColor;
    [SerializeField] private Color m_defaultButtonColor;

    /// <summary>
    /// The last yacht received from a spec event, reused by ShowStyleUpgrade.
    /// </summary>
    private Yacht m_currentYacht;
    #endregion

    #region UnityMethods
    private void OnEnable()
    {
        UpgradeModel.ShowSpecEvent += UpdateButtons;
        UpgradeModel.ShowStyleEvent += ShowStyleUpgrade;
    }

    private void OnDisable()
    {
        UpgradeModel.ShowSpecEvent -= UpdateButtons;
        UpgradeModel.ShowStyleEvent -= ShowStyleUpgrade;
    }
    #endregion

    #region Methods
    void UpdateButtons(Yacht yacht, int currentSpecId)
    {
        m_currentYacht = yacht;

        foreach (KeyValuePair<int, Specification> item in yacht.Specification)
        {
            bool isActive = true;
            // Only the button whose key equals currentSpecId counts as selected.
            if (item.Key != currentSpecId)
            {
                isActive = false;
            }

            SetUpgradedColor(m_bottomPanel.GetChild(item.Key),
                item.Value.CurrentNumberOfUpgrade, isActive);
        }
    }

    private void SetUpgradedColor(Transform upgradeButton, int countOfUpgrades, bool isActive)
    {
        Color buttonColor = isActive ? m_selectedButtonColor : m_defaultButtonColor;
        upgradeButton.GetComponent<Image>().color = buttonColor;
        // Pip i is filled and green when i is below the upgrade count; otherwise it is empty and
        // white.
        for (int i = 0; i < StaticManager.LIMIT_OF_NUMBER_FOR_UPGRADE; i++)
        {
            Color currentButtonColor = m_colors[(int)CurrentColor.White];
            Sprite currentSprite = m_buttonSprites[(int)CurrentButton.Empty];
            if (i < countOfUpgrades)
            {
                currentButtonColor = m_colors[(int)CurrentColor.Green];
                currentSprite = m_buttonSprites[(int)CurrentButton.Filled];
            }
            upgradeButton.GetChild(1).GetChild(i).gameObject.GetComponent<Image>().sprite = currentSprite;
            upgradeButton.GetChild(1).GetChild(i).gameObject.GetComponent<Image>().color = currentButtonColor;
        }

        // Only while upgrades remain does pip countOfUpgrades mark the next upgrade: filled with
        // the WithoutColor color on the selected button, or empty and white otherwise. For
        // example, 2 upgrades on the selected button gives green pips 0 and 1, a marked pip 2 and
        // empty pips after it.
        if (countOfUpgrades <= StaticManager.LIMIT_OF_NUMBER_FOR_UPGRADE - 1)
        {
            Color nextUpgradeButtonColor = m_colors[(int)CurrentColor.White];
            Sprite nextUpgradeButtonSprite = m_buttonSprites[(int)CurrentButton.Empty];
            if (isActive)
            {
                nextUpgradeButtonColor = m_colors[(int)CurrentColor.WithoutColor];
                nextUpgradeButtonSprite = m_buttonSprites[(int)CurrentButton.Filled];
            }
            upgradeButton.GetChild(1).GetChild(countOfUpgrades).gameObject.GetComponent<Image>().sprite = nextUpgradeButtonSprite;
            upgradeButton.GetChild(1).GetChild(countOfUpgrades).gameObject
                .GetComponent<Image>().color = nextUpgradeButtonColor;
        }
    }

    private void ShowStyleUpgrade()
    {
        UpdateButtons(m_currentYacht, 4);
    }
    #endregion
}

/*
 * Shows yacht specifications as value texts and bar fills, both in the shop and during upgrades.
 * Each spec key selects a slot under m_specsPanel and its min and max limits. In upgrade mode the
 * selected spec also shows the gain from its next upgrade as text, a second bar and a green title.
 * ClearUpgradeSpecs runs on the style event and removes all upgrade marks. The children of every
 * slot must follow the index constants below.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SpecsView : MonoBehaviour
{
    #region Variables
    [SerializeField] private Color[] m_titleColors;

    [SerializeField] private Transform m_specsPanel;
    /// <summary>
    /// Indexed by spec key, so only keys 0 to 2 have limits.
    /// </summary>
    private static float[] MAX_LIMIT_OF_SPECIFICATIONS = { 160, 5, 3};
    private static float[] MIN_LIMIT_OF_SPECIFICATIONS = { 80, 2.5f, 0.8f};

    private const int NUMBER_OF_CURRENT_SPEC_VALUE = 0;
    private const int NUMBER_OF_UPGRADE_SPEC_VALUE = 1;
    private const int NUMBER_OF_PROGRESSBAR_PANEL = 2;
    private const int NUMBER_OF_SPEC_NAME = 3;

    private const int NUMBER_OF_UPGRADE_PROGRESSBAR = 0;
    private const int NUMBER_OF_CURRENT_PROGRESSBAR = 1;
    #endregion

    #region UnityMethods
    private void OnEnable()
    {
        ShopModel.ShowYachtEvent += ShowShopSpecification;
        UpgradeModel.ShowSpecEvent += ShowUpgradeSpecification;
        UpgradeModel.ShowStyleEvent += ClearUpgradeSpecs;
    }

    private void OnDisable()
    {
        ShopModel.ShowYachtEvent -= ShowShopSpecification;
        UpgradeModel.ShowSpecEvent -= ShowUpgradeSpecification;
        UpgradeModel.ShowStyleEvent -= ClearUpgradeSpecs;
    }
    #endregion

    #region Methods    
    private void ShowUpgradeSpecification(Yacht yacht, int specId)
    {
        SetYachtSpecifications(yacht, true, specId);
    }

    private void ShowShopSpecification(Yacht yacht, int currentYachtId, bool needChange)
    {
        SetYachtSpecifications(yacht);
    }       

    private void SetYachtSpecifications(Yacht yacht, bool isUpgrade = false,
        int currentSpecId = 0)
    {
        foreach (KeyValuePair<int, Specification> item in yacht.Specification)
        {
            // The key picks both the slot child and the limits, so slot order must match spec
            // keys.
            Transform specSlot = m_specsPanel.GetChild(item.Key);
            Transform currentValuePanel = specSlot.GetChild(NUMBER_OF_CURRENT_SPEC_VALUE);
            Transform upgradeValuePanel = specSlot.GetChild(NUMBER_OF_UPGRADE_SPEC_VALUE);


            currentValuePanel.GetChild(0).GetComponent<Text>().text =
                item.Value.GetCurrentValue().ToString();

            float maxLimitSpec = MAX_LIMIT_OF_SPECIFICATIONS[item.Key];
            float minLimitSpec = MIN_LIMIT_OF_SPECIFICATIONS[item.Key];

            Transform progressPanel = specSlot.GetChild(NUMBER_OF_PROGRESSBAR_PANEL);
            RectTransform upgradeProgressbar =
             progressPanel.GetChild(NUMBER_OF_UPGRADE_PROGRESSBAR).GetComponent<RectTransform>();
            RectTransform currentProgressbar =
             progressPanel.GetChild(NUMBER_OF_CURRENT_PROGRESSBAR).GetComponent<RectTransform>();

            // The fill is the value's position between the limits: for key 0 with value 120, (120
            // - 80) / (160 - 80) = 0.5. Values outside the limits give fills below 0 or above 1,
            // because nothing clamps them.
            float currentProgressbarWidth =
                (item.Value.GetCurrentValue() - minLimitSpec) / (maxLimitSpec - minLimitSpec);
            SetProgressBar(currentProgressbar, currentProgressbarWidth);

            if (isUpgrade && currentSpecId == item.Key)
            {
                // Below the upgrade limit the slot shows the increase with two decimals, so
                // current 2.5 and next 2.75 give "+0.25", and the upgrade bar fills to the next
                // value. At the limit the upgrade text is hidden instead.
                if (item.Value.CurrentNumberOfUpgrade < StaticManager.LIMIT_OF_NUMBER_FOR_UPGRADE)
                {                   

                    upgradeValuePanel.GetChild(0).GetComponent<Text>().text =
                        '+' + (item.Value.GetNextValue() -
                        item.Value.GetCurrentValue()).ToString("0.00");
                    upgradeValuePanel.gameObject.SetActive(true);

                    float upgradeProgressbarWidth =
                    (item.Value.GetNextValue() - minLimitSpec) / (maxLimitSpec - minLimitSpec);
                    SetProgressBar(upgradeProgressbar, upgradeProgressbarWidth);
                }
                else
                {
                    upgradeValuePanel.gameObject.SetActive(false);
                }
                specSlot.GetChild(NUMBER_OF_SPEC_NAME).GetComponent<Text>().color =
                     m_titleColors[(int)CurrentColor.Green];
            }
            else
            {                
                // Every unselected spec, and every spec in shop mode, loses its upgrade text and
                // bar and gets a white title, which clears marks left by an earlier selection.
                upgradeValuePanel.gameObject.SetActive(false);
                specSlot.GetChild(NUMBER_OF_SPEC_NAME).GetComponent<Text>().color =
                     m_titleColors[(int)CurrentColor.White];
                SetProgressBar(upgradeProgressbar, 0);
            }
        }
    }

    private void SetProgressBar(RectTransform rect, float width)
    {
         // Only the right anchor moves, and anchorMin is written back unchanged. The bar therefore
         // spans from its left anchor to the given fraction of its parent's width.
         rect.anchorMin = new Vector2(rect.anchorMin.x, rect.anchorMin.y);
        rect.anchorMax = new Vector2(width, rect.anchorMax.y);
    }

    private void ClearUpgradeSpecs()
    {
        // Loops over as many slots as SpecType has values rather than over a yacht's specs, so it
        // needs no yacht.
        for (int i = 0; i < Enum.GetValues(typeof(SpecType)).Length; i++)
        {
            Transform specSlot = m_specsPanel.GetChild(i);
            Transform progressPanel = specSlot.GetChild(NUMBER_OF_PROGRESSBAR_PANEL);
            RectTransform upgradeProgressbar =
             progressPanel.GetChild(NUMBER_OF_UPGRADE_PROGRESSBAR).GetComponent<RectTransform>();
            SetProgressBar(upgradeProgressbar, 0);

            Transform upgradeValuePanel = specSlot.GetChild(NUMBER_OF_UPGRADE_SPEC_VALUE);
            upgradeValuePanel.gameObject.SetActive(false);

            specSlot.GetChild(NUMBER_OF_SPEC_NAME).GetComponent<Text>().color =
                m_titleColors[(int)CurrentColor.White];
        }
    }
    #endregion
}

/*
 * Fills the in-app purchase shop. On Awake it writes pack amounts into text fields, and on price
 * updates it writes the store's localized prices. PurchaseManager events open, close and switch
 * tabs of the shop panel. Amounts, IDs and texts are paired by index, so each text array must be
 * at least as long as its matching amount or ID array.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;

public class PurchaseView : MonoBehaviour
{
    #region Variable
    [SerializeField] private GameObject m_parentPanel;
    [SerializeField] private GameObject m_shopStub;
    [SerializeField] private Transform m_panels;
    [SerializeField] private Transform m_panelOfTabs;
    [SerializeField] private Sprite[] m_tabsSprites;

    [Header("AmountTexts")]
    [SerializeField] private Text[] m_softCurrencyInAppTexts;
    [SerializeField] private Text[] m_hardCurrencyInAppTexts;
    [SerializeField] private Text[] m_bundleSoftCurrencyInAppTexts;
    [SerializeField] private Text[] m_bundleHardCurrencyInAppTexts;
    [Header("PriceTexts")]
    [SerializeField] private Text[] m_softCurrencyInAppPricesText;
    [SerializeField] private Text[] m_hardCurrencyInAppPricesText;
    [SerializeField] private Text[] m_bundleCurrencyInAppPricesText;

    [SerializeField] private GameObject m_backButton;

    private int m_currentNumberOfTab = 1;
    #endregion



    #region UnityMethods
    private void Awake()
    {
        SetAmountOfCurrencyToPurchase(m_softCurrencyInAppTexts, StaticPurchase.AMOUNT_SOFT_CURRENCY_PACK);
        SetAmountOfCurrencyToPurchase(m_hardCurrencyInAppTexts, StaticPurchase.AMOUNT_HARD_CURRENCY_PACK);
        SetAmountOfCurrencyToPurchase(m_bundleSoftCurrencyInAppTexts, StaticPurchase.AMOUNT_BUNDLE_SOFT_CURRENCY_PACK);
        SetAmountOfCurrencyToPurchase(m_bundleHardCurrencyInAppTexts, StaticPurchase.AMOUNT_BUNDLE_HARD_CURRENCY_PACK);
    }

    private void OnEnable()
    {
        PurchaseManager.OpenOfShopOfPurchasesEvent += OpenPanel;
        PurchaseManager.CloseOfShopOfPurchasesEvent += ClosePanel;
        PurchaseManager.UpdateOfShopOfPurchasesEvent += UpdateTabs;
        Purchaser.UpdatePrices += UpdatePricesTexts;
    }

    private void OnDisable()
    {
        PurchaseManager.OpenOfShopOfPurchasesEvent -= OpenPanel;
        PurchaseManager.CloseOfShopOfPurchasesEvent -= ClosePanel;
        PurchaseManager.UpdateOfShopOfPurchasesEvent -= UpdateTabs;
        Purchaser.UpdatePrices -= UpdatePricesTexts;
    }
    #endregion



    #region Methods
    private void SetAmountOfCurrencyToPurchase(Text[] texts, int[] amounts)
    {
        for (int i = 0; i < amounts.Length; i++)
        {
            // "N0" adds group separators and drops decimals, so 10000 becomes "10,000" under an
            // English culture.
            texts[i].text = amounts[i].ToString("N0");
        }
    }

    /// <summary>
    /// Each group's product IDs map in order onto its price texts, and both bundle packs share one
    /// price text array.
    /// </summary>
    private void UpdatePricesTexts(ProductCollection products)
    {
        SetPrices(StaticPurchase.ID_SOFT_CURRENCY_PACK, m_softCurrencyInAppPricesText, products);
        SetPrices(StaticPurchase.ID_HARD_CURRENCY_PACK, m_hardCurrencyInAppPricesText, products);
        SetPrices(StaticPurchase.ID_CURRENCY_BUNDLE_PACK, m_bundleCurrencyInAppPricesText, products);
    }

    private void SetPrices(string[] ids, Text[] texts, ProductCollection products)
    {
        for (int i = 0; i < ids.Length; i++)
        {
            // Shows the price string the store supplies for the product, already formatted in the
            // store's currency.
            texts[i].text = products.WithID(ids[i]).metadata.localizedPriceString;
        }
    }

    private void OpenPanel()
    {
        // Toggles instead of forcing on, so an open event while the shop is visible hides it. The
        // back button is shown either way.
        m_parentPanel.SetActive(!m_parentPanel.activeSelf);
        m_backButton.SetActive(true);
    }

    private void ClosePanel()
    {
        m_parentPanel.SetActive(false);
    }

    private void UpdateTabs(int numberOfActiveTab)
    {
        // Tab buttons and content panels are matched by child index. Tab i gets sprite 1 and shows
        // panel i, and every other tab gets sprite 0 and hides its panel. An index outside the
        // range leaves all panels hidden.
        for (int i = 0; i < m_panelOfTabs.childCount; i++)
        {
            if (i == numberOfActiveTab)
            {
                m_panelOfTabs.GetChild(i).GetComponent<Image>().sprite = m_tabsSprites[1];
                m_panels.GetChild(i).gameObject.SetActive(true);
            }
            else
            {
                m_panelOfTabs.GetChild(i).GetComponent<Image>().sprite = m_tabsSprites[0];
                m_panels.GetChild(i).gameObject.SetActive(false);
            }
        }
    }
    #endregion
}

/*
 * Raises static events that open, switch and close the purchase shop tabs. It also forwards
 * currency grants and currency clearing to the shared profile model.
 */
using UnityEngine;

public class PurchaseController : MonoBehaviour
{
    public static event PurchaseActive OpenOfShopOfPurchasesEvent;
    public static event PurchaseCloseActive CloseOfShopOfPurchasesEvent;
    public static event PurchaseActive SwitchShopOfPurchasesEvent;

    public delegate void PurchaseActive(int numberOfTab);
    public delegate void PurchaseCloseActive();

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OpenShopOfPurchases()
    {
        // Opening without a tab number selects tab 0; OpenTabByNumber passes its tab number
        // through unchanged.
        OpenOfShopOfPurchasesEvent(0);
    }
    public void OpenTabByNumber(int numberOfTab)
    {
        OpenOfShopOfPurchasesEvent(numberOfTab);
    }

    public void CloseShopOfPurchases()
    {
        CloseOfShopOfPurchasesEvent.Invoke();
    }

    public void SwitchShopOfPurchases()
    {
        SwitchShopOfPurchasesEvent.Invoke(0);
    }

    /// <summary>
    /// Passes count through unchanged; the soft and hard versions differ only in the currency type
    /// they pass.
    /// </summary>
    public void BuySoftCurrency(int count)
    {
        ProfileController.Instance.AddCurrency(count, CurrencyType.Soft, true);
    }

    public void BuyHardCurrency(int count)
    {
        ProfileController.Instance.AddCurrency(count, CurrencyType.Hard, true);
    }

    public void ClearAllCurrency()
    {
        ProfileController.Instance.ClearAllCurrency();
    }
}

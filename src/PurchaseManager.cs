/*
 * Connects shop UI calls to the game: opening, switching tabs and closing are rebroadcast as
 * static events, and buy calls are forwarded to a Purchaser. Before each buy, a static handler is
 * subscribed to the Purchaser's completion event. When the purchase completes, that handler
 * credits the amount to ProfileController.Instance and then unsubscribes itself, so a single
 * subscription credits only one completion.
 */
using UnityEngine;

public class PurchaseManager : MonoBehaviour
{
    public delegate void PurchaseActive(int numberOfTab);
    public delegate void PurchasePanelActive();
    public static event PurchaseActive UpdateOfShopOfPurchasesEvent;
    public static event PurchasePanelActive CloseOfShopOfPurchasesEvent;
    public static event PurchasePanelActive OpenOfShopOfPurchasesEvent;

    [SerializeField] Purchaser m_purchaser;

    static void AddCurrency(CurrencyType type, int amount, string purchaseId)
    {
        ProfileController.Instance.AddCurrency(amount, type, true);
        Purchaser.InAppPurchaseCurrencyCompleteEvent -= AddCurrency;
    }
    static void AddCurrencyBundle(int amountSoftCurrency, int amounthardCurrency, string purchaseId)
    {
        ProfileController.Instance.AddCurrency(amountSoftCurrency, CurrencyType.Soft, true);
        ProfileController.Instance.AddCurrency(amounthardCurrency, CurrencyType.Hard, true);
        Purchaser.InAppPurchaseBundleCompleteEvent -= AddCurrencyBundle;
    }

    public void OpenShopOfPurchases()
    {

        // At least one listener must be subscribed before this runs, because Invoke on an event
        // with no subscribers throws NullReferenceException; the same applies to the tab and close
        // events.
        OpenOfShopOfPurchasesEvent.Invoke();

        if (m_purchaser.IsInitialized() == false)
        {
            m_purchaser.InitializePurchasing();
            // Until the purchaser is initialized, this method subscribes itself to run again after
            // initialization. That second run raises the open event again and then skips this
            // branch.
            Purchaser.InitializedEvent += OpenShopOfPurchases;
        }
    }

    public void OpenTabByNumber(int numberOfTab)
    {
        UpdateOfShopOfPurchasesEvent.Invoke(numberOfTab);
    }
    public void CloseShopOfPurchases()
    {
        CloseOfShopOfPurchasesEvent.Invoke();
    }

    public void TryBuySoftCurrency(int softCurrencyPackID)
    {
        // Removing the handler before adding it keeps at most one subscription, so pressing buy
        // several times before completion still credits only once.
        Purchaser.InAppPurchaseCurrencyCompleteEvent -= AddCurrency;
        Purchaser.InAppPurchaseCurrencyCompleteEvent += AddCurrency;
        m_purchaser.BuyCurrency(softCurrencyPackID, CurrencyType.Soft);
    }

    public void TryBuyHardCurrency(int hardCurrencyPackID)
    {
        Purchaser.InAppPurchaseCurrencyCompleteEvent -= AddCurrency;
        Purchaser.InAppPurchaseCurrencyCompleteEvent += AddCurrency;
        m_purchaser.BuyCurrency(hardCurrencyPackID, CurrencyType.Hard);
    }

    public void TryBuyCurrencyBundle(int bundleCurrencyPackID)
    {
        Purchaser.InAppPurchaseBundleCompleteEvent -= AddCurrencyBundle;
        Purchaser.InAppPurchaseBundleCompleteEvent += AddCurrencyBundle;
        m_purchaser.BuyCurrencyBundle(bundleCurrencyPackID);
    }

    public void ClearAllCurrency()
    {
        ProfileController.Instance.ClearAllCurrency();
    }
}

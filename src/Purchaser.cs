using System;
using Syverix;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Extension;

/// <summary>
/// Unity IAP listener. It registers the currency packs from StaticPurchase and turns delivered
/// purchases into currency events.
/// </summary>
public class Purchaser : MonoBehaviour, IStoreListener
{
    public delegate void PurchaserCurrencyDelegate(CurrencyType type, int amount, string purchaseId);

    public delegate void PurchaserBundleDelegate(int softCurrencyAmount, int hardCurrencyAmount, string purchaseId);

    public delegate void PurchaserPricesDelegate(ProductCollection product);

    public delegate void PurchaserDelegate();

    /// <summary>
    /// Static, so the store outlives this component. A later Purchaser reuses it instead of
    /// initializing again.
    /// </summary>
    private static IStoreController m_StoreController;

    private static IExtensionProvider m_StoreExtensionProvider;
    public static String kProductIDConsumable = "consumable";
    public static String kProductIDNonConsumable = "nonconsumable";
    private static string kProductNameAppleSubscription = "com.unity3d.subscription.new";
    private static string kProductNameGooglePlaySubscription = "com.unity3d.subscription.original";
    
    public static event PurchaserCurrencyDelegate InAppPurchaseCurrencyCompleteEvent;
    
    public static event PurchaserBundleDelegate InAppPurchaseBundleCompleteEvent;

    public static event PurchaserDelegate InitializedEvent;

    public static event PurchaserPricesDelegate UpdatePrices;

    /// <summary>
    /// A store that is already initialized only republishes its prices.
    /// </summary>
    private void Start()
    {
        if (m_StoreController == null)
        {
            InitializePurchasing();
        }
        else
        {
            UpdatePrices(m_StoreController.products);
        }
    }

    /// <summary>
    /// Compares ids ordinally, so the match is case-sensitive. The returned index is also the index
    /// into the matching amount arrays, and -1 means no match.
    /// </summary>
    private int CheckPurchaseIdArray(PurchaseEventArgs args, string[] ids)
    {
        for (var i = 0; i < ids.Length; i++)
        {
            if (string.Equals(args.purchasedProduct.definition.id, ids[i], StringComparison.Ordinal))
            {
                Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
                return i;
            }
        }

        return -1;
    }

    public void InitializePurchasing()
    {
        if (IsInitialized())
        {
            return;
        }

        // All three pack lists are registered as consumables, so each pack can be bought
        // repeatedly. Only ids added here can be found by products.WithID.
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        for (var i = 0; i < StaticPurchase.ID_SOFT_CURRENCY_PACK.Length; i++)
        {
            builder.AddProduct(StaticPurchase.ID_SOFT_CURRENCY_PACK[i], ProductType.Consumable);
        }

        for (var i = 0; i < StaticPurchase.ID_HARD_CURRENCY_PACK.Length; i++)
        {
            builder.AddProduct(StaticPurchase.ID_HARD_CURRENCY_PACK[i], ProductType.Consumable);
        }

        for (var i = 0; i < StaticPurchase.ID_CURRENCY_BUNDLE_PACK.Length; i++)
        {
            builder.AddProduct(StaticPurchase.ID_CURRENCY_BUNDLE_PACK[i], ProductType.Consumable);
        }
        
        // Completes asynchronously in OnInitialized or OnInitializeFailed. Until then
        // IsInitialized is false and buy and restore calls only log.
        UnityPurchasing.Initialize(this, builder);
    }
    

    /// <summary>
    /// Both references are set together in OnInitialized.
    /// </summary>
    public bool IsInitialized()
    {
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }
    
    public void BuyConsumable()
    {
        // Buy the consumable product using its general identifier. Expect a response either 
        // through ProcessPurchase or OnPurchaseFailed asynchronously.
        BuyProductID(kProductIDConsumable);
    }

    /// <summary>
    /// packId must be a valid index into the chosen id array, 0 to 2 as defined. Currency types
    /// other than Soft and Hard are ignored.
    /// </summary>
    public void BuyCurrency(int packId, CurrencyType type)
    {
        switch (type)
        {
            case CurrencyType.Soft:
                BuyProductID(StaticPurchase.ID_SOFT_CURRENCY_PACK[packId]);
                break;
            case CurrencyType.Hard:
                BuyProductID(StaticPurchase.ID_HARD_CURRENCY_PACK[packId]);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// packId indexes ID_CURRENCY_BUNDLE_PACK, 0 to 2 as defined.
    /// </summary>
    public void BuyCurrencyBundle(int packId)
    {
        BuyProductID(StaticPurchase.ID_CURRENCY_BUNDLE_PACK[packId]);
    }

    public void BuyNonConsumable()
    {
        // Buy the non-consumable product using its general identifier. Expect a response either 
        // through ProcessPurchase or OnPurchaseFailed asynchronously.
        BuyProductID(kProductIDNonConsumable);
    }
    
    //Click to buy
    private void BuyProductID(string productId)
    {
        // If Purchasing has been initialized ...
        if (IsInitialized())
        {
            // ... look up the Product reference with the general product identifier and the Purchasing 
            // system's products collection.
            var product = m_StoreController.products.WithID(productId);

            // If the look up found a product for this device's store and that product is ready to be sold ... 
            if (product != null && product.availableToPurchase)
            {
                Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                // ... buy the product. Expect a response either through ProcessPurchase or OnPurchaseFailed 
                // asynchronously.
                m_StoreController.InitiatePurchase(product);
            }
            // Otherwise ...
            else
            {
                // ... report the product look-up failure situation  
                Debug.Log(
                    "BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
            }
        }
        // Otherwise ...
        else
        {
            // ... report the fact Purchasing has not succeeded initializing yet. Consider waiting longer or 
            // retrying initialization.
            Debug.Log("BuyProductID FAIL. Not initialized.");
        }
    }

    public void RestorePurchases()
    {
        // If Purchasing has not yet been set up ...
        if (!IsInitialized())
        {
            // ... report the situation and stop restoring. Consider either waiting longer, or retrying initialization.
            Debug.Log("RestorePurchases FAIL. Not initialized.");
            return;
        }

        // If we are running on an Apple device ... 
        if (Application.platform == RuntimePlatform.IPhonePlayer ||
            Application.platform == RuntimePlatform.OSXPlayer)
        {
            // ... begin restoring purchases
            Debug.Log("RestorePurchases started ...");

            // Fetch the Apple store-specific subsystem.
            var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
            // Begin the asynchronous process of restoring purchases. Expect a confirmation response in 
            // the Action<bool> below, and ProcessPurchase if there are previously purchased products to restore.
            apple.RestoreTransactions((result) =>
            {
                // The first phase of restoration. If no more responses are received on ProcessPurchase then 
                // no purchases are available to be restored.
                Debug.Log("RestorePurchases continuing: " + result +
                          ". If no further messages, no purchases available to restore.");
            });
        }
        // Otherwise ...
        else
        {
            // We are not running on an Apple device. No work is necessary to restore purchases.
            Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
        }
    }
    
    /// <summary>
    /// Both references are stored before prices are published and InitializedEvent fires, so
    /// listeners can already buy.
    /// </summary>
    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        Debug.Log("OnInitialized: PASS");

        // Overall Purchasing system, configured with products for this application.
        m_StoreController = controller;

        // Store specific subsystem, for accessing device-specific store features.
        m_StoreExtensionProvider = extensions;
        
        UpdatePrices(m_StoreController.products);
        
        if (InitializedEvent != null)
        {
            InitializedEvent();
        }
        
    }

    /// <summary>
    /// Nothing is retried here. The store stays uninitialized, and later buy or restore calls only
    /// log.
    /// </summary>
    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }

    // Called when a purchase successfully completes; rewards the product purchase
    
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        // The lists are checked soft, then hard, then bundle, and the first match wins. For
        // example, the second bundle id gives index 1, which grants 240000 soft and 220 hard.
        int packIdIndex = -1;
        

        packIdIndex = this.CheckPurchaseIdArray(args, StaticPurchase.ID_SOFT_CURRENCY_PACK);
        if (packIdIndex >= 0)
        {
            InAppPurchaseCurrencyCompleteEvent.Invoke(CurrencyType.Soft, StaticPurchase.AMOUNT_SOFT_CURRENCY_PACK[packIdIndex], StaticPurchase.ID_SOFT_CURRENCY_PACK[packIdIndex]);
            // Complete tells the store the purchase is delivered, so it is not handed to
            // ProcessPurchase again. The currency has to be granted by the listeners inside this
            // call.
            return PurchaseProcessingResult.Complete;
        }

        packIdIndex = this.CheckPurchaseIdArray(args, StaticPurchase.ID_HARD_CURRENCY_PACK);
        if (packIdIndex >= 0)
        {
            InAppPurchaseCurrencyCompleteEvent.Invoke(CurrencyType.Hard, StaticPurchase.AMOUNT_HARD_CURRENCY_PACK[packIdIndex], StaticPurchase.ID_HARD_CURRENCY_PACK[packIdIndex]);
            return PurchaseProcessingResult.Complete;
        }
        
        packIdIndex = this.CheckPurchaseIdArray(args, StaticPurchase.ID_CURRENCY_BUNDLE_PACK);
        if (packIdIndex >= 0)
        {
            InAppPurchaseBundleCompleteEvent.Invoke(StaticPurchase.AMOUNT_BUNDLE_SOFT_CURRENCY_PACK[packIdIndex], StaticPurchase.AMOUNT_BUNDLE_HARD_CURRENCY_PACK[packIdIndex], StaticPurchase.ID_CURRENCY_BUNDLE_PACK[packIdIndex]);
            return PurchaseProcessingResult.Complete;
        }
        

        // The generic ids are only logged, and nothing is granted for them.
        if (String.Equals(args.purchasedProduct.definition.id, kProductIDConsumable, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
        }
        // Or ... a non-consumable product has been purchased by this user.
        else if (String.Equals(args.purchasedProduct.definition.id, kProductIDNonConsumable, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
        }
        // Or ... an unknown product has been purchased by this user.
        else
        {
            Debug.Log(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'",
                args.purchasedProduct.definition.id));
        }

        // Return a flag indicating whether this product has completely been received, or if the application needs 
        // to be reminded of this purchase at next app launch. Use PurchaseProcessingResult.Pending when still 
        // saving purchased products to the cloud, and when that save is delayed. 
        return PurchaseProcessingResult.Complete;
    }

    //Executed when the purchase fails
    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        // A product purchase attempt did not succeed. Check failureReason for more detail. Consider sharing 
        // this reason with the user to guide their troubleshooting actions.
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}",
            product.definition.storeSpecificId, failureReason));
    }
}

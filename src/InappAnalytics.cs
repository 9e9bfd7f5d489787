/*
 * Logs completed in-app purchases to Firebase Analytics for both the currency and the bundle
 * purchases raised by Purchaser. Each purchase sends two events: one whose name embeds the
 * purchase id, and a shared IN-APPS event that counts all purchases. Amounts and currency type are
 * not sent.
 */
using UnityEngine;
using UnityEngine.Events;
using Firebase.Analytics;

public class InappAnalytics : MonoBehaviour
{
    private void OnEnable()
    {
        Purchaser.InAppPurchaseCurrencyCompleteEvent += SendDataOfCurrencyPurchase;
        Purchaser.InAppPurchaseBundleCompleteEvent += SendDataOfBundlePurchase;
    }
    private void OnDisable()
    {
        Purchaser.InAppPurchaseCurrencyCompleteEvent -= SendDataOfCurrencyPurchase;
        Purchaser.InAppPurchaseBundleCompleteEvent -= SendDataOfBundlePurchase;
    }


    private void SendDataOfCurrencyPurchase(CurrencyType type, int amount, string purchaseId)
    {
        FirebaseAnalytics.LogEvent("IN-APP ID: " + purchaseId);
        FirebaseAnalytics.LogEvent("IN-APPS");
    }

    private void SendDataOfBundlePurchase(int amountSoftCurrency, int amounthardCurrency, string purchaseId)
    {
        FirebaseAnalytics.LogEvent("IN-APP ID: " + purchaseId);
        FirebaseAnalytics.LogEvent("IN-APPS");
    }
}

// Stand-in for the native iOS store plugin (StoreKit, with the analytics and device facts it also
// answers), which can't be had here. Nothing is ever paid: a purchase answers cancelled, unless a
// test's own call has set the stand-in to pay. Settings: BUNDLE_ID (the bundle identifier),
// FREE_MEMORY (megabytes, default 512), JAILBROKEN (1 for a jailbroken device; default 0).
// On Android the store answers through IABAndroidManager's events, as the billing plugin does there.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class StoreKitBinding
{
    /// <summary>Prices of the store's tiers, the n-th product of a list taking the n-th.</summary>
    private static readonly float[] PriceTiers = { 0.99f, 1.99f, 4.99f, 9.99f, 19.99f, 49.99f, 99.99f };

    /// <summary>Set by a test's own call: the next purchases are paid.</summary>
    internal static bool PaysPurchases;

    private static bool IsAndroid
    {
        get { return Application.platform == RuntimePlatform.Android; }
    }

    public static void LogEvent(string eventName)
    {
        Debug.Log("StoreKitBinding.LogEvent: " + eventName);
    }

    public static void StartFlurryAnalytics(string key)
    {
        Debug.Log("StoreKitBinding.StartFlurryAnalytics");
    }

    public static void StartSysMes(string key)
    {
        Debug.Log("StoreKitBinding.StartSysMes");
    }

    public static string GetBundleVersion()
    {
        return Environment.GetEnvironmentVariable("BUNDLE_ID") ?? string.Empty;
    }

    public static int GetFreeMemory()
    {
        int megabytes;
        return int.TryParse(Environment.GetEnvironmentVariable("FREE_MEMORY"), out megabytes) ? megabytes : 512;
    }

    public static bool IsDeviceJailbroken()
    {
        return Environment.GetEnvironmentVariable("JAILBROKEN") == "1";
    }

    /// <summary>Payments are allowed; on Android the billing plugin says so through its event.</summary>
    public static bool? CanMakePayments()
    {
        if (IsAndroid && IABAndroidManager.billingSupportedEvent != null)
        {
            IABAndroidManager.billingSupportedEvent(true);
        }
        return true;
    }

    /// <summary>
    /// Answers, as the plugin does through the StoreKitManager object, one product for each asked
    /// id: "id|||title|||amount|||price|||currency", the products joined by "||||". The n-th id of
    /// the list takes the n-th price tier, and its amount is 100 for each whole unit of the price.
    /// </summary>
    public static void RequestProductData(string productIdentifiers)
    {
        var ids = productIdentifiers.Split(new[] {','}, StringSplitOptions.RemoveEmptyEntries);
        var products = ids.Select(delegate(string id)
            {
                int tier = Tier(id);
                float price = PriceTiers[Math.Min(tier, PriceTiers.Length - 1)];
                int amount = (int) Math.Round(price) * 100;
                return string.Join("|||", new[] {id, amount + " pack", amount.ToString(CultureInfo.InvariantCulture), price.ToString(CultureInfo.InvariantCulture), "USD"});
            });
        Answer("productsReceived", string.Join("||||", products.ToArray()));
    }

    /// <summary>Unpaid: the purchase is cancelled, unless a test has set the stand-in to pay.</summary>
    public static void PurchaseProduct(string productIdentifier, int quantity)
    {
        Debug.Log("StoreKitBinding.PurchaseProduct: " + productIdentifier);
        if (IsAndroid)
        {
            var handler = PaysPurchases ? IABAndroidManager.purchaseSucceededEvent : IABAndroidManager.purchaseCancelledEvent;
            if (handler != null)
            {
                handler(productIdentifier);
            }
            return;
        }
        if (PaysPurchases)
        {
            Answer("productPurchased", productIdentifier + "|||receipt-" + productIdentifier + "|||" + quantity);
        }
        else
        {
            Answer("productPurchaseCancelled", "Purchase cancelled: " + productIdentifier);
        }
    }

    /// <summary>The number the id ends with, counted from 1, less one; 0 without one.</summary>
    private static int Tier(string id)
    {
        var digits = new string(id.Reverse().SkipWhile(c => !char.IsDigit(c)).TakeWhile(char.IsDigit).Reverse().ToArray());
        int number;
        return int.TryParse(digits, out number) && number > 0 ? number - 1 : 0;
    }

    private static void Answer(string message, string value)
    {
        var manager = GameObject.Find("StoreKitManager");
        if (manager != null)
        {
            manager.SendMessage(message, value, SendMessageOptions.DontRequireReceiver);
        }
    }
}

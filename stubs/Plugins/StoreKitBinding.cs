// Stand-in for the native iOS store plugin (StoreKit, with the analytics and device facts it also
// answers), which can't be had here. Nothing is ever paid: a purchase answers cancelled, unless a
// test's own call has set the stand-in to pay. Settings: BUNDLE_ID (the bundle identifier),
// FREE_MEMORY (megabytes, default 512), JAILBROKEN (1 for a jailbroken device; default 0).
// On Android the store answers through IABAndroidManager's events, as the billing plugin does there.
// As the native store does, a purchase is answered later (a second of game time), not in the call.
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class StoreKitBinding
{
    /// <summary>Prices of the store's tiers: an id whose last number is n takes the n-th.</summary>
    private static readonly float[] PriceTiers = { 0.99f, 1.99f, 4.99f, 9.99f, 19.99f, 49.99f, 99.99f };

    /// <summary>Seconds of game time before the store answers a purchase, as its own dialog would.</summary>
    private const float PurchaseAnswerSeconds = 1f;

    /// <summary>Set by a test's own call: the next purchase is paid (one only; the flag is then cleared).</summary>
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
    /// id: "id|||title|||amount|||price|||currency", the products joined by "||||". The last number
    /// in an id, n, picks the n-th price tier; the amount is 100 for each whole unit of the price,
    /// and 10000 times that for a silver id (the ratio of the game's own list off the stores).
    /// </summary>
    public static void RequestProductData(string productIdentifiers)
    {
        var ids = productIdentifiers.Split(new[] {','}, StringSplitOptions.RemoveEmptyEntries);
        var products = ids.Select(delegate(string id)
            {
                int tier = Tier(id);
                float price = PriceTiers[Math.Min(tier, PriceTiers.Length - 1)];
                int amount = (int) Math.Round(price) * (id.Contains("silver") ? 1000000 : 100);
                return string.Join("|||", new[] {id, amount + " pack", amount.ToString(CultureInfo.InvariantCulture), price.ToString(CultureInfo.InvariantCulture), "USD"});
            });
        Answer("productsReceived", string.Join("||||", products.ToArray()));
    }

    /// <summary>Unpaid: the purchase is cancelled, unless a test has set the stand-in to pay for it.</summary>
    public static void PurchaseProduct(string productIdentifier, int quantity)
    {
        Debug.Log("StoreKitBinding.PurchaseProduct: " + productIdentifier);
        bool pays = PaysPurchases;
        PaysPurchases = false;
        if (IsAndroid)
        {
            Later(delegate
                {
                    var handler = pays ? IABAndroidManager.purchaseSucceededEvent : IABAndroidManager.purchaseCancelledEvent;
                    if (handler != null)
                    {
                        handler(productIdentifier);
                    }
                });
        }
        else if (pays)
        {
            Later(delegate { Answer("productPurchased", productIdentifier + "|||receipt-" + productIdentifier + "|||" + quantity); });
        }
        else
        {
            Later(delegate { Answer("productPurchaseCancelled", "Purchase cancelled: " + productIdentifier); });
        }
    }

    /// <summary>The number the id ends with, counted from 1, less one; 0 without one.</summary>
    private static int Tier(string id)
    {
        var digits = new string(id.Reverse().SkipWhile(c => !char.IsDigit(c)).TakeWhile(char.IsDigit).Reverse().ToArray());
        int number;
        return int.TryParse(digits, out number) && number > 0 ? number - 1 : 0;
    }

    /// <summary>Runs the answer a while later, on the StoreKitManager object's frames.</summary>
    private static void Later(Action answer)
    {
        var manager = GameObject.Find("StoreKitManager");
        if (manager != null)
        {
            manager.GetComponent<MonoBehaviour>().StartCoroutine(AfterDelay(answer));
        }
    }

    private static IEnumerator AfterDelay(Action answer)
    {
        yield return new WaitForSeconds(PurchaseAnswerSeconds);
        answer();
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

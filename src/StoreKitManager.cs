/*
 * Connects the native store plugins to the game. The IStoreKitCallbacks methods receive string
 * messages, parse them and re-raise them as static events, and Android billing events are
 * forwarded onto the same events. Start builds comma-joined gold and silver identifier strings and
 * subscribes this class's own handlers. Update then loads the catalog into the shared
 * StoreKitProducts list, either by requesting it from the iOS plugin or by filling it from
 * hard-coded or generated entries. When PurchaseSuccessful fires, purchaseSuccessful matches the
 * identifier against those strings, looks up MoneyToBuy in the catalog and adds it to the pilot's
 * gold or silver.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Assets.Scripts.Utils.Network.Web;
using Assets.Scripts.Utils.StoreKit;
using Irrelevant.Assets.Scripts.Utils;
using UnityEngine;

/// <summary>
/// Its callback methods keep the lower-case names and single string parameters of the messages the
/// native side sends.
/// </summary>
public class StoreKitManager : UnityBehaviour, IStoreKitCallbacks
{
    #region StoreKit event handlers

    public delegate void StoreKitErrorEventHandler(string error);

    public delegate void ValidateReceiptSuccessfulEventHandler();

    public delegate void StoreKitEmptyEventHandler();

    public delegate void StoreKitStringEventHandler(string response);

    /// <summary>
    /// Raised with the product identifier, the receipt text and the quantity; the Android and
    /// server-confirmed order paths pass an empty receipt and a quantity of 1.
    /// </summary>
    public delegate void ProductPurchasedEventHandler(string productIdentifier, string receipt, int quantity);

    public delegate void ProductListReceivedEventHandler(List<StoreKitProduct> productList);

    #endregion

    /// <summary>
    /// Shared catalog, read by GetPurchasedProductMoney and handed to ProductListReceived listeners
    /// as this same list instance. productsReceived clears and refills it, the Load methods only
    /// append to it, and Update reloads only while it is empty.
    /// </summary>
    public static List<StoreKitProduct> StoreKitProducts = new List<StoreKitProduct>();

    #region StoreKit events

    public static event ProductListReceivedEventHandler ProductListReceived;
    public static event StoreKitErrorEventHandler ProductListRequestFailed;
    public static event StoreKitErrorEventHandler PurchaseCancelled;
    public static event StoreKitErrorEventHandler PurchaseFailed;
    /// <summary>
    /// ListenToEvents subscribes purchaseSuccessful here, so every success path ends up crediting
    /// the pilot.
    /// </summary>
    public static event ProductPurchasedEventHandler PurchaseSuccessful;
    public static event StoreKitErrorEventHandler ReceiptValidationFailed;
    public static event StoreKitStringEventHandler ReceiptValidationRawResponseReceived;
    public static event ValidateReceiptSuccessfulEventHandler ReceiptValidationSuccessful;
    public static event StoreKitErrorEventHandler RestoreTransactionsFailed;
    public static event StoreKitEmptyEventHandler RestoreTransactionsFinished;

    #endregion

    #region IStoreKitCallbacks

    // Callbacks invoked by the native store plugin during purchasing.

    public void OrderCallback(string result)
    {
        // errorCode stays 0 when result is not a number, which takes the error branch and ends
        // with the generic "Purchase failed." message.
        long errorCode = 0;
        long.TryParse(result, out errorCode);

        // Values below 100000000 are treated as error codes and anything at or above it as an
        // order id. E.g. 1383010 becomes the user-cancelled message, while a nine-digit value is
        // sent on to the server.
        if (errorCode < 100000000)
        {
            this.ProcessFacebookError(errorCode);
        }
        else
        {
            // Send request to server to get info about this order id back; result contains the order id.
            string url = "http://server.chaos-game.com/FacebookCreditsCallback.aspx";
            string request = errorCode.ToString();
            // The server's reply is handled in OnEndRequestOrderDataHandler; the request body is
            // the order id as decimal text.
            WebRequestManager.AddWebRequest(url, request, 5, OnEndRequestOrderDataHandler);
        }
    }

    public void productPurchaseCancelled(string error)
    {
        // Each forwarding callback checks for null first, because raising an event that has no
        // subscribers would throw a NullReferenceException.
        if (PurchaseCancelled != null)
        {
            PurchaseCancelled(error);
        }
    }

    public void productPurchaseFailed(string error)
    {
        if (PurchaseFailed != null)
        {
            PurchaseFailed(error);
        }
    }

    public void productPurchased(string returnValue)
    {
        var stringSeparators = new[] { "|||" };

        // RemoveEmptyEntries drops empty pieces, so an empty receipt field leaves two parts and
        // the message is reported as unparseable.
        string[] productDetails = returnValue.Split(stringSeparators,
                                                    StringSplitOptions.RemoveEmptyEntries);

        // The expected layout is identifier, receipt, quantity; e.g. "idA|||RCPT|||1" splits into
        // three parts.
        if (productDetails.Length != 3)
        {
            if (PurchaseFailed != null)
            {
                PurchaseFailed("Could not parse receipt information: " + returnValue);
            }
        }
        else
        {
            string productIdentifier = productDetails[0];
            string receipt = productDetails[1];
            // int.Parse throws on a non-numeric quantity instead of defaulting to 0.
            int quantity = int.Parse(productDetails[2]);

            // On a jailbroken device, the purchase counts only if OnApplicationPause has run since
            // StoreKitProduct.Purchase cleared the flag. Otherwise it is reported as a failure and
            // no currency is granted.
            if (StoreKitBinding.IsDeviceJailbroken() && !StoreKitProduct.IsApplicationPausedAfterProductPurchasing)
            {
                if (PurchaseFailed != null)
                    PurchaseFailed("IAP Cracker detected!");
            }
            else
            {
                if (PurchaseSuccessful != null)
                {
                    PurchaseSuccessful(productIdentifier, receipt, quantity);
                }
            }
        }
    }

    public void productsReceived(string productString)
    {
        // Products are separated by four pipes and their fields by three, so the longer separator
        // is split first; ProductFromString then splits each piece again.
        var stringSeparators = new[] { "||||" };
        string[] products = productString.Split(stringSeparators, StringSplitOptions.RemoveEmptyEntries);

        // Clearing before refilling means each response replaces the catalog rather than merging
        // into it.
        lock (StoreKitProducts)
        {
            StoreKitProducts.Clear();

            foreach (string str in products)
            {
                StoreKitProduct product = StoreKitProduct.ProductFromString(str);
                // Type comes from a substring search in the comma-joined identifier strings built
                // in Start. Gold is checked first, and an identifier found in neither list keeps
                // its default Type.
                if (buyGoldIdentifiers.Contains(product.ProductIdentifier))
                {
                    product.Type = PurchaseType.Gold;
                }
                else if (buySilverIdentifiers.Contains(product.ProductIdentifier))
                {
                    product.Type = PurchaseType.Silver;
                }

                StoreKitProducts.Add(product);
            }
        }

        // Raised after the lock is released, with the shared list itself rather than a copy.
        if (ProductListReceived != null)
        {
            ProductListReceived(StoreKitProducts);
        }
    }

    public void productsRequestDidFail(string error)
    {
        if (ProductListRequestFailed != null)
        {
            ProductListRequestFailed(error);
        }
    }

    public void restoreCompletedTransactionsFailed(string error)
    {
        if (RestoreTransactionsFailed != null)
        {
            RestoreTransactionsFailed(error);
        }
    }

    public void restoreCompletedTransactionsFinished(string empty)
    {
        if (RestoreTransactionsFinished != null)
        {
            RestoreTransactionsFinished();
        }
    }

    public void validateReceiptFailed(string error)
    {
        if (ReceiptValidationFailed != null)
        {
            ReceiptValidationFailed(error);
        }
    }

    public void validateReceiptFinished(string statusCode)
    {
        // Only the exact string "0" counts as success. Any other status, including an empty one,
        // is passed to ReceiptValidationFailed as its error text.
        if (statusCode == "0")
        {
            if (ReceiptValidationSuccessful != null)
            {
                ReceiptValidationSuccessful();
            }
        }
        else if (ReceiptValidationFailed != null)
        {
            ReceiptValidationFailed(statusCode);
        }
    }

    public void validateReceiptRawResponse(string response)
    {
        if (ReceiptValidationRawResponseReceived != null)
        {
            ReceiptValidationRawResponseReceived(response);
        }
    }

    #endregion

    /// <summary>
    /// How many identifiers GetIdentifiers builds for each of gold and silver.
    /// </summary>
    private const int PurchasesCount = 7;

    /// <summary>
    /// Comma-joined identifier lists searched with string.Contains. Start builds them, and
    /// LoadAndroidProducts replaces them on Android. getMoneyProductIdentifiers holds the gold list
    /// followed by the silver list.
    /// </summary>
    private static string buyGoldIdentifiers;
    private static string buySilverIdentifiers;
    /// <summary>
    /// Null until the answer is known; on Android only AndroidBillingSupportedEvent sets it.
    /// </summary>
    private static bool? canMakePayments;
    private static string getMoneyProductIdentifiers;
    /// <summary>
    /// Paces the catalog retries in Update.
    /// </summary>
    private readonly ActionTimer loadProductsTimer = new ActionTimer(10f);

    public static bool CanMakePayments
    {
        get
        {
            // Cached the first time we actually need to know if we climb up
            // to iOs and call the plugin, instead of do it every single update.
            if (!canMakePayments.HasValue)
            {
                // On iOS the first plugin answer is cached and returned from then on.
                if (!Version.IsAndroid)
                {
                    canMakePayments = StoreKitBinding.CanMakePayments();
                }
                else
                {
                    // On Android the plugin call only starts the billing check, and the answer
                    // comes back through AndroidBillingSupportedEvent. Until that event arrives,
                    // every read returns false and calls the plugin again.
                    StoreKitBinding.CanMakePayments();
                    return false;
                }
            }
            return canMakePayments.Value;
        }
    }

    /// <summary>
    /// Returns MoneyToBuy of the first entry that matches case-insensitively, or 0 when none
    /// matches. In the generated fallback catalog each identifier is shared by a gold and a silver
    /// entry, so the gold entry, added first, wins.
    /// </summary>
    public static int GetPurchasedProductMoney(string productIdentifier)
    {
        foreach (var c in StoreKitProducts)
        {
            if (c.ProductIdentifier.Equals(productIdentifier, StringComparison.InvariantCultureIgnoreCase))
            {
                return c.MoneyToBuy;
            }
        }

        return 0;
    }

    protected override void Awake()
    {
        // GetType().ToString() gives "StoreKitManager" because the class has no namespace, so the
        // object is named after its class. DontDestroyOnLoad keeps it, with its event
        // subscriptions, across scene loads.
        gameObject.name = GetType().ToString();
        DontDestroyOnLoad(this);
    }

    protected override void OnApplicationPause()
    {
        // Records that a pause happened after the last Purchase call reset the flag;
        // productPurchased reads it for the jailbreak check.
        StoreKitProduct.IsApplicationPausedAfterProductPurchasing = true;
    }

    protected override void OnApplicationQuit()
    {
        RemoveEventHandlers();
    }

    protected override void Start()
    {
        // Identifiers are built before subscribing, so purchaseSuccessful and productsReceived
        // have lists to search. Update, which loads the products, only runs after Start.
        InitializeIdentifiers();
        ListenToEvents();
    }

    protected override void Update()
    {
        // Nothing ticks while offline. On iOS LoadProducts only sends a request, so the list stays
        // empty and the request repeats each time the timer fires until productsReceived fills it.
        // The other platforms fill the list at once and so load only once.
        if (NetworkManager.IsInternetAvailable && loadProductsTimer.Tick(Time.deltaTime))
        {
            if (StoreKitProducts.Count == 0)
            {
                LoadProducts();
            }

            loadProductsTimer.ResetTimer();
        }
    }

    private static void AndroidBillingSupportedEvent(bool isSupported)
    {
        // Caches the Android answer; from then on CanMakePayments returns it without calling the
        // plugin.
        canMakePayments = isSupported;
        Debug.Log("billingSupportedEvent: " + isSupported);
    }

    private static void AndroidPurchaseCancelledEvent(string productId)
    {
        if (PurchaseCancelled != null)
        {
            PurchaseCancelled("Android purchase cancelled: " + productId);
        }
    }

    private static void AndroidPurchaseFailedEvent(string productId)
    {
        if (PurchaseFailed != null)
        {
            PurchaseFailed("Android purchase failed: " + productId);
        }
    }

    private static void AndroidPurchaseSignatureVerifiedEvent(string signedData, string signature)
    {
        // Only logs; the verified data plays no part in granting currency.
        Debug.Log("purchaseSignatureVerifiedEvent. signedData: " + signedData + ", signature: " + signature);
    }

    private static void AndroidPurchaseSucceededEvent(string productId)
    {
        // Android success carries no receipt and always a quantity of 1.
        if (PurchaseSuccessful != null)
        {
            PurchaseSuccessful(productId, string.Empty, 1);
        }
    }

    /// <summary>
    /// Builds PurchasesCount identifiers joined by commas, with no trailing comma. The lowercased
    /// Options.GameVersionTypeByBundle name sits in the prefix. The type name goes before the
    /// number for gold and after it for silver. E.g. for i = 3 the tail is "gold3buy," for gold and
    /// "3silverbuy," for silver, and for i = 7 the comma is dropped.
    /// </summary>
    private static string GetIdentifiers(PurchaseType purchaseType)
    {
        var identifiers = new StringBuilder();
        for (int i = 1; i <= PurchasesCount; i++)
        {
            var version =
                string.Format(
                              "com.lorrobex{0}.{1}{2}{3}buy{4}",
                              Options.GameVersionTypeByBundle.ToString().ToLower(),
                              purchaseType == PurchaseType.Gold ? purchaseType.ToString().ToLower() : string.Empty,
                              i,
                              purchaseType == PurchaseType.Silver ? purchaseType.ToString().ToLower() : string.Empty,
                              i != PurchasesCount ? "," : string.Empty);
            identifiers.Append(version);
        }
        return identifiers.ToString();
    }

    private static void InitializProductsIdentifiers()
    {
        // Gold list, then silver list, so Contains finds an identifier of either type.
        getMoneyProductIdentifiers = string.Format("{0},{1}", buyGoldIdentifiers, buySilverIdentifiers);
    }

    private static void InitializeGoldIdentifiers()
    {
        buyGoldIdentifiers = GetIdentifiers(PurchaseType.Gold);
    }

    private static void InitializeSilverIdentifiers()
    {
        buySilverIdentifiers = GetIdentifiers(PurchaseType.Silver);
    }

    /// <summary>
    /// The handlers are static and are added to static events, so each call adds one more
    /// subscription; RemoveEventHandlers removes exactly these.
    /// </summary>
    private static void ListenToEvents()
    {
        PurchaseSuccessful += purchaseSuccessful;
        PurchaseCancelled += purchaseCancelled;
        PurchaseFailed += purchaseFailed;
        ProductListRequestFailed += productListRequestFailed;

        if (Version.IsAndroid)
        {
            IABAndroidManager.billingSupportedEvent += AndroidBillingSupportedEvent;
            IABAndroidManager.purchaseSignatureVerifiedEvent += AndroidPurchaseSignatureVerifiedEvent;
            IABAndroidManager.purchaseSucceededEvent += AndroidPurchaseSucceededEvent;
            IABAndroidManager.purchaseCancelledEvent += AndroidPurchaseCancelledEvent;
            IABAndroidManager.purchaseFailedEvent += AndroidPurchaseFailedEvent;

            // Starts the Android billing check. Its answer arrives through billingSupportedEvent,
            // which is subscribed just above so the answer is not missed.
            StoreKitBinding.CanMakePayments();
        }
    }

    private static void LoadAndroidProducts()
    {
        // Hard-coded Android catalog of six gold and six silver packs. The silver entries set
        // Type, while the gold entries leave it at its default value.
        StoreKitProducts.Add(
                             new StoreKitProduct
                                 {
                                         MoneyToBuy = 100,
                                         Title = "100 Gold Pack",
                                         Price = 7.7f,
                                         CurrencySymbol = "HKD",
                                         ProductIdentifier = string.Format("com.lorrobexdefault.gold1buy")
                                     });
        StoreKitProducts.Add(
                             new StoreKitProduct
                                 {
                                         MoneyToBuy = 220,
                                         Title = "200 Gold + 10% Free Bonus = 220 Gold",
                                         Price = 16f,
                                         CurrencySymbol = "HKD",
                                         ProductIdentifier = string.Format("com.lorrobexdefault.gold2buy")
                                     });

        StoreKitProducts.Add(
                             new StoreKitProduct
                                 {
                                         MoneyToBuy = 570,
                                         Title = "500 Gold + 13% Free Bonus = 570 Gold",
                                         Price = 40f,
                                         CurrencySymbol = "HKD",
                                         ProductIdentifier = string.Format("com.lorrobexdefault.gold3buy")
                                     });

        StoreKitProducts.Add(
                             new StoreKitProduct
                                 {
                                         MoneyToBuy = 1160,
                                         Title = "1,000 Gold + 15% free bonus = 1,160 Gold",
                                         Price = 77.5f,
                                         CurrencySymbol = "HKD",
                                         ProductIdentifier = string.Format("com.lorrobexdefault.gold4buy")
                                     });

        StoreKitProducts.Add(
                             new StoreKitProduct
                                 {
                                         MoneyToBuy = 2400,
                                         Title = "2,000 Gold + 18% Free bonus = 2,400 Gold",
                                         Price = 155f,
                                         CurrencySymbol = "HKD",
                                         ProductIdentifier = string.Format("com.lorrobexdefault.gold5buy")
                                     });

        StoreKitProducts.Add(
                             new StoreKitProduct
                                 {
                                         MoneyToBuy = 6000,
                                         Title = "5,000 Gold + 20% Free bonus = 6,000 Gold",
                                         Price = 387.5f,
                                         CurrencySymbol = "HKD",
                                         ProductIdentifier = string.Format("com.lorrobexdefault.gold6buy")
                                     });

        StoreKitProducts.Add(
                             new StoreKitProduct
                                 {
                                         Type = PurchaseType.Silver,
                                         MoneyToBuy = 150000,
                                         Title = "150,000 Silver Pack",
                                         Price = 7.7f,
                                         CurrencySymbol = "HKD",
                                         ProductIdentifier = string.Format("com.lorrobexdefault.silver1buy")
                                     });
        StoreKitProducts.Add(
                             new StoreKitProduct
                                 {
                                         Type = PurchaseType.Silver,
                                         MoneyToBuy = 550000,
                                         Title = "500,000 Silver + 10% Free bonus = 550,000 Silver",
                                         Price = 16f,
                                         CurrencySymbol = "HKD",
                                         ProductIdentifier = string.Format("com.lorrobexdefault.silver2buy")
                                     });

        StoreKitProducts.Add(
                             new StoreKitProduct
                                 {
                                         Type = PurchaseType.Silver,
                                         MoneyToBuy = 1150000,
                                         Title = "1,000,000 Silver + 15% Free bonus = 1,150,000 Silver",
                                         Price = 40f,
                                         CurrencySymbol = "HKD",
                                         ProductIdentifier = string.Format("com.lorrobexdefault.silver3buy")
                                     });

        StoreKitProducts.Add(
                             new StoreKitProduct
                                 {
                                         Type = PurchaseType.Silver,
                                         MoneyToBuy = 2300000,
                                         Title = "2,000,000 Silver + 15% Free bonus = 2,300,000 Silver",
                                         Price = 77.5f,
                                         CurrencySymbol = "HKD",
                                         ProductIdentifier = string.Format("com.lorrobexdefault.silver4buy")
                                     });

        StoreKitProducts.Add(
                             new StoreKitProduct
                                 {
                                         Type = PurchaseType.Silver,
                                         MoneyToBuy = 5000000,
                                         Title = "5,000,000 Silver +20% Free bonus = 6,000,000 Silver",
                                         Price = 155f,
                                         CurrencySymbol = "HKD",
                                         ProductIdentifier = string.Format("com.lorrobexdefault.silver5buy")
                                     });

        StoreKitProducts.Add(
            new StoreKitProduct
                {
                    Type = PurchaseType.Silver,
                    MoneyToBuy = 12000000,
                    Title = "10,000,000 Silver + 25% Free bonus = 12,000,000 Silver",
                    Price = 387.5f,
                    CurrencySymbol = "HKD",
                    ProductIdentifier = string.Format("com.lorrobexdefault.silver6buy")
                });
        // Replaces the identifier strings built in Start with the six Android gold ids. The silver
        // list is derived by swapping "gold" for "silver" (e.g. "gold2buy" becomes "silver2buy"),
        // which works because the fixed prefix contains no "gold".
        var sb = new StringBuilder();
        for (var i = 1; i <= 6; i++)
        {
            sb.AppendFormat("com.lorrobexdefault.gold{0}buy{1}", i, i != 6 ? "," : string.Empty);
        }
        buyGoldIdentifiers = sb.ToString();
        buySilverIdentifiers = buyGoldIdentifiers.Replace("gold", "silver");
        getMoneyProductIdentifiers = string.Format("{0},{1}", buyGoldIdentifiers, buySilverIdentifiers);
    }

    /// <summary>
    /// Appends to the catalog without clearing it; Update calls it only while the list is empty.
    /// </summary>
    private static void LoadProducts()
    {
        if (Version.IsIOs)
        {
            // Send request to load Itunes products.
            StoreKitBinding.RequestProductData(getMoneyProductIdentifiers);
        }
        else if (Version.IsWeb)
        {
            LoadWebProducts();
        }
        else if (Version.IsAndroid)
        {
            LoadAndroidProducts();
        }
        else
        {
            // Fallback for other platforms: 15 gold and 15 silver test products. Gold i gives (100
            // + 2i) × i² for a price of i². E.g. i = 3 gives 106 × 9 = 954 gold for a price of 9,
            // a Bonus of 6 against the default 900 at the initial rate of 100. Silver is 10000
            // times the gold amount, reaching 292,500,000 at i = 15, which still fits in an int.
            for (var i = 1; i <= 15; i++)
            {
                StoreKitProducts.Add(
                                     new StoreKitProduct
                                         {
                                                 MoneyToBuy = (100 + (2 * i)) * i * i,
                                                 Price = i * i,
                                                 CurrencySymbol = "$",
                                                 ProductIdentifier = i.ToString()
                                             });
                // Gold and silver entries share the identifier i.ToString() and differ only by
                // Type.
                StoreKitProducts.Add(
                                     new StoreKitProduct
                                         {
                                                 Type = PurchaseType.Silver,
                                                 MoneyToBuy = (100 + (2 * i)) * i * i * 10000,
                                                 Price = i * i,
                                                 CurrencySymbol = "$",
                                                 ProductIdentifier = i.ToString()
                                             });
            }
        }
    }

    /// <summary>
    /// Web catalog priced in credits, with seven gold and seven silver packs. The silver ids put
    /// the number before "silver" and the gold ids put it after "gold". No Title or Description is
    /// set here.
    /// </summary>
    private static void LoadWebProducts()
    {
        StoreKitProducts.Add(
                             new StoreKitProduct
                                 {
                                         MoneyToBuy = 50,
                                         Price = 10f,
                                         CurrencySymbol = "Credits",
                                         ProductIdentifier = "com.lorrobexdefault.gold1buy"
                                     });
        StoreKitProducts.Add(
                             new StoreKitProduct
                                 {
                                         MoneyToBuy = 100,
                                         Price = 20f,
                                         CurrencySymbol = "Credits",
                                         ProductIdentifier = "com.lorrobexdefault.gold2buy"
                                     });
        StoreKitProducts.Add(
                             new StoreKitProduct
                                 {
                                         MoneyToBuy = 285,
                                         Price = 50f,
                                         CurrencySymbol = "Credits",
                                         ProductIdentifier = "com.lorrobexdefault.gold3buy"
                                     });
        StoreKitProducts.Add(
                             new StoreKitProduct
                                 {
                                         MoneyToBuy = 580,
                                         Price = 100f,
                                         CurrencySymbol = "Credits",
                                         ProductIdentifier = "com.lorrobexdefault.gold4buy"
                                     });
        StoreKitProducts.Add(
                             new StoreKitProduct
                                 {
                                         MoneyToBuy = 1200,
                                         Price = 200f,
                                         CurrencySymbol = "Credits",
                                         ProductIdentifier = "com.lorrobexdefault.gold5buy"
                                     });
        StoreKitProducts.Add(
                             new StoreKitProduct
                                 {
                                         MoneyToBuy = 3030,
                                         Price = 500f,
                                         CurrencySymbol = "Credits",
                                         ProductIdentifier = "com.lorrobexdefault.gold6buy"
                                     });
        StoreKitProducts.Add(
                             new StoreKitProduct
                                 {
                                         MoneyToBuy = 6313,
                                         Price = 1000f,
                                         CurrencySymbol = "Credits",
                                         ProductIdentifier = "com.lorrobexdefault.gold7buy"
                                     });

        //Silvers

        StoreKitProducts.Add(
                             new StoreKitProduct
                                 {
                                         Type = PurchaseType.Silver,
                                         MoneyToBuy = 100000,
                                         Price = 10f,
                                         CurrencySymbol = "Credits",
                                         ProductIdentifier = "com.lorrobexdefault.1silverbuy"
                                     });
        StoreKitProducts.Add(
                             new StoreKitProduct
                                 {
                                         Type = PurchaseType.Silver,
                                         MoneyToBuy = 200000,
                                         Price = 20f,
                                         CurrencySymbol = "Credits",
                                         ProductIdentifier = "com.lorrobexdefault.2silverbuy"
                                     });
        StoreKitProducts.Add(
                             new StoreKitProduct
                                 {
                                         Type = PurchaseType.Silver,
                                         MoneyToBuy = 500000,
                                         Price = 50f,
                                         CurrencySymbol = "Credits",
                                         ProductIdentifier = "com.lorrobexdefault.3silverbuy"
                                     });
        StoreKitProducts.Add(
                             new StoreKitProduct
                                 {
                                         Type = PurchaseType.Silver,
                                         MoneyToBuy = 1000000,
                                         Price = 100f,
                                         CurrencySymbol = "Credits",
                                         ProductIdentifier = "com.lorrobexdefault.4silverbuy"
                                     });
        StoreKitProducts.Add(
                             new StoreKitProduct
                                 {
                                         Type = PurchaseType.Silver,
                                         MoneyToBuy = 2800000,
                                         Price = 200f,
                                         CurrencySymbol = "Credits",
                                         ProductIdentifier = "com.lorrobexdefault.5silverbuy"
                                     });
        StoreKitProducts.Add(
                             new StoreKitProduct
                                 {
                                         Type = PurchaseType.Silver,
                                         MoneyToBuy = 5800000,
                                         Price = 500f,
                                         CurrencySymbol = "Credits",
                                         ProductIdentifier = "com.lorrobexdefault.6silverbuy"
                                     });
        StoreKitProducts.Add(
                             new StoreKitProduct
                                 {
                                         Type = PurchaseType.Silver,
                                         MoneyToBuy = 20000000,
                                         Price = 1000f,
                                         CurrencySymbol = "Credits",
                                         ProductIdentifier = "com.lorrobexdefault.7silverbuy"
                                     });
    }

    /// <summary>
    /// Mirrors ListenToEvents. The Android handlers are removed only under Version.IsAndroid,
    /// matching where they were added.
    /// </summary>
    private static void RemoveEventHandlers()
    {
        if (Version.IsAndroid)
        {
            IABAndroidManager.billingSupportedEvent -= AndroidBillingSupportedEvent;
            IABAndroidManager.purchaseSignatureVerifiedEvent -= AndroidPurchaseSignatureVerifiedEvent;
            IABAndroidManager.purchaseSucceededEvent -= AndroidPurchaseSucceededEvent;
            IABAndroidManager.purchaseCancelledEvent -= AndroidPurchaseCancelledEvent;
            IABAndroidManager.purchaseFailedEvent -= AndroidPurchaseFailedEvent;
        }

        PurchaseSuccessful -= purchaseSuccessful;
        PurchaseCancelled -= purchaseCancelled;
        PurchaseFailed -= purchaseFailed;
        ProductListRequestFailed -= productListRequestFailed;
    }

    private static void productListRequestFailed(string error)
    {
        Debug.Log("productListRequestFailed: " + error);
    }

    private static void purchaseCancelled(string error)
    {
        Debug.Log("purchaseCancelled: " + error);
    }

    private static void purchaseFailed(string error)
    {
        Debug.Log("purchaseFailed: " + error);
    }

    /// <summary>
    /// Credits the pilot for any successful purchase whose identifier appears in the combined list.
    /// The amount is the catalog's MoneyToBuy, which is 0 when no catalog entry matches, and it
    /// does not depend on quantity or receipt.
    /// </summary>
    private static void purchaseSuccessful(string productIdentifier, string receipt, int quantity)
    {
        Debug.Log(productIdentifier + ":" + quantity);
        Debug.Log(getMoneyProductIdentifiers);
        if (getMoneyProductIdentifiers.Contains(productIdentifier))
        {
            var money = GetPurchasedProductMoney(productIdentifier);
            StoreKitBinding.LogEvent(string.Format("Bought{0}", money));
            StoreKitBinding.LogEvent(string.Format("BoughtAnyMoney"));
            // Gold is checked before silver, so an identifier that matches both lists is credited
            // as gold.
            if (buyGoldIdentifiers.Contains(productIdentifier))
            {
                StoreKitBinding.LogEvent(string.Format("BoughtGold"));
                Profile.Pilot.Gold += money;
            }
            else if (buySilverIdentifiers.Contains(productIdentifier))
            {
                StoreKitBinding.LogEvent(string.Format("BoughtSilver"));
                Profile.Pilot.Money += money;
            }
        }
    }

    private void InitializeIdentifiers()
    {
        // The order matters: the combined list is formatted from the gold and silver lists, so
        // both must exist first.
        InitializeGoldIdentifiers();
        InitializeSilverIdentifiers();
        InitializProductsIdentifiers();
    }

    private void OnEndRequestOrderDataHandler(WwwRequest sender, string result)
    {
        // The reply is treated as a product identifier. A reply found in the combined list is
        // raised as a success with no receipt and a quantity of 1; anything else becomes the
        // failure text.
        if (getMoneyProductIdentifiers.Contains(result))
        {
            if (PurchaseSuccessful != null)
            {
                PurchaseSuccessful(result, string.Empty, 1);
            }
        }
        else
        {
            productPurchaseFailed(result);
        }
    }

    /// <summary>
    /// Maps Facebook payment error codes to messages. Unknown codes, including 0 from an unparsable
    /// OrderCallback, keep the generic text.
    /// </summary>
    private void ProcessFacebookError(long errorCode)
    {
        string errorMessage = "Purchase failed.";
        switch (errorCode)
        {
            case 1383001:
                errorMessage = "Facebook system issue.";
                break;
            case 1383002:
                errorMessage = "Developer called with the incorrect parameters.";
                break;
            case 1383003:
                errorMessage = "Processor decline.";
                break;
            case 1383004:
                errorMessage = "Developer attempted an operation Facebook does not allow.";
                break;
            case 1383005:
                errorMessage = "Facebook system issue.";
                break;
            case 1383006:
                errorMessage = "Facebook system issue.";
                break;
            case 1383007:
                errorMessage =
                    "App is not white listed. Or while in test mode, Developer attempted to debit a user that was not white listed.";
                break;
            case 1383008:
                errorMessage = "App is not responding; perhaps a server timeout issue.";
                break;
            case 1383009:
                errorMessage = "App responded to Facebook with an error code.";
                break;
            case 1383010:
                errorMessage = "User explicitly cancelled out of flow.";
                break;
            case 1383011:
                errorMessage = "Facebook system issue.";
                break;
            case 1383013:
                errorMessage = "Facebook system issue.";
                break;
            case 1383014:
                errorMessage = "Facebook system issue.";
                break;
            case 1383015:
                errorMessage = "Your application cancelled the order.";
                break;
            case 1383017:
                errorMessage = "Reached maximum number of credits in your balance.";
                break;
            case 1383018:
                errorMessage = "Occurs when a user has reached a predefined daily maximum";
                break;
            case 1383019:
                errorMessage =
                    "Occurs when the credit amount user spends in a single day exceeds a pre-defined threshold.";
                break;
            case 1383040:
                errorMessage = "Application Temporarily Unavailable";
                break;
            case 1383041:
                errorMessage = "User's financial instrument could not be charged.";
                break;
            case 1383042:
                errorMessage = "Login Required";
                break;
            case 1383043:
                errorMessage = "Facebook system error.";
                break;
            case 1383044:
                errorMessage = "Application needs to have a valid callback url.";
                break;
            case 1383045:
                errorMessage = "The application didn't return a valid json encoded response.";
                break;
            case 1383046:
                errorMessage = "The application return value was invalid after json_decoding the return value.";
                break;
            case 1383047:
                errorMessage = "The application response contains a 'method' parameter that didn't match the request.";
                break;
            case 1383048:
                errorMessage = "The application response didn't contain the 'content' field.";
                break;
            case 1383049:
                errorMessage = "The application returned an unknown response.";
                break;
            case 1383050:
                errorMessage = "Failure to verify the user when sending application callback.";
                break;
            case 1383051:
                errorMessage =
                    "The application is sending invalid item parameters (For example, price or quantity of the items is invalid).";
                break;
            case 1383052:
                errorMessage = "Empty App ID.";
                break;
        }

        // Sent through productPurchaseFailed, so the message reaches PurchaseFailed listeners the
        // same way native failures do.
        productPurchaseFailed(errorMessage);
    }
}

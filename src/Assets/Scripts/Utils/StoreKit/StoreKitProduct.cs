/*
 * Holds one store product, builds one from the plugin's pipe-separated product text, and starts a
 * purchase of it. ProductFromString also sets the shared per-unit rate that Bonus compares every
 * product against. Purchase clears the pause flag that StoreKitManager's purchase callback later
 * checks.
 */
using UnityEngine;

namespace Assets.Scripts.Utils.StoreKit
{
    public class StoreKitProduct
    {
        /// <summary>
        /// Shared by all products, and overwritten by any parsed product whose price rounds to 1.
        /// </summary>
        private static int baseMoneyPerDollar = 100;

        public static bool IsApplicationPausedAfterProductPurchasing;

        /// <summary>
        /// E.g. Price 4.99 rounds to 5, so at 100 per unit the default is 500; MoneyToBuy 550 then
        /// gives (550 − 500) × 100 / 500 = 10.
        /// </summary>
        public int Bonus
        {
            get
            {
                var amount = MoneyToBuy - DefaultMoneyToBuy;
                var percentsBonus = Mathf.RoundToInt((amount * 100f) / DefaultMoneyToBuy);
                return percentsBonus;
            }
        }

        public int DefaultMoneyToBuy
        {
            get { return Mathf.RoundToInt(Price) * baseMoneyPerDollar; }
        }

        public string CurrencySymbol;

        public string Description;

        public bool IsGold { get { return Type == PurchaseType.Gold; } }

        public bool IsSilver { get { return Type == PurchaseType.Silver; } }

        public int MoneyToBuy;

        public float Price;

        public string ProductIdentifier;

        public string Title;

        public PurchaseType Type;

        public static StoreKitProduct ProductFromString(string productString)
        {
            var storeKitProduct = new StoreKitProduct();
            var stringSeparators = new[] {"|||"};
            var itemInfo = productString.Split(stringSeparators, System.StringSplitOptions.None);
            // Expects five fields in this order: identifier, title, description, price and
            // currency. Any other count is logged and returns an empty product. The description
            // with its asterisks removed is the amount, and a failed parse leaves 0.
            if (itemInfo.Length == 5)
            {
                storeKitProduct.ProductIdentifier = itemInfo[0];
                storeKitProduct.Title = itemInfo[1];
                storeKitProduct.Description = itemInfo[2];
                int.TryParse(storeKitProduct.Description.Replace("*", string.Empty), out storeKitProduct.MoneyToBuy);
                float.TryParse(itemInfo[3], out storeKitProduct.Price);
                storeKitProduct.CurrencySymbol = itemInfo[4];

                var precessPrice = Mathf.RoundToInt(storeKitProduct.Price);
                if (precessPrice == 1)
                {
                    baseMoneyPerDollar = storeKitProduct.MoneyToBuy;
                }
            }
            else
            {
                Debug.Log("ProductFromString:" + productString);
            }
            return storeKitProduct;
        }

        public bool Purchase()
        {
            IsApplicationPausedAfterProductPurchasing = false;
            if (!string.IsNullOrEmpty(ProductIdentifier))
            {
                if (StoreKitManager.CanMakePayments)
                {
                    StoreKitBinding.LogEvent(string.Format("Buying{0}", MoneyToBuy));
                    StoreKitBinding.LogEvent(string.Format("BuyingAnyMoney"));
                    // Returning true means the request was sent, not that the purchase finished.
                    StoreKitBinding.PurchaseProduct(ProductIdentifier, 1);
                    return true;
                }
                else
                {
                    AlertHelper.AddNotification("You cannot make a purchase.", false, 0f, true);
                }
            }

            return false;
        }
    }
}

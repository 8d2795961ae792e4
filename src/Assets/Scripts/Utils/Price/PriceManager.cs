/*
 * Keeps the price of every product in a static dictionary. The static constructor fills it with
 * hard-coded helicopter and boost defaults, then overrides them with a price string saved in the
 * profile. SetPrices applies a new price string, marks prices as set up and writes the merged
 * table back to the profile. A price string is a series of records, each holding the product id,
 * the amount and a 0/1 flag separated by commas and ending in a vertical bar. GeneratePricesString
 * writes this format and ParseAndSetPrices reads it. Products without an entry get a shared
 * default price of 1 with IsGold false.
 */
namespace Assets.Scripts.Utils.Price
{
    using System;
    using System.Collections.Generic;
    using System.Text;

    public static class PriceManager
    {
        #region Constants and Fields

        private const char PriceDataDelimiter = ',';
        private const char PricesDelimiter = '|';
        /// <summary>
        /// Returned for every unknown product. Price exposes no public setters, so callers cannot
        /// alter this shared instance.
        /// </summary>
        private static readonly Price DefaultPrice;

        private static readonly Dictionary<Product, Price> ProductPrices;

        #endregion

        #region Constructors and Destructors

        static PriceManager()
        {
            DefaultPrice = new Price(1, false);
            ProductPrices = new Dictionary<Product, Price>();
            // Both load helpers use Add, so a second call to the public LoadDefaultPrices throws
            // an ArgumentException at the first duplicate product.
            LoadDefaultPrices();
        }

        #endregion

        #region Public Properties

        public static bool IsPricesSettedUp { get; private set; }

        #endregion

        #region Public Methods and Operators

        public static string GeneratePricesString()
        {
            var sb = new StringBuilder();
            foreach (var productPrice in ProductPrices)
            {
                // Example: a product whose enum value is 3, priced 912000 with IsGold true, gives
                // "3,912000,1|". Every record ends with the bar, including the last one.
                sb.AppendFormat("{0}{1}{2}{1}{3}{4}", (int) productPrice.Key, PriceDataDelimiter, productPrice.Value.ValueInSilver,
                                Convert.ToInt32(productPrice.Value.IsGold) , PricesDelimiter);
            }

            return sb.ToString();
        }

        public static Price GetPrice(Product product)
        {
            Price price;

            if (!ProductPrices.TryGetValue(product, out price))
                price = DefaultPrice;

            return price;
        }

        public static void LoadDefaultPrices()
        {
            LoadHelicopterDefaultPrices();
            LoadBoostPrices();

            // Saved prices are applied after the defaults so that they override them.
            // IsPricesSettedUp stays false here and is set only by SetPrices.
            var pricesString = Profile.GetPricesStringFromProfile();
            if (!string.IsNullOrEmpty(pricesString))
            {
                ParseAndSetPrices(pricesString);
            }
        }

        public static void SetPrices(string prices)
        {
            ParseAndSetPrices(prices);
            // The generated string is stored instead of the input, so the profile keeps the full
            // merged table, including defaults that the input did not name.
            IsPricesSettedUp = true;
            Profile.StorePrices(GeneratePricesString());
        }

        #endregion

        #region Methods

        private static void ChangePrice(Product product, Price newPrice)
        {
            // Uses indexer assignment rather than Add, so parsed entries replace defaults and can
            // also add products that had no entry.
            ProductPrices[product] = newPrice;
        }

        private static void LoadBoostPrices()
        {
            ProductPrices.Add(Product.BootsGestureDay, new Price(30000, true));
            ProductPrices.Add(Product.BootsGestureWeek, new Price(150000, true));
            ProductPrices.Add(Product.BootsGestureMonth, new Price(500000, true));

            ProductPrices.Add(Product.BootsRepairDay, new Price(50000, true));
            ProductPrices.Add(Product.BootsRepairWeek, new Price(300000, true));
            ProductPrices.Add(Product.BootsRepairMonth, new Price(1000000, true));

            ProductPrices.Add(Product.BootsShieldDay, new Price(50000, true));
            ProductPrices.Add(Product.BootsShieldWeek, new Price(300000, true));
            ProductPrices.Add(Product.BootsShieldMonth, new Price(1000000, true));

            ProductPrices.Add(Product.BootsSilverDay, new Price(30000, true));
            ProductPrices.Add(Product.BootsSilverWeek, new Price(150000, true));
            ProductPrices.Add(Product.BootsSilverMonth, new Price(500000, true));

            ProductPrices.Add(Product.BootsXpDay, new Price(100000, true));
            ProductPrices.Add(Product.BootsXpWeek, new Price(600000, true));
            ProductPrices.Add(Product.BootsXpMonth, new Price(2000000, true));
        }

        private static void LoadHelicopterDefaultPrices()
        {
            ProductPrices.Add(Product.HelicopterAh1W, new Price(912000, true));
            ProductPrices.Add(Product.HelicopterAh64, new Price(2436000, true));
            ProductPrices.Add(Product.HelicopterAs332, new Price(288000, true));
            ProductPrices.Add(Product.HelicopterAt99, new Price(8000000, true));
            ProductPrices.Add(Product.HelicopterKa50, new Price(1776000, true));
            ProductPrices.Add(Product.HelicopterKa52, new Price(1970000, false));
            ProductPrices.Add(Product.HelicopterKa58, new Price(5000000, false));
            ProductPrices.Add(Product.HelicopterMd500, new Price(95000, false));
            ProductPrices.Add(Product.HelicopterMi24, new Price(740000, false));
            ProductPrices.Add(Product.HelicopterMi28, new Price(2800000, false));
            ProductPrices.Add(Product.HelicopterMi8, new Price(255000, false));
            ProductPrices.Add(Product.HelicopterPah2, new Price(1525000, false));
            ProductPrices.Add(Product.HelicopterRah66, new Price(5004000, true));
            ProductPrices.Add(Product.HelicopterUh1, new Price(99000, false));
            ProductPrices.Add(Product.HelicopterUh60, new Price(3720000, true));
            ProductPrices.Add(Product.HelicopterX2, new Price(6500000, false));
        }

        private static void ParseAndSetPrices(string prices)
        {
            if (!string.IsNullOrEmpty(prices))
            {
                // The trailing bar leaves an empty last piece, which the check below skips.
                var pricesArray = prices.Split(PricesDelimiter);
                foreach (var productPriceString in pricesArray)
                {
                    if(string.IsNullOrEmpty(productPriceString))
                        continue;

                    var productPriceData = productPriceString.Split(PriceDataDelimiter);
                    // Records that do not have exactly three fields are ignored. A non-numeric
                    // field makes Convert.ToInt32 throw a FormatException, so earlier records stay
                    // applied and the rest are skipped.
                    if (productPriceData.Length == 3)
                    {
                        // The enum cast accepts ids with no named Product. Any non-zero flag
                        // counts as true; for example, "2" gives IsGold true.
                        ChangePrice((Product) Convert.ToInt32(productPriceData[0]),
                                    new Price(Convert.ToInt32(productPriceData[1]),
                                              Convert.ToBoolean(Convert.ToInt32(productPriceData[2]))));
                    }
                }
            }
        }
        #endregion
    }
}

/*
 * Buys and inspects timed upgrade bonuses on the current pilot's profile. The Buy methods pick a
 * price and a duration and funnel into BuyUpgradeBonus, which checks gold, merges any remaining
 * active time, swaps the old entry for a new one and deducts the cost. The query methods find the
 * pilot's entry of a type or build a throwaway instance to read its name, icon and prices.
 */
#region using

using System;
using System.Linq;
using Draw = Irrelevant.Assets.Scripts.GuiMenu.GuiMenuCommon.Draw;
using UnityEngine;

#endregion

namespace Assets.Scripts.World.Players.PilotData.UpgradeBonus
{
    public static class UpgradeBonusHelper
    {
        public static void BuyUpgradeBonusForOneDay(UpgradeBonus upgradeBonus)
        {
            int price = GetPriceInGoldForUpgradeBonusForOneDay(upgradeBonus);
            // One day is 86400 seconds; the week below is 604800 and the month is a fixed 31 days,
            // 2678400 seconds.
            BuyUpgradeBonus(upgradeBonus, price, 24 * 3600);
        }

        public static void BuyUpgradeBonusForOneWeek(UpgradeBonus upgradeBonus)
        {
            int price = GetPriceInGoldForUpgradeBonusForOneWeek(upgradeBonus);
            BuyUpgradeBonus(upgradeBonus, price, 7 * 24 * 3600);
        }

        public static void BuyUpgradeBonusForOneMonth(UpgradeBonus upgradeBonus)
        {
            int price = GetPriceInGoldForUpgradeBonusForOneMonth(upgradeBonus);
            BuyUpgradeBonus(upgradeBonus, price, 31 * 24 * 3600);
        }

        public static void BuyUpgradeBonusFree(UpgradeBonus upgradeBonus)
        {
            // One hour at no cost, and the new bonus is flagged as free used.
            BuyUpgradeBonus(upgradeBonus, 0, 3600, true);
        }

        public static string GetDescriptionForUpgradeBonus(UpgradeBonus upgradeBonus)
        {
            // Each call builds a new instance just to read per-type data.
            return UpgradeBonusBase.GetInstance(upgradeBonus).Description;
        }

        public static Texture GetIconForUpgradeBonus(UpgradeBonus upgradeBonus)
        {
            return UpgradeBonusBase.GetInstance(upgradeBonus).Texture;
        }

        public static string GetNameForUpgradeBonus(UpgradeBonus upgradeBonus)
        {
            return UpgradeBonusBase.GetInstance(upgradeBonus).Name;
        }

        public static int GetPriceInGoldForUpgradeBonusForOneDay(UpgradeBonus upgradeBonus)
        {
            int gold = UpgradeBonusBase.GetInstance(upgradeBonus).PriceInGoldForOneDay;

            return gold;
        }

        public static int GetPriceInGoldForUpgradeBonusForOneWeek(UpgradeBonus upgradeBonus)
        {
            int gold = UpgradeBonusBase.GetInstance(upgradeBonus).PriceInGoldForOneWeek;

            return gold;
        }

        public static int GetPriceInGoldForUpgradeBonusForOneMonth(UpgradeBonus upgradeBonus)
        {
            int gold = UpgradeBonusBase.GetInstance(upgradeBonus).PriceInGoldForOneMonth;

            return gold;
        }

        public static double GetSecondsLeftForUpgradeBonusInstalled(UpgradeBonus upgradeBonus)
        {
            Double secondsLeft = 0;

            UpgradeBonusBase upgradeBonusInstalled = GetInstalledUpgradeBonus(upgradeBonus);

            // Zero when the pilot has none of this type or it has expired.
            if (upgradeBonusInstalled != null && upgradeBonusInstalled.IsActive)
            {
                secondsLeft = upgradeBonusInstalled.SecondsLeft;
            }

            return secondsLeft;
        }

        public static bool IsUpgradeBonusFreeUsed(UpgradeBonus upgradeBonus)
        {
            UpgradeBonusBase upgradeBonusInstalled = GetInstalledUpgradeBonus(upgradeBonus);

            if (upgradeBonusInstalled != null && upgradeBonusInstalled.IsUpgradeBonusFreeUsed)
            {
                return true;
            }

            return false;
        }

        public static bool IsUpgradeBonusInstalled(UpgradeBonus upgradeBonus)
        {
            UpgradeBonusBase upgradeBonusInstalled = GetInstalledUpgradeBonus(upgradeBonus);

            if (upgradeBonusInstalled != null && upgradeBonusInstalled.IsActive)
            {
                return true;
            }

            return false;
        }

        private static void BuyUpgradeBonus(UpgradeBonus upgradeBonus, int costInGold, double durationInSeconds, bool isFree = false)
        {
            // A zero cost passes whenever gold is not negative.
            if (Profile.Pilot.Gold >= costInGold)
            {
                // Analytics events are sent only for paid purchases.
                if (!isFree)
                {
                    StoreKitBinding.LogEvent("BuyUpgradeBonus");
                    StoreKitBinding.LogEvent(string.Format("BuyUpgradeBonusFor{0}", upgradeBonus));
                    StoreKitBinding.LogEvent(string.Format("BuyUpgradeBonusFor{0}", durationInSeconds));
                }

                UpgradeBonusBase upgradeBonusInstalled = GetInstalledUpgradeBonus(upgradeBonus);

                var isUpgradeBonusFreeUsed = false;

                if (upgradeBonusInstalled != null)
                {
                    // The free-used flag is carried into the new entry, so once set it stays set
                    // across later purchases.
                    isUpgradeBonusFreeUsed = upgradeBonusInstalled.IsUpgradeBonusFreeUsed;

                    if (upgradeBonusInstalled.IsActive)
                    {
                        // Extends rather than resets: 7200 seconds left plus a one-day purchase
                        // gives 93600. An expired entry adds nothing.
                        durationInSeconds += upgradeBonusInstalled.SecondsLeft;
                    }

                    // The purchase replaces the first entry of this type instead of adding a new
                    // one beside it.
                    Profile.Pilot.UpgradeBonuses.Remove(upgradeBonusInstalled);
                }

                // Passing the current time as the stamp means no time is subtracted, so the new
                // bonus starts with the full duration.
                UpgradeBonusBase upgradeBonusNew = UpgradeBonusBase.GetInstance(upgradeBonus, durationInSeconds, DateTime.UtcNow);

                upgradeBonusNew.IsUpgradeBonusFreeUsed = isFree || isUpgradeBonusFreeUsed;

                Profile.Pilot.UpgradeBonuses.Add(upgradeBonusNew);

                Profile.Pilot.Gold -= costInGold;
            }
            else
            {
                // Nothing changes on the profile; only the not-enough-money message is shown with
                // the cost.
                Draw.ShowNotEnoughMoneyMessage(new object[] { true, costInGold });
            }
        }

        private static UpgradeBonusBase GetInstalledUpgradeBonus(UpgradeBonus upgradeBonus)
        {
            // First match by type, or null when the pilot has none.
            return Profile.Pilot.UpgradeBonuses.FirstOrDefault(bonus => bonus.UpgradeBonus == upgradeBonus);
        }
    }
}

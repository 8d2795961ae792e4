/*
 * Prices and formats the game's two currencies, silver and gold. Fuel, repair and upgrade costs
 * derive from the helicopter model's base silver cost and the pilot's state, the exchange methods
 * convert between the currencies, and the string helpers format amounts and durations for display.
 * Several members read Profile.Pilot, so they need a pilot to be loaded.
 */
using System;
using Assets.Resources.Objects.Helicopters.Scripts;
using Assets.Resources.Objects.Helicopters.Scripts.Info;
using Assets.Scripts.Localization;
using UnityEngine;

public static class MoneyHelper
{
    public const int CostOfFuelForOneHourInGold = 150;

    public const int CostOfFuelUpgradeInGold = 400;

    public const int GoldSilverExchangeRateMax = 10000;

    public const int GoldSilverExchangeRateMin = 5000;

    public static float MoneyBackPercentage
    {
        get { return Profile.Pilot.Helicopter.Wear; }
    }

    public static bool CanMakePurchase
    {
        // False on the two listed devices and on all PC and web builds.
        get { return Version.Device != Device.KindleFire && Version.Device != Device.AndroidSamsung && !Version.IsPc && !Version.IsWeb; }
    }

    public static int GetCostInGoldOfRefuel()
    {
        var fuel = Profile.Pilot.MaxFuelLevel - Profile.Pilot.FuelLevel;

        // Missing fuel is multiplied by 150 / 3600 and rounded up, so any shortfall costs at least
        // 1 gold: 1 missing gives 1, and 3600 missing gives 150.
        return Mathf.CeilToInt(fuel * (CostOfFuelForOneHourInGold / (float)3600));
    }

    public static int GoldToSilverExchange(int gold)
    {
        // The rate grows linearly with the amount, so larger trades get more silver per gold: 50
        // gold gives a rate of about 5000 and 250,000 silver, while 100 gold gives about 5263 and
        // 526,315, stored as 526,000 because the result is rounded down to whole thousands.
        var rate = GoldSilverExchangeRateMin * (float)gold / 950 - 263.1579f + GoldSilverExchangeRateMin;
        var silver = Mathf.RoundToInt(gold * rate);

        return (silver / 1000) * 1000;
    }

    public static int SilverToGoldExchange(int silver)
    {
        // Integer division truncates: 19,999 silver gives 1 gold, and anything under 10,000 gives
        // 0.
        return silver / GoldSilverExchangeRateMax;
    }

    public static int GetCostOfAllUpgradesForCurrentPilot()
    {
        var cost = 0;

        foreach (HelicopterUpgradeType helicopterUpgradeType in Enum.GetValues(typeof(HelicopterUpgradeType)))
        {
            cost += GetCostOfAllUpgradesForCurrentPilotForUpgradeType(helicopterUpgradeType);
        }

        return cost;
    }

    public static int GetCostOfAllUpgradesForCurrentPilotForUpgradeType(HelicopterUpgradeType helicopterUpgradeType)
    {
        var cost = 0;

        // A level includes the costs of all levels below it, in silver, and level 3 counts at half
        // its price; levels other than 1 to 3 add nothing. For example, Speed at level 2 on a
        // 200,000 base totals 42,000 + 32,000 = 74,000.
        switch (UpgradeHelper.GetUpgradeLevel(helicopterUpgradeType))
        {
            case HelicopterUpgradeLevel.Level3:
                cost += Mathf.RoundToInt(GetCostOfUpgrade(Profile.Pilot.HelicopterModelType, helicopterUpgradeType, HelicopterUpgradeLevel.Level3, false) * 0.5f);
                cost += GetCostOfUpgrade(Profile.Pilot.HelicopterModelType, helicopterUpgradeType, HelicopterUpgradeLevel.Level2, false);
                cost += GetCostOfUpgrade(Profile.Pilot.HelicopterModelType, helicopterUpgradeType, HelicopterUpgradeLevel.Level1, false);
                break;

            case HelicopterUpgradeLevel.Level2:
                cost += GetCostOfUpgrade(Profile.Pilot.HelicopterModelType, helicopterUpgradeType, HelicopterUpgradeLevel.Level2, false);
                cost += GetCostOfUpgrade(Profile.Pilot.HelicopterModelType, helicopterUpgradeType, HelicopterUpgradeLevel.Level1, false);
                break;

            case HelicopterUpgradeLevel.Level1:
                cost += GetCostOfUpgrade(Profile.Pilot.HelicopterModelType, helicopterUpgradeType, HelicopterUpgradeLevel.Level1, false);
                break;
        }

        return cost;
    }

    public static int GetCostOfRepair()
    {
        var cost = HelicopterModelTypeDataFactory.GetHelicopterModelTypeData(Profile.Pilot.HelicopterModelType).CostInSilver;

        // Scales the base silver cost by 1 − Wear, truncates it, then rounds up to the next
        // multiple of 100: a base of 50,000 with wear 0.3333 gives 33,335 and then 33,400.
        return ((int)(cost * (1 - Profile.Pilot.Helicopter.Wear)) + 99) / 100 * 100;
    }

    public static int GetCostOfUpgrade(HelicopterModelType helicopterModelType, HelicopterUpgradeType helicopterUpgradeType, HelicopterUpgradeLevel helicopterUpgradeLevel, bool convertToGoldIfNeeded = false)
    {
        float cost;
        var helicopterModelBaseCost = HelicopterModelTypeDataFactory.GetHelicopterModelTypeData(helicopterModelType).CostInSilver;

        // Each upgrade type has its own fractions of the model's base silver cost for levels 1 to
        // 3. Each product is truncated to a whole number, and unknown types or levels cost 0.
        switch (helicopterUpgradeType)
        {
            case HelicopterUpgradeType.Speed:
                switch (helicopterUpgradeLevel)
                {
                    case HelicopterUpgradeLevel.Level1:
                        cost = (int)(helicopterModelBaseCost * 0.16f);
                        break;
                    case HelicopterUpgradeLevel.Level2:
                        cost = (int)(helicopterModelBaseCost * 0.21f);
                        break;
                    case HelicopterUpgradeLevel.Level3:
                        cost = (int)(helicopterModelBaseCost * 0.47f);
                        break;
                    default:
                        cost = 0;
                        break;
                }

                break;

            case HelicopterUpgradeType.Strength:
                switch (helicopterUpgradeLevel)
                {
                    case HelicopterUpgradeLevel.Level1:
                        cost = (int)(helicopterModelBaseCost * 0.11f);
                        break;
                    case HelicopterUpgradeLevel.Level2:
                        cost = (int)(helicopterModelBaseCost * 0.14f);
                        break;
                    case HelicopterUpgradeLevel.Level3:
                        cost = (int)(helicopterModelBaseCost * 0.32f);
                        break;
                    default:
                        cost = 0;
                        break;
                }

                break;

            case HelicopterUpgradeType.Bullet:
                switch (helicopterUpgradeLevel)
                {
                    case HelicopterUpgradeLevel.Level1:
                        cost = (int)(helicopterModelBaseCost * 0.05f);
                        break;
                    case HelicopterUpgradeLevel.Level2:
                        cost = (int)(helicopterModelBaseCost * 0.07f);
                        break;
                    case HelicopterUpgradeLevel.Level3:
                        cost = (int)(helicopterModelBaseCost * 0.16f);
                        break;
                    default:
                        cost = 0;
                        break;
                }

                break;

            case HelicopterUpgradeType.Rocket:
                switch (helicopterUpgradeLevel)
                {
                    case HelicopterUpgradeLevel.Level1:
                        cost = (int)(helicopterModelBaseCost * 0.08f);
                        break;
                    case HelicopterUpgradeLevel.Level2:
                        cost = (int)(helicopterModelBaseCost * 0.11f);
                        break;
                    case HelicopterUpgradeLevel.Level3:
                        cost = (int)(helicopterModelBaseCost * 0.24f);
                        break;
                    default:
                        cost = 0;
                        break;
                }

                break;

            case HelicopterUpgradeType.AutoAimingRocket:
                switch (helicopterUpgradeLevel)
                {
                    case HelicopterUpgradeLevel.Level1:
                        cost = (int)(helicopterModelBaseCost * 0.11f);
                        break;
                    case HelicopterUpgradeLevel.Level2:
                        cost = (int)(helicopterModelBaseCost * 0.14f);
                        break;
                    case HelicopterUpgradeLevel.Level3:
                        cost = (int)(helicopterModelBaseCost * 0.32f);
                        break;
                    default:
                        cost = 0;
                        break;
                }

                break;

            default:
                cost = 0;
                break;
        }

        var roundTo = 100;

        // Only a level 3 price with convertToGoldIfNeeded is turned into gold, by dividing by
        // 10,000 and rounding to whole units; every other price is rounded to the nearest 100
        // silver. For example, Speed level 3 on a 200,000 base is 94,000 silver, or 9 gold when
        // converted.
        if (helicopterUpgradeLevel == HelicopterUpgradeLevel.Level3 && convertToGoldIfNeeded)
        {
            cost /= 10000;
            roundTo = 1;
        }

        return Mathf.RoundToInt(cost / roundTo) * roundTo;
    }

    public static string GetFormattedMoneyString(this int money)
    {
        // The sign is removed for grouping and put back in front at the end.
        var isNegative = money < 0;
        money = Mathf.Abs(money);

        // Splits the amount into three-digit groups, zero-padding the inner groups but not the
        // leading one: 1234567 gives "1,234,567", 5007 gives "5,007", and -42 gives "-42".
        var singles = money % 1000;
        var thousands = (money % 1000000) / 1000;
        var millions = money / 1000000;

        var text = string.Empty;
        var coma = ",";

        if (millions != 0)
        {
            text = millions + coma + thousands.ToString("D3") + coma + singles.ToString("D3");
        }
        else if (thousands != 0)
        {
            text = thousands + coma + singles.ToString("D3");
        }
        else
        {
            text = singles.ToString();
        }

        if (isNegative)
        {
            text = text.Insert(0, "-");
        }

        return text;
    }

    public static string GetFormattedMoneyString(int money, bool isSilver)
    {
        var s = GetFormattedMoneyString(money);

        // Appends a space and the localized currency name in lower case.
        return isSilver ? s + " " + LocalizationManager.ToLocalizedString(LocalizationKey.Silver).ToLower() : s + " " + LocalizationManager.ToLocalizedString(LocalizationKey.Gold).ToLower();
    }

    public static string GetFormattedTimeHourMinutesString(this int seconds, bool drawLetters = false, bool drawDays = false, bool onlyHours = false)
    {
        // Leftover seconds are dropped. For example, 93,784 seconds gives 26 total hours, hour of
        // day 2, minute 3 and day 1, so the default result is 26:03, with drawDays it is 1:02:03,
        // and with onlyHours it is just 26.
        var minutes = seconds / 60;
        var hours = minutes / 60;
        var minute = minutes % 60;
        var hour = hours % 24;
        var day = hours / 24;

        if (onlyHours)
        {
            return hours + (drawLetters ? LocalizationManager.ToLocalizedString(LocalizationKey.Hours) : string.Empty);
        }

        // With letters, the localized hours word and a space replace the colon.
        var colon = drawLetters ? LocalizationManager.ToLocalizedString(LocalizationKey.Hours) + " " : ":";

        string min;

        min = hours + colon + minute.ToString("D2") + (drawLetters ? LocalizationManager.ToLocalizedString(LocalizationKey.Minutes) : string.Empty);

        // Without drawDays, or under one day, hours are shown as a total that can exceed 23.
        if (!drawDays || day == 0)
        {
            return min;
        }

        return day + (drawLetters ? LocalizationManager.ToLocalizedString(LocalizationKey.Days) + " " : ":") + hour.ToString("D2") + colon + minute.ToString("D2") + (drawLetters ? LocalizationManager.ToLocalizedString(LocalizationKey.Minutes) : string.Empty);
    }

    public static bool IsEnoughMoneyToBuyHelicopter(HelicopterModelType helicopterModelType)
    {
        // Gold-priced models are checked against the pilot's gold and all others against money,
        // both against the model's Cost.
        var isGold = HelicopterModelTypeDataFactory.GetHelicopterModelTypeData(helicopterModelType).IsGold;

        if (isGold)
        {
            return Profile.Pilot.Gold >= HelicopterModelTypeDataFactory.GetHelicopterModelTypeData(helicopterModelType).Cost;
        }

        return Profile.Pilot.Money >= HelicopterModelTypeDataFactory.GetHelicopterModelTypeData(helicopterModelType).Cost;
    }
}

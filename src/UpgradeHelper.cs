/*
 * Buys, sells, prices and describes helicopter upgrades for the pilot in the current profile.
 * Installed upgrades are UpgradeData entries in Profile.Pilot.Helicopter.Upgrades: BuyUpgrade
 * appends one, GetUpgradeLevel and Upgrade read the last entry that matches a type, and a sale
 * lowers that entry's level in place. Level3 is bought with Gold and lower levels with Money, and
 * IsEnoughMoneyToBuyUpgrade gates BuyUpgrade. A stat's value is the model's base value from
 * HelicopterModelTypeDataFactory plus a per-level bonus from the helper for each upgrade type, and
 * each switch-based lookup throws ArgumentException for a value it has no case for.
 */
using System;
using Assets.Resources.Objects.Helicopters.Scripts;
using Assets.Resources.Objects.Helicopters.Scripts.Info;
using Assets.Scripts.Localization;
using Assets.Scripts.World.Players.PilotData;
using UnityEngine;

public static class UpgradeHelper
{
    /// <summary>
    /// Charges for one upgrade level and records it. The affordability check works out the same
    /// cost again. The price then comes off Gold for Level3 or off Money otherwise, a new entry is
    /// appended, and the profile is synchronized. When funds are short, nothing changes and false
    /// is returned. The level is recorded as passed in; this method does not check that it is the
    /// next level.
    /// </summary>
    public static bool BuyUpgrade(HelicopterUpgradeType helicopterUpgradeType, HelicopterUpgradeLevel helicopterUpgradeLevel)
    {
        bool boughtUpgrades = false;
        var costOfUpgrade = MoneyHelper.GetCostOfUpgrade(Profile.Pilot.Helicopter.HelicopterModelType, helicopterUpgradeType, helicopterUpgradeLevel, true);
        // Level3 is the only level priced in Gold.
        bool isGoldUpgrade = helicopterUpgradeLevel == HelicopterUpgradeLevel.Level3;

        if (IsEnoughMoneyToBuyUpgrade(helicopterUpgradeType, helicopterUpgradeLevel))
        {
            boughtUpgrades = true;
            if (isGoldUpgrade)
            {
                StoreKitBinding.LogEvent("BuyUpgradeForGold");
                Profile.Pilot.Gold -= costOfUpgrade;
            }
            else
            {
                StoreKitBinding.LogEvent("BuyUpgradeForSilver");
                Profile.Pilot.Money -= costOfUpgrade;
            }

            // Appends rather than updating an existing entry; lookups take the last entry for the
            // type, so the newest purchase defines the installed level.
            Profile.Pilot.Helicopter.Upgrades.Add(new UpgradeData(helicopterUpgradeType, helicopterUpgradeLevel));
            Profile.SynchronizeWithPlayerPrefs(false);
        }
        return boughtUpgrades;
    }

    /// <summary>
    /// Display name of an upgrade type; Speed is shown with the Control label.
    /// </summary>
    public static string GetNameForUpgradeType(HelicopterUpgradeType helicopterUpgradeType)
    {
        string upgradeName;
        switch (helicopterUpgradeType)
        {
            case HelicopterUpgradeType.Speed:
                upgradeName = LocalizationManager.ToLocalizedString(LocalizationKey.Control);
                break;
            case HelicopterUpgradeType.Strength:
                upgradeName = LocalizationManager.ToLocalizedString(LocalizationKey.Strength);
                break;
            case HelicopterUpgradeType.Bullet:
                upgradeName = LocalizationManager.ToLocalizedString(LocalizationKey.Bullet);
                break;
            case HelicopterUpgradeType.Rocket:
                upgradeName = LocalizationManager.ToLocalizedString(LocalizationKey.Rocket);
                break;
            case HelicopterUpgradeType.AutoAimingRocket:
                upgradeName = LocalizationManager.ToLocalizedString(LocalizationKey.AutoLock);
                break;
            default:
                throw new ArgumentException("helicopter upgrade is not supported: " + helicopterUpgradeType);
        }
        return upgradeName;
    }

    /// <summary>
    /// Same as GetNameForUpgradeType, except that the three weapon types use their damage labels,
    /// which name the stat the upgrade changes.
    /// </summary>
    public static string GetNameForUpgradeTypeParameter(HelicopterUpgradeType helicopterUpgradeType)
    {
        string upgradeNameParameter;

        switch (helicopterUpgradeType)
        {
            case HelicopterUpgradeType.Speed:
                upgradeNameParameter = LocalizationManager.ToLocalizedString(LocalizationKey.Control);
                break;
            case HelicopterUpgradeType.Strength:
                upgradeNameParameter = LocalizationManager.ToLocalizedString(LocalizationKey.Strength);
                break;
            case HelicopterUpgradeType.Bullet:
                upgradeNameParameter = LocalizationManager.ToLocalizedString(LocalizationKey.BulletDamage);
                break;
            case HelicopterUpgradeType.Rocket:
                upgradeNameParameter = LocalizationManager.ToLocalizedString(LocalizationKey.RocketDamage);
                break;
            case HelicopterUpgradeType.AutoAimingRocket:
                upgradeNameParameter = LocalizationManager.ToLocalizedString(LocalizationKey.AutoLockDamage);
                break;
            default:
                throw new ArgumentException("helicopter upgrade is not supported: " + helicopterUpgradeType);
        }
        return upgradeNameParameter;
    }

    /// <summary>
    /// Steps up one level and wraps Level3 back to WithoutUpgrade, so a caller asking for the next
    /// level at the top gets WithoutUpgrade.
    /// </summary>
    public static HelicopterUpgradeLevel GetNextUpgradeLevel(HelicopterUpgradeLevel helicopterUpgradeLevel)
    {
        HelicopterUpgradeLevel nextHelicopterUpgradeLevel;

        switch (helicopterUpgradeLevel)
        {
            case HelicopterUpgradeLevel.WithoutUpgrade:
                nextHelicopterUpgradeLevel = HelicopterUpgradeLevel.Level1;
                break;
            case HelicopterUpgradeLevel.Level1:
                nextHelicopterUpgradeLevel = HelicopterUpgradeLevel.Level2;
                break;
            case HelicopterUpgradeLevel.Level2:
                nextHelicopterUpgradeLevel = HelicopterUpgradeLevel.Level3;
                break;
            case HelicopterUpgradeLevel.Level3:
                nextHelicopterUpgradeLevel = HelicopterUpgradeLevel.WithoutUpgrade;
                break;
            default:
                throw new ArgumentException("helicopter upgrade is not supported: " + helicopterUpgradeLevel);
        }
        return nextHelicopterUpgradeLevel;
    }

    /// <summary>
    /// The star count equals the level number, 0 to 3.
    /// </summary>
    public static int GetNumberOfStarsForUpgradeLevel(HelicopterUpgradeLevel helicopterUpgradeLevel)
    {
        int numberOfStars;
        switch (helicopterUpgradeLevel)
        {
            case HelicopterUpgradeLevel.WithoutUpgrade:
                numberOfStars = 0;
                break;
            case HelicopterUpgradeLevel.Level1:
                numberOfStars = 1;
                break;
            case HelicopterUpgradeLevel.Level2:
                numberOfStars = 2;
                break;
            case HelicopterUpgradeLevel.Level3:
                numberOfStars = 3;
                break;
            default:
                throw new ArgumentException("helicopter upgrade is not supported: " + helicopterUpgradeLevel);
        }
        return numberOfStars;
    }

    /// <summary>
    /// Bonus a level adds on top of the model's base stat. Each upgrade type delegates to its own
    /// helper, which holds the numbers per model and level.
    /// </summary>
    public static int GetParameterAdditionalValue(HelicopterModelType helicopterModelType, HelicopterUpgradeType helicopterUpgradeType, HelicopterUpgradeLevel helicopterUpgradeLevel)
    {
        int parameterValue;
        switch (helicopterUpgradeType)
        {
            case HelicopterUpgradeType.Speed:
                parameterValue = SpeedHelper.GetAdditionalValueForHelicopterUpgradeLevel(helicopterModelType, helicopterUpgradeLevel);
                break;
            case HelicopterUpgradeType.Strength:
                parameterValue = HitPointsHelper.GetAdditionalValueForHelicopterUpgradeLevel(helicopterModelType, helicopterUpgradeLevel);
                break;
            case HelicopterUpgradeType.Bullet:
                parameterValue = BulletHelper.GetAdditionalValueForHelicopterUpgradeLevel(helicopterModelType, helicopterUpgradeLevel);
                break;
            case HelicopterUpgradeType.Rocket:
                parameterValue = RocketHelper.GetAdditionalValueForHelicopterUpgradeLevel(helicopterModelType, helicopterUpgradeLevel);
                break;
            case HelicopterUpgradeType.AutoAimingRocket:
                parameterValue = AutoAimingRocketHelper.GetAdditionalValueForHelicopterUpgradeLevel(helicopterModelType, helicopterUpgradeLevel);
                break;
            default:
                throw new ArgumentException("HelicopterUpgradeType is not supported: " + helicopterUpgradeType);

        }
        return parameterValue;
    }

    public static int GetParameterAdditionlaValue(HelicopterUpgradeType helicopterUpgradeType)
    {
        var currentHelicopterModelType = Profile.Pilot.HelicopterModelType;
        var currentHelicopterUpgradeLevel = GetUpgradeLevel(helicopterUpgradeType);
        // Gain from buying the next level of this type on the current helicopter: the next-level
        // bonus minus the current-level bonus, e.g. bonuses of 10 at Level1 and 25 at Level2 give
        // 15. At Level3 the next level wraps to WithoutUpgrade, so the result is the
        // WithoutUpgrade bonus minus the Level3 bonus.
        return GetParameterAdditionalValue(currentHelicopterModelType, helicopterUpgradeType, GetNextUpgradeLevel(currentHelicopterUpgradeLevel)) - GetParameterAdditionalValue(currentHelicopterModelType, helicopterUpgradeType, currentHelicopterUpgradeLevel);
    }

    /// <summary>
    /// Base stat of a model before any upgrade, read from its model type data, with one field per
    /// upgrade type.
    /// </summary>
    public static int GetParameterInitialValue(HelicopterModelType helicopterModelType, HelicopterUpgradeType helicopterUpgradeType)
    {
        var helicopterModelTypeData = HelicopterModelTypeDataFactory.GetHelicopterModelTypeData(helicopterModelType);

        int parameterValue;
        switch (helicopterUpgradeType)
        {
            case HelicopterUpgradeType.Speed:
                parameterValue = helicopterModelTypeData.MaxSpeed;
                break;
            case HelicopterUpgradeType.Strength:
                parameterValue = helicopterModelTypeData.MaxHitPoints;
                break;
            case HelicopterUpgradeType.Bullet:
                parameterValue = helicopterModelTypeData.BulletDamage;
                break;
            case HelicopterUpgradeType.Rocket:
                parameterValue = helicopterModelTypeData.RocketDamage;
                break;
            case HelicopterUpgradeType.AutoAimingRocket:
                parameterValue = helicopterModelTypeData.AutoAimingRocketDamage;
                break;
            default:
                throw new ArgumentException("HelicopterUpgradeType is not supported: " + helicopterUpgradeType);

        }
        return parameterValue;
    }

    /// <summary>
    /// Upper bound for a stat, taken from each helper's MaxValue; it does not depend on the model.
    /// </summary>
    public static int GetParameterMaxValue(HelicopterUpgradeType helicopterUpgradeType)
    {
        int maxParameterValue;
        switch (helicopterUpgradeType)
        {
            case HelicopterUpgradeType.Speed:
                maxParameterValue = SpeedHelper.MaxValue;
                break;
            case HelicopterUpgradeType.Strength:
                maxParameterValue = HitPointsHelper.MaxValue;
                break;
            case HelicopterUpgradeType.Bullet:
                maxParameterValue = BulletHelper.MaxValue;
                break;
            case HelicopterUpgradeType.Rocket:
                maxParameterValue = RocketHelper.MaxValue;
                break;
            case HelicopterUpgradeType.AutoAimingRocket:
                maxParameterValue = AutoAimingRocketHelper.MaxValue;
                break;
            default:
                throw new ArgumentException("HelicopterUpgradeType is not supported: " + helicopterUpgradeType);
        }
        return maxParameterValue;
    }

    public static int GetParameterValue(HelicopterModelType helicopterModelType, HelicopterUpgradeType helicopterUpgradeType, HelicopterUpgradeLevel helicopterUpgradeLevel)
    {
        // The total stat at a level is the base plus the bonus, e.g. a base of 100 with a Level2
        // bonus of 25 gives 125.
        return GetParameterInitialValue(helicopterModelType, helicopterUpgradeType) + GetParameterAdditionalValue(helicopterModelType, helicopterUpgradeType, helicopterUpgradeLevel);
    }

    /// <summary>
    /// Same sum as GetParameterValue, with the model and installed level taken from the current
    /// pilot.
    /// </summary>
    public static int GetParameterValueForCurrentHelicopter(HelicopterUpgradeType helicopterUpgradeType)
    {
        var currentHelicopterModelType = Profile.Pilot.HelicopterModelType;
        var currentHelicopterUpgradeLevel = GetUpgradeLevel(helicopterUpgradeType);
        return GetParameterInitialValue(currentHelicopterModelType, helicopterUpgradeType) + GetParameterAdditionalValue(currentHelicopterModelType, helicopterUpgradeType, currentHelicopterUpgradeLevel);
    }

    /// <summary>
    /// Icon for each upgrade type, taken from the main menu's texture set, so
    /// GuiMenuManager.Instance must exist; rank badges come from CommonGameObject instead.
    /// </summary>
    public static Texture GetTextureForUpgradeType(HelicopterUpgradeType helicopterUpgradeType)
    {
        Texture textureOfUpgradeType;

        switch (helicopterUpgradeType)
        {
            case HelicopterUpgradeType.Speed:
                textureOfUpgradeType = GuiMenuManager.Instance.MainMenuTextures["GUI/Textures/Menu3/MenuUpgradeControl"];
                break;
            case HelicopterUpgradeType.Strength:
                textureOfUpgradeType = GuiMenuManager.Instance.MainMenuTextures["GUI/Textures/Menu3/MenuUpgradeArmor"];
                break;
            case HelicopterUpgradeType.Bullet:
                textureOfUpgradeType = GuiMenuManager.Instance.MainMenuTextures["GUI/Textures/Menu3/MenuUpgradeGun"];
                break;
            case HelicopterUpgradeType.Rocket:
                textureOfUpgradeType = GuiMenuManager.Instance.MainMenuTextures["GUI/Textures/Menu3/MenuUpgradeRocket"];
                break;
            case HelicopterUpgradeType.AutoAimingRocket:
                textureOfUpgradeType = GuiMenuManager.Instance.MainMenuTextures["GUI/Textures/Menu3/MenuUpgradeAutoLock"];
                break;
            default:
                throw new ArgumentException("helicopter upgrade is not supported: " + helicopterUpgradeType);
        }
        return textureOfUpgradeType;
    }

    /// <summary>
    /// Scans every entry and keeps overwriting, so the last matching entry wins; with no entry for
    /// the type the result is WithoutUpgrade.
    /// </summary>
    public static HelicopterUpgradeLevel GetUpgradeLevel(HelicopterUpgradeType helicopterUpgradeType)
    {
        var helicopterUpgradeLevel = HelicopterUpgradeLevel.WithoutUpgrade;
        foreach (var upgrade in Profile.Pilot.Helicopter.Upgrades)
        {
            if (upgrade.UpgradeType == helicopterUpgradeType)
            {
                helicopterUpgradeLevel = upgrade.UpgradeLevel;
            }
        }
        return helicopterUpgradeLevel;
    }

    /// <summary>
    /// Level3 is checked against Gold and every other level against Money; isGoldUpgrade picks
    /// exactly one of the two checks, so the other currency never counts. A balance equal to the
    /// cost is enough.
    /// </summary>
    public static bool IsEnoughMoneyToBuyUpgrade(HelicopterUpgradeType helicopterUpgradeType, HelicopterUpgradeLevel helicopterUpgradeLevel)
    {
        bool isEnoughMoneyToBuyUpgrade = false;
        int costOfUpgrade = MoneyHelper.GetCostOfUpgrade(Profile.Pilot.Helicopter.HelicopterModelType, helicopterUpgradeType, helicopterUpgradeLevel, true);
        bool isGoldUpgrade = helicopterUpgradeLevel == HelicopterUpgradeLevel.Level3;
        if (Profile.Pilot.Money >= costOfUpgrade && !isGoldUpgrade)
        {
            isEnoughMoneyToBuyUpgrade = true;
        }
        if (Profile.Pilot.Gold >= costOfUpgrade && isGoldUpgrade)
        {
            isEnoughMoneyToBuyUpgrade = true;
        }
        return isEnoughMoneyToBuyUpgrade;
    }

    public static void SellAllUpgrades()
    {
        // Removes installed upgrades by offering each type a sale at each enum level, in
        // Enum.GetValues order. The condition reads the stored level again on each pass because
        // every sale lowers it. The level passed to the sale is the loop level, so the stored
        // level drops to one value below it, and the refund covers every level removed in that
        // step. The sale ignores the WithoutUpgrade pass.
        foreach (HelicopterUpgradeType helicopterUpgradeType in Enum.GetValues(typeof(HelicopterUpgradeType)))
        {
            foreach (HelicopterUpgradeLevel helicopterUpgradeLevel in Enum.GetValues(typeof(HelicopterUpgradeLevel)))
            {
                if (GetUpgradeLevel(helicopterUpgradeType) >= helicopterUpgradeLevel)
                {
                    SellHelicopterUpgradeForCurrentPilot(helicopterUpgradeLevel, helicopterUpgradeType);
                }
            }
        }
    }

    /// <summary>
    /// Sets the type's stored level to the enum value one below the level passed in and refunds
    /// part of the cost that this removes. The helicopter must already have an entry for the type,
    /// because Upgrade returns null when none matches. Passing WithoutUpgrade does nothing and
    /// returns false.
    /// </summary>
    public static bool SellHelicopterUpgradeForCurrentPilot(HelicopterUpgradeLevel currentHelicopterUpgradeLevel, HelicopterUpgradeType helicopterUpgradeType)
    {
        var isUpgradeSaled = false;
        if (currentHelicopterUpgradeLevel != HelicopterUpgradeLevel.WithoutUpgrade)
        {
            // The refund is based on the cost of the levels removed by this sale: the cost of all
            // upgrades bought for this type before the sale, minus the cost remaining after it.
            var priceOfAllUpgradesBeforeSale = MoneyHelper.GetCostOfAllUpgradesForCurrentPilotForUpgradeType(helicopterUpgradeType);

            isUpgradeSaled = true;

            // The cost snapshot above must be taken before this change; taken afterwards, the
            // difference would be zero.
            Upgrade(helicopterUpgradeType).UpgradeLevel = (currentHelicopterUpgradeLevel - 1);

            var priceOfUpgrade = priceOfAllUpgradesBeforeSale - MoneyHelper.GetCostOfAllUpgradesForCurrentPilotForUpgradeType(helicopterUpgradeType);

            // The refund is the removed cost times MoneyBackPercentage, truncated by the int cast,
            // and it is always credited to Money.
            Profile.Pilot.Money += (int)(priceOfUpgrade * MoneyHelper.MoneyBackPercentage);
        }

        return isUpgradeSaled;

    }

    /// <summary>
    /// Returns the last entry that matches the type, or null if none does; UpgradeData is a
    /// reference type, so a caller changing the result changes the pilot's stored upgrade.
    /// </summary>
    private static UpgradeData Upgrade(HelicopterUpgradeType helicopterUpgradeType)
    {
        UpgradeData helicopterUpgrade = null;
        foreach (var upgrade in Profile.Pilot.Helicopter.Upgrades)
        {
            if (upgrade.UpgradeType == helicopterUpgradeType)
            {
                helicopterUpgrade = upgrade;
            }
        }
        return helicopterUpgrade;
    }
}

/*
 * Derives auto-aiming rocket damage from per-model data as base damage plus upgrade bonuses that
 * stack across levels. The full-damage method adds the base value to
 * GetAdditionalValueForHelicopterUpgradeLevel, and MaxValue scans every HelicopterModelType for
 * the largest fully upgraded total and keeps it in a static field. Every lookup goes through
 * HelicopterModelTypeDataFactory, so each enum member needs data there.
 */
using Assets.Resources.Objects.Helicopters.Scripts;
using Assets.Resources.Objects.Helicopters.Scripts.Info;
using System;

public static class AutoAimingRocketHelper
{
    /// <summary>
    /// Cached maximum shared by all callers; 0 means not yet computed.
    /// </summary>
    private static int maxValue;

    public static int MaxValue
    {
        get
        {
            // Because 0 is the not-computed marker, a maximum of 0 would cause the scan to run
            // again on every read.
            if (maxValue == 0)
            {
                // Enum.GetValues lists every declared member, so a model added to the enum joins
                // the scan without further changes.
                var helicopterModelTypes = Enum.GetValues(typeof(Assets.Resources.Objects.Helicopters.Scripts.HelicopterModelType));

                foreach (var helicopterModelType in helicopterModelTypes)
                {
                    HelicopterModelTypeDataBase helicopterModelData =
                    HelicopterModelTypeDataFactory.GetHelicopterModelTypeData((HelicopterModelType)helicopterModelType);

                    // Adds all three bonuses, the same sum as the Level3 case below, so the cached
                    // value is the fully upgraded damage; the base values alone are 85, 75 and 65.
                    var val = helicopterModelData.AutoAimingRocketDamage
                        + helicopterModelData.UpgradeAutoAimingRocketDamageLevel1
                        + helicopterModelData.UpgradeAutoAimingRocketDamageLevel2
                        + helicopterModelData.UpgradeAutoAimingRocketDamageLevel3;
                    if (val > maxValue)
                    {
                        maxValue = val;
                    }
                }
            }

            return maxValue;
        }
    }

    /// <summary>
    /// Bonuses are cumulative: Level2 returns the Level1 plus Level2 bonuses, Level3 returns all
    /// three, and any other level returns 0.
    /// </summary>
    public static int GetAdditionalValueForHelicopterUpgradeLevel(HelicopterModelType helicopterModelType, HelicopterUpgradeLevel helicopterUpgradeLevel)
    {
        int additionalValue;
        HelicopterModelTypeDataBase helicopterModelData = HelicopterModelTypeDataFactory.GetHelicopterModelTypeData(helicopterModelType);

        switch (helicopterUpgradeLevel)
        {
            case HelicopterUpgradeLevel.Level1:

                additionalValue = helicopterModelData.UpgradeAutoAimingRocketDamageLevel1;
                break;

            case HelicopterUpgradeLevel.Level2:

                additionalValue = helicopterModelData.UpgradeAutoAimingRocketDamageLevel1
                                  + helicopterModelData.UpgradeAutoAimingRocketDamageLevel2;
                break;

            case HelicopterUpgradeLevel.Level3:

                additionalValue = helicopterModelData.UpgradeAutoAimingRocketDamageLevel1
                                  + helicopterModelData.UpgradeAutoAimingRocketDamageLevel2
                                  + helicopterModelData.UpgradeAutoAimingRocketDamageLevel3;
                break;

            default:

                additionalValue = 0;
                break;
        }

        return additionalValue;
    }

    /// <summary>
    /// The model data is looked up here and again inside the helper call; for example, an AS 332 at
    /// Level1 gets 65 plus its Level1 bonus.
    /// </summary>
    public static int GetFullAutoAimingRocketDamageForHelicopterModelAndHelicopterUpgradeLevel(HelicopterModelType helicopterModelType, HelicopterUpgradeLevel helicopterUpgradeLevel)
    {
        HelicopterModelTypeDataBase helicopterModelData = HelicopterModelTypeDataFactory.GetHelicopterModelTypeData(helicopterModelType);
        return helicopterModelData.AutoAimingRocketDamage + GetAdditionalValueForHelicopterUpgradeLevel(helicopterModelType, helicopterUpgradeLevel);
    }
}

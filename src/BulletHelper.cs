/*
 * Derives bullet damage from per-model data as base damage plus stacking upgrade bonuses,
 * mirroring the auto-aiming rocket helper. MaxValue scans every HelicopterModelType once and keeps
 * the highest fully upgraded bullet damage in a static field, and the full-damage method adds the
 * model's base value to the cumulative bonus. All data comes from HelicopterModelTypeDataFactory,
 * which must cover every enum member.
 */
using System;
using Assets.Resources.Objects.Helicopters.Scripts;
using Assets.Resources.Objects.Helicopters.Scripts.Info;

public static class BulletHelper
{
    /// <summary>
    /// Cached maximum bullet damage; 0 means it has not been computed yet.
    /// </summary>
    private static int maxValue;

    public static int MaxValue
    {
        get
        {
            // A computed maximum of 0 could not be told apart from the not-computed state, so the
            // scan would then repeat on each read.
            if (maxValue == 0)
            {
                // Covers every declared model, so each one must have factory data or the scan
                // cannot finish.
                var helicopterModelTypes = Enum.GetValues(typeof(Assets.Resources.Objects.Helicopters.Scripts.HelicopterModelType));

                foreach (var helicopterModelType in helicopterModelTypes)
                {
                    HelicopterModelTypeDataBase helicopterModelData =
                    HelicopterModelTypeDataFactory.GetHelicopterModelTypeData((HelicopterModelType)helicopterModelType);

                    // Full Level3 total per model; the base values alone are 9 for the AH-64, 7
                    // for the AH-1W and 6 for the AS 332, and the upgrade bonuses decide the final
                    // maximum.
                    var val = helicopterModelData.BulletDamage
                        + helicopterModelData.UpgradeBulletDamageLevel1
                        + helicopterModelData.UpgradeBulletDamageLevel2
                        + helicopterModelData.UpgradeBulletDamageLevel3;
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
    /// Returns the bonus accumulated up to the given level, so Level3 includes the Level1 and
    /// Level2 bonuses; an unlisted level adds nothing.
    /// </summary>
    public static int GetAdditionalValueForHelicopterUpgradeLevel(HelicopterModelType helicopterModelType, HelicopterUpgradeLevel helicopterUpgradeLevel)
    {
        int additionalValue;
        HelicopterModelTypeDataBase helicopterModelData = HelicopterModelTypeDataFactory.GetHelicopterModelTypeData(helicopterModelType);

        switch (helicopterUpgradeLevel)
        {
            case HelicopterUpgradeLevel.Level1:

                additionalValue = helicopterModelData.UpgradeBulletDamageLevel1;
                break;

            case HelicopterUpgradeLevel.Level2:

                additionalValue = helicopterModelData.UpgradeBulletDamageLevel1
                                  + helicopterModelData.UpgradeBulletDamageLevel2;
                break;

            case HelicopterUpgradeLevel.Level3:

                additionalValue = helicopterModelData.UpgradeBulletDamageLevel1
                                  + helicopterModelData.UpgradeBulletDamageLevel2
                                  + helicopterModelData.UpgradeBulletDamageLevel3;
                break;

            default:

                additionalValue = 0;
                break;
        }

        return additionalValue;
    }

    /// <summary>
    /// Base bullet damage plus the cumulative bonus; for example, an AH-1W at Level2 gets 7 plus
    /// its Level1 and Level2 bonuses.
    /// </summary>
    public static int GetFullBulletDamageForHelicopterModelAndHelicopterUpgradeLevel(HelicopterModelType helicopterModelType, HelicopterUpgradeLevel helicopterUpgradeLevel)
    {
        HelicopterModelTypeDataBase helicopterModelData = HelicopterModelTypeDataFactory.GetHelicopterModelTypeData(helicopterModelType);
        return helicopterModelData.BulletDamage + GetAdditionalValueForHelicopterUpgradeLevel(helicopterModelType, helicopterUpgradeLevel);
    }
}

/*
 * Computes hit point totals from model data: the cumulative upgrade bonus for a level, a model's
 * total at a level, and a lazily cached maximum across all model types.
 */
using System;
using Assets.Resources.Objects.Helicopters.Scripts;
using Assets.Resources.Objects.Helicopters.Scripts.Info;

public static class HitPointsHelper
{
    /// <summary>
    /// Zero doubles as "not yet computed", so if every model's total were 0 or less the scan would
    /// repeat on every read.
    /// </summary>
    private static int maxValue;

    public static int MaxValue
    {
        get
        {
            if (maxValue == 0)
            {
                // Scans every enum value; a value without a factory case is counted with Md500
                // data.
                var allHelicopterModelTypes = Enum.GetValues(typeof(HelicopterModelType));
                foreach (HelicopterModelType helicopterModelType in allHelicopterModelTypes)
                {
                    var helicopterModelTypeData =
                        HelicopterModelTypeDataFactory.GetHelicopterModelTypeData(helicopterModelType);
                    // A model's ceiling is its base plus all three increments, e.g. 100 with the
                    // defaults 5, 5 and 10 gives 120.
                    var modelMaxValue = helicopterModelTypeData.MaxHitPoints +
                                        helicopterModelTypeData.UpgradeHitPointsLevel1 +
                                        helicopterModelTypeData.UpgradeHitPointsLevel2 +
                                        helicopterModelTypeData.UpgradeHitPointsLevel3;
                    if (modelMaxValue > maxValue)
                    {
                        maxValue = modelMaxValue;
                    }
                }
            }
            return maxValue;
        }
    }

    /// <summary>
    /// Cumulative: Level1 adds the first increment, Level2 the first two and Level3 all three, so
    /// the defaults give 5, 10 and 20. Any other level adds 0.
    /// </summary>
    public static int GetAdditionalValueForHelicopterUpgradeLevel(HelicopterModelType helicopterModelType,
        HelicopterUpgradeLevel helicopterUpgradeLevel)
    {
        int additionalValue;
        var helicopterModelTypeData =
            HelicopterModelTypeDataFactory.GetHelicopterModelTypeData(helicopterModelType);
        switch (helicopterUpgradeLevel)
        {
            case HelicopterUpgradeLevel.Level1:
                additionalValue = helicopterModelTypeData.UpgradeHitPointsLevel1;
                break;
            case HelicopterUpgradeLevel.Level2:
                additionalValue = helicopterModelTypeData.UpgradeHitPointsLevel1 +
                                  helicopterModelTypeData.UpgradeHitPointsLevel2;
                break;
            case HelicopterUpgradeLevel.Level3:
                additionalValue = helicopterModelTypeData.UpgradeHitPointsLevel1 +
                                  helicopterModelTypeData.UpgradeHitPointsLevel2 +
                                  helicopterModelTypeData.UpgradeHitPointsLevel3;
                break;
            default:
                additionalValue = 0;
                break;
        }
        return additionalValue;
    }

    /// <summary>
    /// Base hit points plus the cumulative bonus, e.g. base 100 at Level2 with defaults gives 110.
    /// </summary>
    public static int GetHitPointsForHelicopterModelAndHelicopterUpgradeLevelForStrength(
        HelicopterModelType helicopterModelType, HelicopterUpgradeLevel helicopterUpgradeLevel)
    {
        var helicopterModelTypeData = HelicopterModelTypeDataFactory.GetHelicopterModelTypeData(helicopterModelType);
        return helicopterModelTypeData.MaxHitPoints + GetAdditionalValueForHelicopterUpgradeLevel(helicopterModelType, helicopterUpgradeLevel);
    }
}

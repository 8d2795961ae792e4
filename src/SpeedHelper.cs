/*
 * Computes speed totals from model data: the cumulative upgrade bonus for a level, a model's speed
 * at a level, and a lazily cached maximum over all model types.
 */
using System;
using Assets.Resources.Objects.Helicopters.Scripts;
using Assets.Resources.Objects.Helicopters.Scripts.Info;

public static class SpeedHelper
{
    /// <summary>
    /// Zero is the "not computed" marker, so a maximum of 0 or below would be recomputed on each
    /// read.
    /// </summary>
    private static int maxValue;

    public static int MaxValue
    {
        get
        {
            if (maxValue == 0)
            {
                // Iterates every enum value; values without a factory case count with Md500 data.
                var allHelicopterModelTypes = Enum.GetValues(typeof(HelicopterModelType));
                foreach (HelicopterModelType helicopterModelType in allHelicopterModelTypes)
                {
                    var helicopterModelTypeData =
                        HelicopterModelTypeDataFactory.GetHelicopterModelTypeData(helicopterModelType);
                    // Base speed plus all three increments, e.g. 150 with the defaults 5, 5 and 10
                    // gives 170.
                    var modelMaxValue = helicopterModelTypeData.MaxSpeed +
                                        helicopterModelTypeData.UpgradeSpeedLevel1 +
                                        helicopterModelTypeData.UpgradeSpeedLevel2 +
                                        helicopterModelTypeData.UpgradeSpeedLevel3;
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
    /// Cumulative: Level1 gives 5, Level2 gives 10 and Level3 gives 20 with the defaults; any other
    /// level gives 0.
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
                additionalValue = helicopterModelTypeData.UpgradeSpeedLevel1;
                break;
            case HelicopterUpgradeLevel.Level2:
                additionalValue = helicopterModelTypeData.UpgradeSpeedLevel1 +
                                  helicopterModelTypeData.UpgradeSpeedLevel2;
                break;
            case HelicopterUpgradeLevel.Level3:
                additionalValue = helicopterModelTypeData.UpgradeSpeedLevel1 +
                                  helicopterModelTypeData.UpgradeSpeedLevel2 +
                                  helicopterModelTypeData.UpgradeSpeedLevel3;
                break;
            default:
                additionalValue = 0;
                break;
        }
        return additionalValue;
    }

    /// <summary>
    /// Base speed plus the cumulative bonus, e.g. 150 at Level3 with defaults gives 170.
    /// </summary>
    public static int GetSpeedForHelicopterModelAndHelicopterUpgradeLevelForSpeed(
        HelicopterModelType helicopterModelType, HelicopterUpgradeLevel helicopterUpgradeLevel)
    {
        var helicopterModelTypeData = HelicopterModelTypeDataFactory.GetHelicopterModelTypeData(helicopterModelType);
        return helicopterModelTypeData.MaxSpeed + GetAdditionalValueForHelicopterUpgradeLevel(helicopterModelType, helicopterUpgradeLevel);
    }
}

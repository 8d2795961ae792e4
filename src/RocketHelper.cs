/*
 * Computes rocket damage totals from model data: the cumulative upgrade bonus for a level, a
 * model's full damage at a level, and a lazily cached maximum across every model type.
 */
using System;
using Assets.Resources.Objects.Helicopters.Scripts;
using Assets.Resources.Objects.Helicopters.Scripts.Info;

public static class RocketHelper
{
    /// <summary>
    /// Zero marks "not yet computed", so the scan reruns on each read if no model's total is above
    /// 0.
    /// </summary>
    private static int maxValue;

    public static int MaxValue
    {
        get
        {
            if (maxValue == 0)
            {
                // Every enum value is scanned, and values without a factory case count as Md500
                // data.
                var allHelicopterModelTypes = Enum.GetValues(typeof(HelicopterModelType));
                foreach (HelicopterModelType helicopterModelType in allHelicopterModelTypes)
                {
                    var helicopterModelTypeData =
                        HelicopterModelTypeDataFactory.GetHelicopterModelTypeData(helicopterModelType);
                    // Base damage plus all three increments, e.g. base 20 with the defaults 2, 3
                    // and 5 gives 30.
                    var modelMaxValue = helicopterModelTypeData.RocketDamage +
                                        helicopterModelTypeData.UpgradeRocketDamageLevel1 +
                                        helicopterModelTypeData.UpgradeRocketDamageLevel2 +
                                        helicopterModelTypeData.UpgradeRocketDamageLevel3;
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
    /// Cumulative: Level1 adds 2, Level2 adds 2+3 = 5 and Level3 adds 10 with the defaults. Any
    /// other level adds 0.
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
                additionalValue = helicopterModelTypeData.UpgradeRocketDamageLevel1;
                break;
            case HelicopterUpgradeLevel.Level2:
                additionalValue = helicopterModelTypeData.UpgradeRocketDamageLevel1 +
                                  helicopterModelTypeData.UpgradeRocketDamageLevel2;
                break;
            case HelicopterUpgradeLevel.Level3:
                additionalValue = helicopterModelTypeData.UpgradeRocketDamageLevel1 +
                                  helicopterModelTypeData.UpgradeRocketDamageLevel2 +
                                  helicopterModelTypeData.UpgradeRocketDamageLevel3;
                break;
            default:
                additionalValue = 0;
                break;
        }
        return additionalValue;
    }

    /// <summary>
    /// Base rocket damage plus the cumulative bonus, e.g. base 20 at Level2 with defaults gives 25.
    /// </summary>
    public static int GetFullRocketDamageForHelicopterModelAndHelicopterUpgradeLevel(
        HelicopterModelType helicopterModelType, HelicopterUpgradeLevel helicopterUpgradeLevel)
    {
        var helicopterModelTypeData = HelicopterModelTypeDataFactory.GetHelicopterModelTypeData(helicopterModelType);
        return helicopterModelTypeData.RocketDamage +
               GetAdditionalValueForHelicopterUpgradeLevel(helicopterModelType, helicopterUpgradeLevel);
    }
}

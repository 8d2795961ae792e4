/*
 * Numbers purchasable products in two separate ranges: helicopters from 0 to 15 and timed boots
 * from 100 to 114, leaving a gap between them.
 */
namespace Assets.Scripts.Utils.Price
{
    /// <summary>
    /// Each boot kind takes three consecutive values in Day, Week, Month order, for Gesture,
    /// Repair, Shield, Silver and Xp; for example Repair spans 103 to 105 and Xp spans 112 to 114.
    /// </summary>
    public enum Product
    {
        // Helicopters
        HelicopterX2 = 0,
        HelicopterUh60 = 1,
        HelicopterUh1 = 2,
        HelicopterRah66 = 3,
        HelicopterPah2 = 4,
        HelicopterMi8 = 5,
        HelicopterMi28 = 6,
        HelicopterMi24 = 7,
        HelicopterKa58 = 8,
        HelicopterKa52 = 9,
        HelicopterKa50 = 10,
        HelicopterAt99 = 11,
        HelicopterAs332 = 12,
        HelicopterAh64 = 13,
        HelicopterAh1W = 14,
        HelicopterMd500 = 15,
        
        // Boots
        BootsGestureDay = 100,
        BootsGestureWeek = 101,
        BootsGestureMonth = 102,
        BootsRepairDay = 103,
        BootsRepairWeek = 104,
        BootsRepairMonth = 105,
        BootsShieldDay = 106,
        BootsShieldWeek = 107,
        BootsShieldMonth = 108,
        BootsSilverDay = 109,
        BootsSilverWeek = 110,
        BootsSilverMonth = 111,
        BootsXpDay = 112,
        BootsXpWeek = 113,
        BootsXpMonth = 114
    }
}

/*
 * Five bonus kinds, implicitly numbered 0 for Xp through 4 for Silver.
 */
namespace Assets.Scripts.World.Players.PilotData.UpgradeBonus
{
    public enum UpgradeBonus
    {
        Xp,
        Repair,
        Shield,
        Gesture,
        Silver
    }
}

/// <summary>
/// Lists upgrade tiers from WithoutUpgrade 0 to Level3 3, so a tier's numeric value equals its
/// level.
/// </summary>
public enum HelicopterUpgradeLevel
{
    WithoutUpgrade,
    Level1,
    Level2,
    Level3
}

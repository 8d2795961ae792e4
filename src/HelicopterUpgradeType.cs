/// <summary>
/// Lists five upgradeable helicopter properties: speed, strength, bullet, rocket and auto-aiming
/// rocket.
/// </summary>
public enum HelicopterUpgradeType
{
    Speed,
    Strength,
    Bullet,
    Rocket,
    AutoAimingRocket,
}

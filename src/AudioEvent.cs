/// <summary>
/// Sound triggers, grouped by the existing comments into firing, hits, explosions, pick-ups,
/// helicopter warnings and menu sounds. Numeric values follow declaration order from zero, so
/// inserting a member renumbers every later one.
/// </summary>
public enum AudioEvent
{
    //fire
    FireMachineGun,
    FireRocketWithTargeting,
    FireRocketWithoutTargeting,

    //hit
    HitVehicleWithBullet,
    HitVehicleWithRocket,
    HitObjectWithBullet,
    HitObjectWithRocket,
    HitWaterWithBullet,
    HitWaterWithRocket,

    //explosion
    ExplosionHelicopter,
    ExplosionObject,
    CollisionHelicopter,      

    //pick up
    PickUpHealth,
    PickUpWeapon,

    //helicopter
    AimIsBeenTargeting,
    AimIsTargeted,
    LowHealth,
    UnderAttack,

    //Menu 
    MenuClick,
    Ring,
    MissionComplete,
    MissionFailed,
    MoneyCounter
}

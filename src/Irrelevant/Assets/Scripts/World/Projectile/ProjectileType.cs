/*
 * Three projectile kinds, implicitly numbered 0 to 2 in declaration order.
 */
namespace Irrelevant.Assets.Scripts.World.Projectile
{
    public enum ProjectileType { Bullet, Rocket, RocketWithAutoAiming }
}

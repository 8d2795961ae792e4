/*
 * Handles colliders named "collider" and applies the shooter id and damage to the MissionObject
 * found above it. When PlayerFactory.IsMineHelicopter is true for the shooter id, it increments
 * the Profile.Pilot counter for the projectile type. It then plays the water rocket or bullet hit
 * sound at the impact point.
 */
using UnityEngine;

namespace Irrelevant.Assets.Scripts.HitUtils
{
    public class MissionObjectHit : HitBase
    {
        public override string ColiderName
        {
            get { return "collider"; }
        }

        public override void OnHit(RaycastHit raycastHit, ProjectileBase projectile)
        {
            // The MissionObject is read from the collider's direct parent transform, so the
            // collider must sit exactly one level below it.
            var missionObject = raycastHit.collider.transform.parent.GetComponent<MissionObject>();
            missionObject.Hit(projectile.PlayerId, projectile.Damage);

            if (PlayerFactory.IsMineHelicopter(projectile.PlayerId))
            {
                switch (projectile.Type)
                {
                    case Irrelevant.Assets.Scripts.World.Projectile.ProjectileType.Bullet:
                        Profile.Pilot.BulletHitCount++;
                    break;
                    case Irrelevant.Assets.Scripts.World.Projectile.ProjectileType.Rocket:
                        Profile.Pilot.RocketHitCount++;
                    break;
                    case Irrelevant.Assets.Scripts.World.Projectile.ProjectileType.RocketWithAutoAiming:
                        Profile.Pilot.AutoRocketHitCount++;
                    break;
                    // Projectile types other than the three listed are not counted.
                    default:
                    break;
                }
            }

            if (projectile.IsRocket)
            {
                AudioManager.Play(AudioEvent.HitWaterWithRocket, raycastHit.point);
            }
            else
            {
                AudioManager.Play(AudioEvent.HitWaterWithBullet, raycastHit.point);
            }
        }
    }
}

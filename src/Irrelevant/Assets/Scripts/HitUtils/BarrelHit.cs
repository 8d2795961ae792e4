/*
 * Handles colliders named "Barrel". It passes the shooter id and the projectile damage to the
 * Barrel component on the struck object, then plays the vehicle rocket or bullet hit sound at the
 * impact point.
 */
using UnityEngine;

namespace Irrelevant.Assets.Scripts.HitUtils
{
    public class BarrelHit : HitBase
    {
        public override string ColiderName
        {
            get { return "Barrel"; }
        }

        public override void OnHit(RaycastHit raycastHit, ProjectileBase projectile)
        {
            var barrel = raycastHit.collider.GetComponent<Barrel>();
            barrel.Hit(projectile.PlayerId, projectile.Damage);

            if (projectile.IsRocket)
            {
                AudioManager.Play(AudioEvent.HitVehicleWithRocket, raycastHit.point);
            }
            else
            {
                AudioManager.Play(AudioEvent.HitVehicleWithBullet, raycastHit.point);
            }
        }
    }
}

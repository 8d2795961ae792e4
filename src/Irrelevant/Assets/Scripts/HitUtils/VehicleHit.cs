/*
 * Handles colliders named "Vehicle". It passes only the damage, with no shooter id, to the Vehicle
 * component on the struck object, then plays the vehicle rocket or bullet hit sound at the impact
 * point.
 */
using UnityEngine;

namespace Irrelevant.Assets.Scripts.HitUtils
{
    public class VehicleHit : HitBase
    {
        public override string ColiderName
        {
            get { return "Vehicle"; }
        }

        public override void OnHit(RaycastHit raycastHit, ProjectileBase projectile)
        {
            var vehicle = raycastHit.collider.GetComponent<Vehicle>();
            vehicle.Hit(projectile.Damage);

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

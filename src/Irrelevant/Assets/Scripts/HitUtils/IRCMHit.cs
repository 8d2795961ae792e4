/*
 * Handles colliders named "IRCM". It calls Hit on the IRCM component with no damage or shooter id,
 * then plays the vehicle rocket or bullet hit sound at the impact point.
 */
using UnityEngine;

namespace Irrelevant.Assets.Scripts.HitUtils
{
    public class IRCMHit : HitBase
    {
        public override string ColiderName
        {
            get
            {
                return "IRCM";
            }
        }

        public override void OnHit(RaycastHit raycastHit, ProjectileBase projectile)
        {
            var ircm = raycastHit.collider.GetComponent<IRCM>();

            ircm.Hit();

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

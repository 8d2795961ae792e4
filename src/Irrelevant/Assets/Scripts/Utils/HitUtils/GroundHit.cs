/*
 * Handles colliders named "ground" with sound only. No component is looked up or damaged, and the
 * same object rocket or bullet sounds as BuildingHit play at the impact point.
 */
using UnityEngine;
using Irrelevant.Assets.Scripts.HitUtils;

namespace Irrelevant.Assets.Scripts.Utils.HitUtils
{
    public class GroundHit : HitBase
    {
        public override string ColiderName
        {
            get { return "ground"; }
        }

        public override void OnHit(RaycastHit raycastHit, ProjectileBase projectile)
        {
            if (projectile.IsRocket)
            {
                AudioManager.Play(AudioEvent.HitObjectWithRocket, raycastHit.point);
            }
            else
            {
                AudioManager.Play(AudioEvent.HitObjectWithBullet, raycastHit.point);
            }
        }
    }
}

/*
 * Handles colliders named "body". It takes the Helicopter three parent transforms above the
 * collider and passes it the shooter id, damage and projectile type; no sound is played here.
 */
using UnityEngine;
using Irrelevant.Assets.Scripts.HitUtils;

namespace Irrelevant.Assets.Scripts.Utils.HitUtils
{
    public class HelicopterHit : HitBase
    {
        public override string ColiderName
        {
            get { return "body"; }
        }

        public override void OnHit(RaycastHit raycastHit, ProjectileBase projectile)
        {
            var helicopter = raycastHit.collider.transform.parent.parent.parent.GetComponent<Helicopter>();
            helicopter.Hit(projectile.PlayerId, projectile.Damage, projectile.Type);
        }
    }
}

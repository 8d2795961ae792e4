/*
 * Sets the hit points of the local, non-god helicopter to zero when it touches a collider named
 * "body", after the base handler runs.
 */
using UnityEngine;

namespace Irrelevant.Assets.Scripts.Utils.CollisionUtils
{
    public class HelicopterCollision : CollisionBase
    {
        public override string ColiderName
        {
            get { return "body"; }
        }

        public override void OnCollision(Helicopter helicopter, Collision collision)
        {
            base.OnCollision(helicopter, collision);

            if (helicopter.IsLocal && !helicopter.IsGod)
            {
                helicopter.HelicopterInfo.HitPoints = 0;
            }
        }
    }
}

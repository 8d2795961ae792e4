/*
 * Handles any collider without its own handler: the local, non-god helicopter loses hit points in
 * proportion to its speed.
 */
using UnityEngine;

namespace Irrelevant.Assets.Scripts.Utils.CollisionUtils
{
    public class DefaultCollision : CollisionBase
    {
        public override string ColiderName
        {
            get { return CollisionManager.DefaultCollisionKey; }
        }

        public override void OnCollision(Helicopter helicopter, Collision collision)
        {
            base.OnCollision(helicopter, collision);

            if (helicopter.IsLocal && !helicopter.IsGod)
            {
                // Speed 50 costs a player 30 points (50 × 0.6) and an AI 5 (50 × 0.1).
                helicopter.HelicopterInfo.HitPoints -= helicopter.Speed *(helicopter.IsAi ? 0.1f : 0.6f);
            }
        }
    }
}

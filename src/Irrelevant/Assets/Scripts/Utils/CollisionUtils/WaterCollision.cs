/*
 * Drains the local, non-god helicopter's hit points in water at speed × 0.4 for a player or × 0.1
 * for AI, so speed 50 costs 20 or 5.
 */
using UnityEngine;

namespace Irrelevant.Assets.Scripts.Utils.CollisionUtils
{
    public class WaterCollision : CollisionBase
    {
        public override string ColiderName
        {
            get { return "water"; }
        }

        public override void OnCollision(Helicopter helicopter, Collision collision)
        {
            if (helicopter.IsLocal && !helicopter.IsGod)
            {
                helicopter.HelicopterInfo.HitPoints -= helicopter.Speed *(helicopter.IsAi ? 0.1f : 0.4f);
            }
        }
    }
}

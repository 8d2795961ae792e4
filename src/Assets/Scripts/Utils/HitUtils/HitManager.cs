/*
 * Routes a projectile's raycast hit to a handler picked by the exact name of the struck collider.
 * The static constructor keys one instance of each handler by ColiderName. CheckHits, an extension
 * on ProjectileBase, looks that name up and calls OnHit, and does nothing when no handler matches.
 */
using System.Collections.Generic;
using System.Linq;
using Irrelevant.Assets.Scripts.HitUtils;
using Irrelevant.Assets.Scripts.Utils.HitUtils;
using UnityEngine;

namespace Assets.Scripts.Utils.HitUtils
{
    public static class HitManager
    {
        private static readonly Dictionary<string, HitBase> Hits = new Dictionary<string, HitBase>();

        static HitManager()
        {
            var hits = new List<HitBase>
            {
                new VehicleHit(),
                new HelicopterHit(),
                new WaterHit(),
                new BuildingHit(),
                new GroundHit(),
                new MissionObjectHit(),
                new BarrelHit(),
                new IRCMHit()
            };

            // If two handlers return the same ColiderName, ToDictionary throws and the class fails
            // to initialize, so each name must be unique. Later lookups compare names
            // case-sensitively.
            Hits = hits.ToDictionary(h => h.ColiderName);
        }

        public static void CheckHits(this ProjectileBase projectile, RaycastHit raycastHit)
        {
            var raycastHitName = raycastHit.collider.name;

            HitBase hitUtils;
            if (Hits.TryGetValue(raycastHitName, out hitUtils))
            {
                hitUtils.OnHit(raycastHit, projectile);
            }
        }
    }
}

/*
 * Routes a helicopter's collision to a handler chosen by the name of the collider it hit. The
 * static constructor builds a name-keyed table from four handlers. CheckCollisions looks the name
 * up and falls back to the handler stored under DefaultCollisionKey.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Irrelevant.Assets.Scripts.Utils.CollisionUtils
{
    public static class CollisionManager
    {
        public const string DefaultCollisionKey = "DefaultCollision";
        private static readonly Dictionary<string, CollisionBase> Collisions;

        static CollisionManager()
        {
            Collisions = new Dictionary<string, CollisionBase>();

            var collisions = new List<CollisionBase>
            {
                new DefaultCollision(), 
                new WaterCollision(),
                new ExplosionWaveCollision(),
                new HelicopterCollision(),
            };

            // ToDictionary throws ArgumentException if two handlers report the same name, so each
            // needs a distinct one.
            Collisions = collisions.ToDictionary(h => h.ColiderName);

          
        }

        public static void CheckCollisions(this Helicopter helicopter, Collision collision)
        {
            var colliderName = collision.collider.name;

            CollisionBase message;

            // Names match case-sensitively, so "Water" would fall through to the default handler
            // rather than the "water" one.
            if (!Collisions.TryGetValue(colliderName, out message))
            {
                Collisions[DefaultCollisionKey].OnCollision(helicopter, collision);
            }
            else
            {
                    message.OnCollision(helicopter,collision);
            }
        }
    }
}

/*
 * Handles collisions with an explosion wave for the local, non-god helicopter. The Explosion
 * component on the hit object decides between setting hit points to zero and passing an attributed
 * hit to Hit.
 */
using UnityEngine;

namespace Irrelevant.Assets.Scripts.Utils.CollisionUtils
{
    public class ExplosionWaveCollision : CollisionBase
    {
        public override string ColiderName
        {
            get { return "ExplosionWave"; }
        }

        public override void OnCollision(Helicopter helicopter, Collision collision)
        {
            var explosion = collision.gameObject.GetComponent<Explosion>();

            if (explosion != null)
            {

                if (helicopter.IsLocal && !helicopter.IsGod)
                {
                    // The helicopter's own explosions, and those with a PlayerId of zero or less,
                    // set hit points to zero directly instead of going through Hit.
                    if (explosion.PlayerId == helicopter.UserId || explosion.PlayerId <= 0)
                    {
                        helicopter.HelicopterInfo.HitPoints = 0;
                    }
                    else
                    {
                        // Explosions from other players pass the owner's id and damage to Hit,
                        // tagged as a rocket.
                        helicopter.Hit(explosion.PlayerId, explosion.Damage,Scripts.World.Projectile.ProjectileType.Rocket);
                    }
                }
            }
            else
            {
                  // Without an Explosion component, the wave still sets hit points to zero.
                  if (helicopter.IsLocal && !helicopter.IsGod)
                {
                    helicopter.HelicopterInfo.HitPoints = 0;
                }
            }
        }
    }
}

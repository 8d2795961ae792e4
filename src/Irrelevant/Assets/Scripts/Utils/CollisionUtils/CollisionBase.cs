/*
 * Base for collision handlers: subclasses supply the collider name, and the default response plays
 * the collision sound only for the locally owned helicopter.
 */
using UnityEngine;

namespace Irrelevant.Assets.Scripts.Utils.CollisionUtils
{
    public abstract class CollisionBase
    {
        public abstract string ColiderName { get; }

        public virtual void OnCollision(Helicopter helicopter, Collision collision)
        {
            if (helicopter.IsMine)
            {
                AudioManager.Play(AudioEvent.CollisionHelicopter);
            }
        }
    }
}

/*
 * Contract for hit handlers: the collider name each one claims, and its reaction when struck.
 */
using UnityEngine;

namespace Irrelevant.Assets.Scripts.HitUtils
{
    public abstract class HitBase
    {
        public abstract string ColiderName { get; }

        public abstract void OnHit(RaycastHit raycastHit, ProjectileBase projectile);
    }
}

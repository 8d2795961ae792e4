/*
 * Emits one particle burst from this object's ParticleEmitter on each Shoot call, only on
 * HD-capable builds with an emitter present.
 */
using UnityEngine;

public class EffFire : UnityBehaviour
{
    protected ParticleEmitter FireEmitter;

    public virtual void Shoot()
    {
        if (Version.IsHdCapable && FireEmitter != null)
        {
            FireEmitter.Emit();
        }
    }

    protected override void Start() 
    {
        FireEmitter = transform.GetComponent<ParticleEmitter>();
    }
}

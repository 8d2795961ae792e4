/*
 * Adds a smoke emitter to the fire effect: Start takes emitters from the children named "fire" and
 * "smoke", and Shoot bursts each one under the same HD check.
 */
using UnityEngine;

public class EffRocketStart : EffFire 
{
    protected ParticleEmitter SmokeEmitter;

    public override void Shoot()
    {
        base.Shoot();

        if (Version.IsHdCapable && SmokeEmitter != null)
        {
            SmokeEmitter.Emit();
        }
    }

    // Use this for initialization
    protected override void Start() 
    {
        FireEmitter = transform.FindChild("fire").GetComponent<ParticleEmitter>();
        SmokeEmitter = transform.FindChild("smoke").GetComponent<ParticleEmitter>();
    }

}

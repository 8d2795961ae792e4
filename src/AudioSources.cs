/*
 * Singleton component that owns the clip collection AudioManager reads. Awake publishes the
 * instance, so Instance stays null, and every AudioManager clip lookup would dereference null,
 * until an AudioSources component has awakened in the scene.
 */
using UnityEngine;
using Assets.Scripts.AudioManager;

public class AudioSources : UnityBehaviour
{
    private static AudioSources instance;
    public static AudioSources Instance
    {
        get
        {
            return instance;
        }
    }
	/// <summary>
	/// Lists every AudioSrc path, matching the keys AudioManager indexes with.
	/// </summary>
	public LazyObjects<AudioClip> Sources = new LazyObjects<AudioClip>(
		AudioSrc.CollisionHelicopter1,
		AudioSrc.CollisionHelicopter10,
		AudioSrc.CollisionHelicopter2,
		AudioSrc.CollisionHelicopter3,
		AudioSrc.CollisionHelicopter4,
		AudioSrc.CollisionHelicopter5,
		AudioSrc.CollisionHelicopter6,
		AudioSrc.CollisionHelicopter7,
		AudioSrc.CollisionHelicopter8,
		AudioSrc.CollisionHelicopter9,
		AudioSrc.ExplosionHelicopter,
		AudioSrc.ExplosionObject,
		AudioSrc.FireMachineGun,
		AudioSrc.FireRocketWithTargeting,
		AudioSrc.FireRocketWithoutTargeting,
		AudioSrc.HitObjectWithBullet,
		AudioSrc.HitObjectWithRocket,
		AudioSrc.HitVehicleWithBullet1,
		AudioSrc.HitVehicleWithRocket1,
		AudioSrc.LowHealth,
		AudioSrc.PickUpHealth,
		AudioSrc.PickUpWeapon,
		AudioSrc.UnderAttack,
		AudioSrc.AimIsBeenTargeting,
		AudioSrc.AimIsTargeted,
		AudioSrc.MenuClick,
		AudioSrc.RingPicked,
		AudioSrc.MissionComplete,
		AudioSrc.MissionFailed,
		AudioSrc.MoneyCounter);
  
    /// <summary>
    /// If several such components exist, the last one to run Awake becomes the instance.
    /// </summary>
    protected override void Awake()
    {        
        instance = this;	
    }       
}

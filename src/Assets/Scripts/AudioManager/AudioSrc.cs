/*
 * Holds the resource-path strings that name each sound clip. AudioSources passes them as keys to
 * its clip collection, and AudioManager indexes that collection with the same strings to fetch
 * clips.
 */
namespace Assets.Scripts.AudioManager
{
	class AudioSrc
	{
		/// <summary>
		/// These are static fields, not constants. A path changed here must stay among the keys
		/// listed in AudioSources.Sources, because AudioManager looks clips up by this exact
		/// string. The ten collision entries are the pool that GetAudioClipForCollisionHelicopter
		/// picks from at random.
		/// </summary>
		public static string
			AimIsBeenTargeting = "AudioSources/MissileTargetLock",
			AimIsTargeted = "AudioSources/MissilLocked",
			CollisionHelicopter1 = "AudioSources/HelicopterHit4",
			CollisionHelicopter10 = "AudioSources/Hit8",
			CollisionHelicopter2 = "AudioSources/HelicopterHit7",
			CollisionHelicopter3 = "AudioSources/Hit1",
			CollisionHelicopter4 = "AudioSources/Hit2",
			CollisionHelicopter5 = "AudioSources/Hit3",
			CollisionHelicopter6 = "AudioSources/Hit4",
			CollisionHelicopter7 = "AudioSources/Hit5",
			CollisionHelicopter8 = "AudioSources/Hit6",
			CollisionHelicopter9 = "AudioSources/Hit7",
			ExplosionHelicopter = "AudioSources/Blow1",
			ExplosionObject = "AudioSources/Blow2",
			FireMachineGun = "AudioSources/MachineGunNew",
			FireRocketWithTargeting = "AudioSources/Rocket_Fire2",
			FireRocketWithoutTargeting = "AudioSources/Rocket_Fire4",
			HitObjectWithBullet = "AudioSources/BulletHit5",
			HitObjectWithRocket = "AudioSources/RocketBlow",
			HitVehicleWithBullet1 = "AudioSources/Bullet2",
			HitVehicleWithRocket1 = "AudioSources/RocketHit1",
			LowHealth = "AudioSources/MissileAlert",
			MenuClick = "AudioSources/Click1",
			MissionComplete = "AudioSources/Mission_complete",
			MissionFailed = "AudioSources/Mission_failed",
			MoneyCounter = "AudioSources/CounterXP",
			PickUpHealth = "AudioSources/airwrench",
			PickUpWeapon = "AudioSources/WeaponTake",
			RingPicked = "AudioSources/Kolechko",
			UnderAttack = "AudioSources/Alert1";
	}
}

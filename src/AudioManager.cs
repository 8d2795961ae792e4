/*
 * Turns gameplay audio events into playing Unity AudioSources. Each event maps to a clip fetched
 * by path from AudioSources.Instance.Sources. The clip plays on a new AudioSource component
 * attached to the listener object, or to the main camera when that is missing; positional sounds
 * instead get a temporary GameObject. One-shot sources are destroyed after the clip length times
 * the repeat count. Looped sources are kept per event in loopedClips, so StopPlayLoop and Update
 * can reach them later. Two looping sources for the targeting alarms are created lazily and
 * switched on or off by their update calls. AudioSources must have run Awake before any clip
 * lookup.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public static class AudioManager
{
    /// <summary>
    /// Created on the first UpdateTargetedSound call and reused afterwards; it lives on the
    /// listener object.
    /// </summary>
    private static AudioSource targetedAudioSource;
    private static AudioSource targetingAudioSource;
    /// <summary>
    /// Maps each event to its looped source, paired with a flag saying whether Update should fade
    /// it. Entries are overwritten but never removed. After StopPlayLoop the Key is a destroyed
    /// source, which Unity's overloaded null comparison reports as null once the destroy has taken
    /// effect.
    /// </summary>
    private static readonly Dictionary<AudioEvent, KeyValuePair<AudioSource, bool>> loopedClips =
        new Dictionary<AudioEvent, KeyValuePair<AudioSource, bool>>(7);
    /// <summary>
    /// Positional sounds farther than this many world units from the listener are skipped entirely.
    /// </summary>
    private const float MaxDistanceToPlaySound = 500;
    private static bool canPlay = true;
    /// <summary>
    /// Combines the settable flag with two global switches. Setting it to true does not enable
    /// playback on an auto-loaded server or under performance testing.
    /// </summary>
    public static bool CanPlay
    {
        get { return canPlay && !Irrelevant.Assets.Scripts.Utils.AutoLoadedServer.IsAutoLoadedServer && !Options.PerformanceTesting; }
        set { canPlay = value; }
    }

    public static AudioClip GetAudioClipForFireMachineGun()
    {
        return AudioSources.Instance.Sources[Assets.Scripts.AudioManager.AudioSrc.FireMachineGun];
    }

    public static AudioClip GetAudioClipForFireRocketGun()
    {
        return AudioSources.Instance.Sources[Assets.Scripts.AudioManager.AudioSrc.FireRocketWithoutTargeting];
    }

    /// <summary>
    /// The engine sound comes from per-model helicopter data, not from the AudioSrc path table.
    /// </summary>
    public static AudioClip GetHelicopterEngineSound(Assets.Resources.Objects.Helicopters.Scripts.HelicopterModelType helicopterModelType)
    {
        return Assets.Resources.Objects.Helicopters.Scripts.Info.HelicopterModelTypeDataFactory.GetHelicopterModelTypeData(helicopterModelType).EngineSound;
    }

    /// <summary>
    /// Checks only that an entry exists and its stored source is still alive; it does not query
    /// AudioSource.isPlaying.
    /// </summary>
    public static bool IsPlayingLoopedClip(AudioEvent audioEvent)
    {
        bool isPlaying = false;
        if (loopedClips.ContainsKey(audioEvent))
        {
            if (loopedClips[audioEvent].Key != null)
            {
                isPlaying = true;
            }
        }
        return isPlaying;
    }

    /// <summary>
    /// Resolves the clip and plays it at the given position at volume 1. The lookup runs even when
    /// CanPlay is false.
    /// </summary>
    public static void Play(AudioEvent audioEvent, Vector3 position)
    {
        PlayAudioClipAtPosition((AudioClip)GetAudioClipForAudioEvent(audioEvent), position);
    }

    /// <summary>
    /// One-shot playback; see PlayAudioClip for how times greater than 1 repeats the clip.
    /// </summary>
    public static void Play(AudioEvent audioEvent, int times = 1, float volume = 1)
    {
        PlayAudioClip(audioEvent, false, volume, times);
    }

    /// <summary>
    /// Replaces any loop already running for this event. needToFade makes Update shrink this
    /// source's volume on each call.
    /// </summary>
    public static void StartPlayLoop(AudioEvent audioEvent, float volume = 1, bool needToFade = false)
    {
        PlayAudioClip(audioEvent, true, volume, 1, needToFade);
    }

    /// <summary>
    /// Destroys the source but leaves the dictionary entry in place.
    /// </summary>
    public static void StopPlayLoop(AudioEvent audioEvent)
    {
        RemoveClipAtLoopList(audioEvent);
    }

    /// <summary>
    /// Each call multiplies the volume of fading loops by 0.99. After 100 calls the volume is about
    /// 0.37 of its start value (0.99^100). It never reaches zero and never stops the source by
    /// itself.
    /// </summary>
    public static void Update()
    {
        foreach (var count in loopedClips)
        {
            if (count.Value.Value)
            {
                // Skips entries whose source was destroyed by StopPlayLoop or by a replacement.
                if (count.Value.Key != null)
                {
                    count.Value.Key.volume *= 0.99f;
                }
            }
        }
    }

    /// <summary>
    /// Drives the looping "targeted" alarm from a per-call flag. It starts the alarm only if it is
    /// not already playing, so repeated true calls do not restart it. It stops the alarm whenever
    /// the flag is false or CanPlay is off.
    /// </summary>
    public static void UpdateTargetedSound(bool isTargeted)
    {
        // On auto-loaded servers and in performance tests the source is not even created. CanPlay
        // also checks these switches, but this outer guard keeps the component from being added.
        if (!Irrelevant.Assets.Scripts.Utils.AutoLoadedServer.IsAutoLoadedServer && !Options.PerformanceTesting)
        {
            // Unlike PlayAudioClip, this has no fallback to the camera, so AudioListenerObject
            // must already be set.
            if (targetedAudioSource == null)
            {
                targetedAudioSource = CommonGameObject.Instance.AudioListenerObject.AddComponent<AudioSource>();
                targetedAudioSource.playOnAwake = false;
                targetedAudioSource.clip = (AudioClip)GetAudioClipForAimIsTargeted();
                targetedAudioSource.volume = 1;
                targetedAudioSource.loop = true;
            }

            if (CanPlay && isTargeted)
            {
                // Without this check every call would restart the clip from its beginning.
                if (!targetedAudioSource.isPlaying)
                {
                    targetedAudioSource.Play();
                }
            }
            else
            {
                targetedAudioSource.Stop();
            }
        }
    }

    /// <summary>
    /// Same pattern as UpdateTargetedSound, but with its own source and clip, so both alarms can
    /// sound at once.
    /// </summary>
    public static void UpdateTargetingSound(bool isTargeting)
    {
        if (!Irrelevant.Assets.Scripts.Utils.AutoLoadedServer.IsAutoLoadedServer && !Options.PerformanceTesting)
        {
            if (targetingAudioSource == null)
            {
                targetingAudioSource = CommonGameObject.Instance.AudioListenerObject.AddComponent<AudioSource>();
                targetingAudioSource.playOnAwake = false;
                targetingAudioSource.clip = (AudioClip)GetAudioClipForAimIsBeenTargeting();
                targetingAudioSource.volume = 1;
                targetingAudioSource.loop = true;
            }

            if (CanPlay && isTargeting)
            {
                if (!targetingAudioSource.isPlaying)
                {
                    targetingAudioSource.Play();
                }
            }
            else
            {
                targetingAudioSource.Stop();
            }
        }
    }

    private static AudioClip GetAudioClipForAimIsBeenTargeting()
    {
        return AudioSources.Instance.Sources[Assets.Scripts.AudioManager.AudioSrc.AimIsBeenTargeting];
    }

    private static AudioClip GetAudioClipForAimIsTargeted()
    {
        return AudioSources.Instance.Sources[Assets.Scripts.AudioManager.AudioSrc.AimIsTargeted];
    }

    /// <summary>
    /// Any event without a case throws, so a new AudioEvent value must get a case here before Play
    /// is called with it. The two water-hit events reuse the object-hit clips.
    /// </summary>
    private static AudioClip GetAudioClipForAudioEvent(AudioEvent audioEvent)
    {
        switch (audioEvent)
        {
            case AudioEvent.FireMachineGun:
                return GetAudioClipForFireMachineGun();
            case AudioEvent.FireRocketWithTargeting:
                return GetAudioClipForFireRocketWithTargeting();
            case AudioEvent.FireRocketWithoutTargeting:
                return GetAudioClipForFireRocketWithoutTargeting();
            case AudioEvent.HitVehicleWithBullet:
                return GetAudioClipForHitVehicleWithBullet();
            case AudioEvent.HitVehicleWithRocket:
                return GetAudioClipForHitVehicleWithRocket();
            case AudioEvent.HitObjectWithBullet:
                return GetAudioClipForHitObjectWithBullet();
            case AudioEvent.HitObjectWithRocket:
                return GetAudioClipForHitObjectWithRocket();
            case AudioEvent.HitWaterWithBullet:
                return GetAudioClipForHitWaterWithBullet();
            case AudioEvent.HitWaterWithRocket:
                return GetAudioClipForHitWaterWithRocket();
            case AudioEvent.ExplosionObject:
                return GetAudioClipForExplosionObject();
            case AudioEvent.ExplosionHelicopter:
                return GetAudioClipForExplosionHelicopter();
            // Picks one of ten clips at random on each call.
            case AudioEvent.CollisionHelicopter:
                return GetAudioClipForCollisionHelicopter();
            case AudioEvent.PickUpHealth:
                return GetAudioClipForPickUpHealth();
            case AudioEvent.PickUpWeapon:
                return GetAudioClipForPickUpWeapon();
            case AudioEvent.UnderAttack:
                return GetAudioClipForUnderAttack();
            case AudioEvent.LowHealth:
                return GetAudioClipForLowHealth();
            case AudioEvent.AimIsBeenTargeting:
                return GetAudioClipForAimIsBeenTargeting();
            case AudioEvent.AimIsTargeted:
                return GetAudioClipForAimIsTargeted();
            case AudioEvent.MenuClick:
                return AudioSources.Instance.Sources[Assets.Scripts.AudioManager.AudioSrc.MenuClick];
            case AudioEvent.Ring:
                return AudioSources.Instance.Sources[Assets.Scripts.AudioManager.AudioSrc.RingPicked];
            case AudioEvent.MissionComplete:
                return AudioSources.Instance.Sources[Assets.Scripts.AudioManager.AudioSrc.MissionComplete];
            case AudioEvent.MissionFailed:
                return AudioSources.Instance.Sources[Assets.Scripts.AudioManager.AudioSrc.MissionFailed];
            case AudioEvent.MoneyCounter:
                return AudioSources.Instance.Sources[Assets.Scripts.AudioManager.AudioSrc.MoneyCounter];
            default:
                throw new Exception("AudioEvent is not implemented: " + audioEvent);
        }
    }

    private static AudioClip GetAudioClipForCollisionHelicopter()
    {
        int allAudioClipCount = 10;
        // Unity's integer Random.Range excludes the upper bound, so Range(1, 11) yields 1 through
        // 10 and the default case is not reached. Raising allAudioClipCount without adding cases
        // would make it throw.
        int audioClipNumber = UnityEngine.Random.Range(1, allAudioClipCount + 1);
        switch (audioClipNumber)
        {
            case 1:
                return AudioSources.Instance.Sources[Assets.Scripts.AudioManager.AudioSrc.CollisionHelicopter1];
            case 2:
                return AudioSources.Instance.Sources[Assets.Scripts.AudioManager.AudioSrc.CollisionHelicopter2];
            case 3:
                return AudioSources.Instance.Sources[Assets.Scripts.AudioManager.AudioSrc.CollisionHelicopter3];
            case 4:
                return AudioSources.Instance.Sources[Assets.Scripts.AudioManager.AudioSrc.CollisionHelicopter4];
            case 5:
                return AudioSources.Instance.Sources[Assets.Scripts.AudioManager.AudioSrc.CollisionHelicopter5];
            case 6:
                return AudioSources.Instance.Sources[Assets.Scripts.AudioManager.AudioSrc.CollisionHelicopter6];
            case 7:
                return AudioSources.Instance.Sources[Assets.Scripts.AudioManager.AudioSrc.CollisionHelicopter7];
            case 8:
                return AudioSources.Instance.Sources[Assets.Scripts.AudioManager.AudioSrc.CollisionHelicopter8];
            case 9:
                return AudioSources.Instance.Sources[Assets.Scripts.AudioManager.AudioSrc.CollisionHelicopter9];
            case 10:
                return AudioSources.Instance.Sources[Assets.Scripts.AudioManager.AudioSrc.CollisionHelicopter10];
            default:
                throw new Exception("GetAudioClipForCollisionHelicopter audioClip is not implemented: " + audioClipNumber);
        }
    }

    private static AudioClip GetAudioClipForExplosionHelicopter()
    {
        return AudioSources.Instance.Sources[Assets.Scripts.AudioManager.AudioSrc.ExplosionHelicopter];
    }

    private static AudioClip GetAudioClipForExplosionObject()
    {
        return AudioSources.Instance.Sources[Assets.Scripts.AudioManager.AudioSrc.ExplosionObject];
    }

    private static AudioClip GetAudioClipForFireRocketWithTargeting()
    {
        return AudioSources.Instance.Sources[Assets.Scripts.AudioManager.AudioSrc.FireRocketWithTargeting];
    }

    private static AudioClip GetAudioClipForFireRocketWithoutTargeting()
    {
        return AudioSources.Instance.Sources[Assets.Scripts.AudioManager.AudioSrc.FireRocketWithoutTargeting];
    }

    private static AudioClip GetAudioClipForHitObjectWithBullet()
    {
        return AudioSources.Instance.Sources[Assets.Scripts.AudioManager.AudioSrc.HitObjectWithBullet];
    }

    private static AudioClip GetAudioClipForHitObjectWithRocket()
    {
        return AudioSources.Instance.Sources[Assets.Scripts.AudioManager.AudioSrc.HitObjectWithRocket];
    }

    private static AudioClip GetAudioClipForHitVehicleWithBullet()
    {
        return AudioSources.Instance.Sources[Assets.Scripts.AudioManager.AudioSrc.HitVehicleWithBullet1];
    }

    private static AudioClip GetAudioClipForHitVehicleWithRocket()
    {
        return AudioSources.Instance.Sources[Assets.Scripts.AudioManager.AudioSrc.HitVehicleWithRocket1];
    }

    /// <summary>
    /// Same clip as a bullet hitting an object.
    /// </summary>
    private static AudioClip GetAudioClipForHitWaterWithBullet()
    {
        return AudioSources.Instance.Sources[Assets.Scripts.AudioManager.AudioSrc.HitObjectWithBullet];
    }

    /// <summary>
    /// Same clip as a rocket hitting an object.
    /// </summary>
    private static AudioClip GetAudioClipForHitWaterWithRocket()
    {
        return AudioSources.Instance.Sources[Assets.Scripts.AudioManager.AudioSrc.HitObjectWithRocket];
    }

    private static AudioClip GetAudioClipForLowHealth()
    {
        return AudioSources.Instance.Sources[Assets.Scripts.AudioManager.AudioSrc.LowHealth];
    }

    private static AudioClip GetAudioClipForPickUpHealth()
    {
        return AudioSources.Instance.Sources[Assets.Scripts.AudioManager.AudioSrc.PickUpHealth];
    }

    private static AudioClip GetAudioClipForPickUpWeapon()
    {
        return AudioSources.Instance.Sources[Assets.Scripts.AudioManager.AudioSrc.PickUpWeapon];
    }

    private static AudioClip GetAudioClipForUnderAttack()
    {
        return AudioSources.Instance.Sources[Assets.Scripts.AudioManager.AudioSrc.UnderAttack];
    }

    /// <summary>
    /// Attaches a fresh AudioSource on each call, so overlapping calls play together instead of
    /// cutting each other off.
    /// </summary>
    private static void PlayAudioClip(AudioEvent audioEvent, bool looped = false, float volume = 1, int times = 1, bool needToFade = false)//volume: 0, 1
    {
        if (CanPlay)
        {
            // Falls back to the main camera when no listener object is set.
            GameObject audioObject = CommonGameObject.Instance.AudioListenerObject;
            if (audioObject == null)
            {
                audioObject = Camera.mainCamera.gameObject;
            }

            AudioClip clip = GetAudioClipForAudioEvent(audioEvent);

            AudioSource src = audioObject.AddComponent<AudioSource>();
            src.clip = clip;
            src.volume = volume;
            // Repeats work by looping the source and destroying it after times clip lengths. For
            // example, times 2 with a 1.5 s clip removes the source after 3 s.
            src.loop = looped || times > 1;

            if (!looped)//clip played just ones
            {
                // With a null clip no destroy is scheduled, so the component stays on the object.
                if (clip != null)
                {
                    UnityEngine.Object.Destroy(src, clip.length * times);
                }
            }
            else//clip played in loop
            {
                // Only one loop is kept per event: an earlier source for it is destroyed before
                // the new one takes its slot.
                if (loopedClips.ContainsKey(audioEvent))
                {
                    if (loopedClips[audioEvent].Key != null)
                    {
                        UnityEngine.Object.Destroy(loopedClips[audioEvent].Key);
                    }

                    loopedClips[audioEvent] = new KeyValuePair<AudioSource, bool>(src, needToFade);
                }
                else
                {
                    loopedClips.Add(audioEvent, new KeyValuePair<AudioSource, bool>(src, needToFade));
                }
            }

            src.Play();
        }
    }

    /// <summary>
    /// Creates a standalone GameObject at the position so the sound comes from there, with linear
    /// rolloff. The object is destroyed after clip.length seconds.
    /// </summary>
    private static void PlayAudioClipAtPosition(AudioClip clip, Vector3 position, float volume = 1)
    {
        if (CanPlay)
        {
            GameObject audioObject = CommonGameObject.Instance.AudioListenerObject;
            if (audioObject == null)
            {
                audioObject = Camera.mainCamera.gameObject;
            }

            // Distance is measured from the listener or camera object. For example, an explosion
            // 600 units away is never played.
            float distance = Vector3.Distance(position, audioObject.transform.position);
            if (distance <= MaxDistanceToPlaySound)
            {
                GameObject gameObject = new GameObject("AudioObject");
                gameObject.transform.position = position;
                AudioSource src = gameObject.AddComponent<AudioSource>();
                src.clip = clip;
                src.volume = volume;
                src.rolloffMode = AudioRolloffMode.Linear;
                src.Play();
                UnityEngine.Object.Destroy(gameObject, clip.length);
            }
        }
    }

    /// <summary>
    /// Events with no entry, and sources already destroyed, are ignored.
    /// </summary>
    private static void RemoveClipAtLoopList(AudioEvent audioEvent)
    {
        if (loopedClips.ContainsKey(audioEvent))
        {
            if (loopedClips[audioEvent].Key != null)
            {
                UnityEngine.Object.Destroy(loopedClips[audioEvent].Key);
            }
        }
    }
}

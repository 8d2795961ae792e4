/*
 * Tracks which opponent helicopter sits near the centre of the local player's view and locks onto
 * it after it has stayed there for a set time, so an auto-aiming rocket can be fired at it. Update
 * is called with the player's helicopter and the frame time; every tenth of a second it re-runs
 * SearchNearestTarget, adjusts the shared static target, lock flag, catch countdown and miss
 * counter, and pushes the progress to the GUI. FireRocket consumes the lock and clears the target.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Resources.Objects.Helicopters.Scripts
{
    public static class AutoAimingManager
    {
        /// <summary>
        /// Seconds a target must stay selected before the lock is taken.
        /// </summary>
        private const float CatchTime = 3f;

        private const float CheckTargetInterval = 0.1f;

        private static float checkTargetTimer = CheckTargetInterval;

        /// <summary>
        /// Counts down from CatchTime while a target is held; the GUI shows timerToCatch /
        /// CatchTime, e.g. 1.5 s left gives 0.5.
        /// </summary>
        private static float timerToCatch = CatchTime;

        public static bool IsAimTaken { get; private set; }

        private static Helicopter TargetHelicopter { get; set; }

        /// <summary>
        /// Consecutive checks that found no target while one was held; the target survives three
        /// such misses and is dropped on the fourth.
        /// </summary>
        private static int failedCheckAttempts = 0;

        public static void FireRocket(Helicopter helicopter)
        {
            helicopter.FireAutoAimingRocket(TargetHelicopter);
            IsAimTaken = false;
            TargetHelicopter = null;
            // Update returns early once no auto-aiming rockets remain, so the GUI is refreshed
            // here one last time to show the cleared aim.
            if (helicopter.HelicopterInfo.AutoAimingRockets == 0)
            {
                GuiManager.Instance.UpdateAutoAimPosition(TargetHelicopter, Mathf.Max(0, timerToCatch/CatchTime), IsAimTaken);
            }
        }

        public static void Update(Helicopter helicopter, float deltaTime)
        {
            if (helicopter.HelicopterInfo.AutoAimingRockets <= 0 || GuiManager.Instance.IsBackCamera)
            {
                return;
            }
            checkTargetTimer -= deltaTime;
            if (failedCheckAttempts == 0)
            {
                // The countdown pauses while the held target is briefly missing.
                timerToCatch -= deltaTime;
            }

            if (checkTargetTimer <= 0)
            {
                checkTargetTimer = CheckTargetInterval;
                var nearestHelicopter = SearchNearestTarget(helicopter.UserId);
                if (TargetHelicopter != null && (nearestHelicopter == null || TargetHelicopter.UserId != nearestHelicopter.UserId))
                {
                    if (nearestHelicopter == null)
                    {
                        failedCheckAttempts++;
                    }
                    // A different target restarts the countdown at once; a missing target does so
                    // only after more than three misses, about 0.4 s at the check interval.
                    if (failedCheckAttempts > 3 || (nearestHelicopter != null && TargetHelicopter.UserId != nearestHelicopter.UserId))
                    {
                        timerToCatch = CatchTime;
                        IsAimTaken = false;
                        failedCheckAttempts = 0;
                    }
                }
                else if (TargetHelicopter == null && nearestHelicopter != null)
                {
                    timerToCatch = CatchTime;
                    failedCheckAttempts = 0;
                }
                else
                {
                    failedCheckAttempts = 0;
                }
                // During tolerated misses the old target is kept rather than replaced by null.
                if (failedCheckAttempts == 0)
                {
                    TargetHelicopter = nearestHelicopter;
                }

                if (TargetHelicopter != null && !IsAimTaken)
                {
                    if (timerToCatch <= 0)
                    {
                        LockTarget();
                    }
                }
                else
                {
                    // Reached both when there is no target and when the lock is already taken.
                    AudioManager.UpdateTargetingSound(false);
                }
                GuiManager.Instance.UpdateAutoAimPosition(TargetHelicopter, Mathf.Max(0, timerToCatch / CatchTime), IsAimTaken);
            }
        }

        private static void LockTarget()
        {
            IsAimTaken = true;
            AudioManager.Play(AudioEvent.AimIsTargeted, 3, 1f);
        }

        /// <summary>
        /// Picks an opponent whose screen position is within Scale * 65 pixels of the screen
        /// centre, within 65 degrees of the camera's forward direction and visible from the camera.
        /// The current target wins if it still qualifies; otherwise the closest one under 1000
        /// units is returned, or null.
        /// </summary>
        private static Helicopter SearchNearestTarget(int helicopterId)
        {
            var targetId = TargetHelicopter != null ? TargetHelicopter.UserId : 0;
            Helicopter finalTarget = null;
            Vector3 screenCenter = new Vector3(Screen.width / 2f, Screen.height / 2f, 0f);
            Camera mainCamera = Camera.main;
            float minDist = float.MaxValue;
            List<Helicopter> helicopters = PlayerFactory.GetOpponentHelicopters();

            foreach (var helicopter in helicopters)
            {
                if (helicopter.UserId != helicopterId
                    && helicopter.Model.Body != null && mainCamera != null)
                {
                    Vector3 posHelicopter = helicopter.Model.Body.position;
                    Transform camTransform = mainCamera.transform;
                    Vector3 posHelicopterScreen = mainCamera.WorldToScreenPoint(posHelicopter);
                    posHelicopterScreen.z = 0;
                    if ((posHelicopterScreen - screenCenter).magnitude < GuiManager.Instance.Scale * 65)
                    {
                        Vector3 worldDirection = posHelicopter - camTransform.position;
                        // The angle test also rules out helicopters behind the camera, which
                        // WorldToScreenPoint can still project near the centre.
                        if (Vector3.Angle(camTransform.forward, worldDirection) < 65)
                        {
                            Vector3 direction = (posHelicopter - camTransform.position);
                            Vector3 origin = camTransform.position;
                            if (PlayerFactory.IsHelicopterVisible(origin, direction))
                            {
                                if (helicopter.UserId == targetId)
                                {
                                    finalTarget = helicopter;
                                    // Keeping the current target stops the lock from jumping to a
                                    // slightly closer helicopter.
                                    break;
                                }
                                else
                                {
                                    float dist = (posHelicopter - camTransform.position).magnitude;
                                    if (dist < 1000 && dist < minDist)
                                    {
                                        minDist = dist;
                                        finalTarget = helicopter;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return finalTarget;
        }
    }
}

/*
 * Holds one helicopter's control inputs: six float axes and four fire flags. Each is set through a
 * property whose setter silently drops the write while its AxisLock is in lockedAxes. Calm decays
 * the movement and camera axes toward zero on each call, and LockAllAxes can zero everything
 * before freezing it. The unlock methods only lift locks, leaving values as they were.
 */
using System.Collections.Generic;

using UnityEngine;

namespace Irrelevant.Assets.Resources.Objects.Helicopters.Scripts
{
    public class HelicopterControlAxis
    {
        /// <summary>
        /// One entry per property; listing an entry in lockedAxes makes that property's setter a
        /// no-op.
        /// </summary>
        public enum AxisLock
        {
            ForwardAxis = 0,

            RotationAxis = 1,

            HorizontalAxis = 2,

            VerticalAxis = 3,

            VerticalCameraAxis = 4,

            CalmSpeedAxis = 5,

            FireAutoAimingRocketAxis = 6,

            FireBulletAxis = 7,

            FireRocketAxis = 8,

            FireIRCMAxis = 9
        }

        private float calmSpeed;

        private float forward;

        private float horizontal;

        private bool isFireAutoAimingRocket;

        private bool isFireBullet;

        private bool isFireIRCM;

        private bool isFireRocket;

        /// <summary>
        /// Locked axes. LockAxis never adds duplicates, so a single Remove in UnLockAxis fully
        /// unlocks an axis.
        /// </summary>
        private readonly List<AxisLock> lockedAxes;

        private float rotation;

        private float vertical;

        private float verticalCamera;

        public HelicopterControlAxis()
        {
            this.lockedAxes = new List<AxisLock>();
        }

        /// <summary>
        /// Decay rate per second used by Calm; it is never calmed itself.
        /// </summary>
        public float CalmSpeed
        {
            get
            {
                return this.calmSpeed;
            }

            set
            {
                if (this.lockedAxes.Contains(AxisLock.CalmSpeedAxis))
                {
                    return;
                }

                this.calmSpeed = value;
            }
        }

        public float Forward
        {
            get
            {
                return this.forward;
            }

            set
            {
                if (this.lockedAxes.Contains(AxisLock.ForwardAxis))
                {
                    return;
                }

                this.forward = value;
            }
        }

        public float Horizontal
        {
            get
            {
                return this.horizontal;
            }

            set
            {
                if (this.lockedAxes.Contains(AxisLock.HorizontalAxis))
                {
                    return;
                }

                this.horizontal = value;
            }
        }

        public bool IsFireAutoAimingRocket
        {
            get
            {
                return this.isFireAutoAimingRocket;
            }

            set
            {
                if (this.lockedAxes.Contains(AxisLock.FireAutoAimingRocketAxis))
                {
                    return;
                }

                this.isFireAutoAimingRocket = value;
            }
        }

        public bool IsFireBullet
        {
            get
            {
                return this.isFireBullet;
            }

            set
            {
                if (this.lockedAxes.Contains(AxisLock.FireBulletAxis))
                {
                    return;
                }

                this.isFireBullet = value;
            }
        }

        public bool IsFireIRCM
        {
            get
            {
                return this.isFireIRCM;
            }

            set
            {
                if (this.lockedAxes.Contains(AxisLock.FireIRCMAxis))
                {
                    return;
                }

                this.isFireIRCM = value;
            }
        }

        public bool IsFireRocket
        {
            get
            {
                return this.isFireRocket;
            }

            set
            {
                if (this.lockedAxes.Contains(AxisLock.FireRocketAxis))
                {
                    return;
                }

                this.isFireRocket = value;
            }
        }

        public float Rotation
        {
            get
            {
                return this.rotation;
            }

            set
            {
                if (this.lockedAxes.Contains(AxisLock.RotationAxis))
                {
                    return;
                }

                this.rotation = value;
            }
        }

        public float Vertical
        {
            get
            {
                return this.vertical;
            }

            set
            {
                if (this.lockedAxes.Contains(AxisLock.VerticalAxis))
                {
                    return;
                }

                this.vertical = value;
            }
        }

        public float VerticalCamera
        {
            get
            {
                return this.verticalCamera;
            }

            set
            {
                if (this.lockedAxes.Contains(AxisLock.VerticalCameraAxis))
                {
                    return;
                }

                this.verticalCamera = value;
            }
        }

        /// <summary>
        /// Multiplies each movement and camera axis by 1 - CalmSpeed × Time.deltaTime: CalmSpeed 5
        /// at a 0.02 s frame gives 0.9, a 10% cut per call. Writes go through the setters, so
        /// locked axes keep their values. Fire flags and CalmSpeed are untouched.
        /// </summary>
        public void Calm(float deltaTime)
        {
            float calmControl = 1f - (this.CalmSpeed * Time.deltaTime);
            this.Horizontal = CalmProperty(this.Horizontal, calmControl);
            this.Vertical = CalmProperty(this.Vertical, calmControl);
            this.VerticalCamera = CalmProperty(this.VerticalCamera, calmControl);
            this.Forward = CalmProperty(this.Forward, calmControl);
            this.Rotation = CalmProperty(this.Rotation, calmControl);
        }

        /// <summary>
        /// Zeroing happens before locking because locked setters would ignore it. Float axes go
        /// through setters, so already locked ones keep their values. The fire flags are cleared on
        /// their fields and so clear even when locked. CalmSpeed is not reset.
        /// </summary>
        public void LockAllAxes(bool calmAll = true)
        {
            if (calmAll)
            {
                this.Horizontal = 0;
                this.Vertical = 0;
                this.VerticalCamera = 0;
                this.Forward = 0;
                this.Rotation = 0;
                this.isFireAutoAimingRocket = false;
                this.isFireIRCM = false;
                this.isFireBullet = false;
                this.isFireRocket = false;
            }

            // Iterates the enum itself, so every defined AxisLock value gets locked.
            foreach (var value in System.Enum.GetValues(typeof (AxisLock)))
            {
                LockAxis((AxisLock) value);
            }
        }

        public void LockAxis(AxisLock axis)
        {
            if (this.lockedAxes.Contains(axis))
            {
                return;
            }

            this.lockedAxes.Add(axis);
        }

        /// <summary>
        /// Lifts every lock without restoring or zeroing any value.
        /// </summary>
        public void UnLockAllAxes()
        {
            this.lockedAxes.Clear();
        }

        public void UnLockAxis(AxisLock axis)
        {
            this.lockedAxes.Remove(axis);
        }

        /// <summary>
        /// Values within 0.001 of zero snap to exactly zero, so repeated decay ends at zero instead
        /// of shrinking forever.
        /// </summary>
        private static float CalmProperty(float value, float calmControl)
        {
            if (Mathf.Abs(value) > 0.001f)
            {
                return value * calmControl;
            }

            return 0;
        }
    }
}

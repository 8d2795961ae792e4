/*
 * Tracks one helicopter's live combat state (hit points, bullet and rocket stocks, energy and
 * damage-scaled speed) and mirrors it to the GUI and low-health audio, while the static helper
 * builds instances for bots and for the current pilot. The helper derives stats from model data
 * and the upgrade helpers. The constructor then fills energy from the model's MaxEnergy, refills
 * health and ammo, and pushes one GUI update. Later changes pass through the clamping property
 * setters, and ResetHelicopterInfo restores the starting state. SetDamage routes damage through
 * the HitPoints setter, which queues a respawn once a local helicopter reaches zero.
 */
using System;
using Assets.Plugins.Secure;
using Assets.Resources.Objects.Helicopters.Scripts.Info.Data;
using Assets.Scripts.Utils.Price;
using UnityEngine;

namespace Assets.Resources.Objects.Helicopters.Scripts.Info
{
    public class HelicopterInfo
    {
        private const float LowHealthLevel = 11f;
        private readonly Helicopter helicopter;
        private readonly HelicopterModelType helicopterModelType;
        private readonly int maxAutoAimingRocketsCount;
        private readonly int maxBulletsCount;
        private readonly float maxHitPoints;
        private readonly int maxRocketsCount;
        private int autoAimingRockets;
        private int bullets;
        /// <summary>
        /// Hit points live in a Secure&lt;float&gt; wrapper and are always read and written through
        /// its Value, unlike the other stats, which are plain fields.
        /// </summary>
        private readonly Secure<float> hitPoints = new Secure<float>(0f);
        private float energy;
        private float maxSpeed;
        private int rockets;
        public float AutoAimingRocketSpeed = 300f;
        public float BulletSpeed = 2000f;
        public float MaxAutoAimingRocketsFrequency = 2f;
        public float MaxBulletsFrequency = 0.05f;
        public float MaxHeight = 1500f;
        public float MaxRocketsFrequency = 0.15f;
        public float RocketSpeed = 1000f;

        /// <summary>
        /// The hit point and ammo maxima are readonly, so they stay fixed for the instance's
        /// lifetime and changing them needs a new HelicopterInfo.
        /// </summary>
        public HelicopterInfo(Helicopter helicopter, HelicopterModelType helicopterModelType, int maxHitPoints,
            int maxSpeed, int bulletDamage, int rocketDamage, int autoAimingRocketDamage, int maxBulletCount,
            int maxRocketCount, int maxAutoAimingRocketCount)
        {
            this.helicopter = helicopter;
            this.helicopterModelType = helicopterModelType;
            this.maxHitPoints = maxHitPoints;
            // The raw speed is stored as given; the MaxSpeed getter rescales it by current hit
            // points on every read.
            this.MaxSpeed = maxSpeed;
            this.BulletDamage = bulletDamage;
            this.RocketDamage = rocketDamage;
            this.AutoAimingRocketDamage = autoAimingRocketDamage;
            this.maxBulletsCount = maxBulletCount;
            this.maxRocketsCount = maxRocketCount;
            this.maxAutoAimingRocketsCount = maxAutoAimingRocketCount;
            var helicopterModelTypeData = HelicopterModelTypeDataFactory.GetHelicopterModelTypeData(this.helicopterModelType);
            // MaxEnergy must be set before Energy, because the Energy setter clamps to MaxEnergy,
            // which would still be 0 and pin energy at 0.
            this.MaxEnergy = helicopterModelTypeData.MaxEnergy;
            this.Energy = MaxEnergy;
            // ResetHealthAndWeapon writes the backing fields directly, so UpdateGui is needed
            // afterwards to show the starting values.
            this.ResetHealthAndWeapon();
            this.UpdateGui();
        }

        public virtual int AutoAimingRocketDamage { get; private set; }

        /// <summary>
        /// The setter ignores unchanged values, clamps to 0..maximum and refreshes the GUI counter
        /// only for the helicopter this client owns, e.g. maximum 4 and value 7 store 4.
        /// </summary>
        public int AutoAimingRockets
        {
            get { return this.autoAimingRockets; }
            set
            {
                if (this.autoAimingRockets != value)
                {
                    this.autoAimingRockets = value;
                    if (this.autoAimingRockets < 0)
                    {
                        this.autoAimingRockets = 0;
                    }
                    if (this.autoAimingRockets > this.maxAutoAimingRocketsCount)
                    {
                        this.autoAimingRockets = this.maxAutoAimingRocketsCount;
                    }
                    if (this.helicopter.IsMine)
                    {
                        GuiManager.Instance.AutoAimingRocketsCount = this.autoAimingRockets;
                    }
                }
            }
        }

        public int BulletDamage { get; private set; }

        /// <summary>
        /// Same rule as AutoAimingRockets: subtracting 5 from 2 bullets gives -3, which is stored
        /// as 0.
        /// </summary>
        public int Bullets
        {
            get { return this.bullets; }
            set
            {
                if (this.bullets != value)
                {
                    this.bullets = value;
                    if (this.bullets < 0)
                    {
                        this.bullets = 0;
                    }
                    if (this.bullets > this.maxBulletsCount)
                    {
                        this.bullets = this.maxBulletsCount;
                    }
                    if (this.helicopter.IsMine)
                    {
                        GuiManager.Instance.BulletsCount = this.bullets;
                    }
                }
            }
        }

        public float Energy
        {
            get { return this.energy; }
            // Clamped to 0..MaxEnergy, e.g. 10 with a MaxEnergy of 8 stores 8.
            set { this.energy = Mathf.Clamp(value, 0.0f, MaxEnergy); }
        }

        public float HitPoints
        {
            get { return this.hitPoints.Value; }
            set
            {
                // A write within 0.1 of the current value is dropped entirely, so a SetDamage call
                // of 0.1 or less has no effect.
                if (Math.Abs(this.hitPoints.Value - value) > 0.1)
                {
                    this.hitPoints.Value = value;
                    if (this.hitPoints.Value < 0)
                    {
                        this.hitPoints.Value = 0;
                    }
                    if (this.hitPoints.Value > this.maxHitPoints)
                    {
                        this.hitPoints.Value = this.maxHitPoints;
                    }
                    // The GUI and alarm updates run only for a local, non-AI helicopter, but the
                    // respawn check below also runs for local AI.
                    if (this.helicopter.IsLocal)
                    {
                        if (!this.helicopter.IsAi)
                        {
                            GuiManager.Instance.Health = (int)Mathf.Ceil(this.hitPoints.Value);
                            // The low-health threshold is a quarter of max hit points capped at
                            // 50: max 100 gives 25, max 400 gives 50.
                            if (this.hitPoints.Value < Mathf.Min(this.maxHitPoints * 0.25f, 50f))
                            {
                                // Animation strength grows as health falls: max 100 and 20 hit
                                // points give 1 - 20/40 = 0.5, and 0 hit points give 1.
                                GuiManager.Instance.HealthAnimation = 1 - this.hitPoints.Value / (this.maxHitPoints * 0.4f);
                                // The alarm loops while any health remains and stops once hit
                                // points are effectively zero.
                                if (Math.Abs(this.hitPoints.Value) > 0.1)
                                {
                                    AudioManager.StartPlayLoop(AudioEvent.LowHealth, 1f, true);
                                }
                                else
                                {
                                    AudioManager.StopPlayLoop(AudioEvent.LowHealth);
                                }
                            }
                            else
                            {
                                GuiManager.Instance.HealthAnimation = 0f;
                                AudioManager.StopPlayLoop(AudioEvent.LowHealth);
                            }
                        }
                        // Zero hit points after clamping request a respawn only on the local side;
                        // remote copies just hold 0.
                        if (Math.Abs(this.hitPoints.Value) < 0.1)
                        {
                            this.helicopter.QueueRespawn();
                        }
                    }
                }
            }
        }

        public float MaxEnergy { get; private set; }

        public float MaxSpeed
        {
            get
            {
                // Speed drops with damage by the factor 1 - 0.2 * 1.06^(-health percent): 0.8 at 0
                // hit points, about 0.989 at 50% and about 0.9994 at full, so even full health
                // stays just under the stored value.
                var speed = this.maxSpeed * (1 - 0.2f * Mathf.Pow(1.06f, -(this.hitPoints.Value * 100f / this.maxHitPoints)));
                return speed;
            }
            private set { this.maxSpeed = value; }
        }

        public float MaxVerticalSpeed
        {
            // A third of the damage-scaled MaxSpeed, e.g. stored speed 300 at 0 hit points gives
            // 240 and then 80.
            get { return MaxSpeed / 3; }
        }

        public virtual int RocketDamage { get; private set; }

        /// <summary>
        /// Same clamping and owner-only GUI update as Bullets, capped by the rocket maximum.
        /// </summary>
        public int Rockets
        {
            get { return this.rockets; }
            set
            {
                if (this.rockets != value)
                {
                    this.rockets = value;
                    if (this.rockets < 0)
                    {
                        this.rockets = 0;
                    }
                    if (this.rockets > this.maxRocketsCount)
                    {
                        this.rockets = this.maxRocketsCount;
                    }
                    if (this.helicopter.IsMine)
                    {
                        GuiManager.Instance.RocketsCount = this.rockets;
                    }
                }
            }
        }

        /// <summary>
        /// The fraction of each ammo maximum granted on reset; at 1, a reset refills every weapon
        /// to its maximum.
        /// </summary>
        public float StartWeaponPercentage
        {
            get { return 1f; }
        }

        /// <summary>
        /// Restores full health and ammo and republishes them, bypassing the setters' respawn and
        /// alarm logic.
        /// </summary>
        public void ResetHelicopterInfo()
        {
            this.ResetHealthAndWeapon();
            this.UpdateGui();
        }

        /// <summary>
        /// Damage to the owned helicopter is multiplied by HelicopterBoosts.GetShieldPercentage()
        /// first; others take raw damage. Both paths use the HitPoints setter, so clamping, the 0.1
        /// threshold and the respawn check apply.
        /// </summary>
        public void SetDamage(float damage)
        {
            if (this.helicopter.IsMine)
            {
                this.HitPoints -= damage * HelicopterBoosts.GetShieldPercentage();
            }
            else
            {
                this.HitPoints -= damage;
            }
        }

        /// <summary>
        /// Writes fields without the setters, so there is no clamping, GUI, audio or respawn here,
        /// e.g. 300 max bullets * 1 gives 300.
        /// </summary>
        private void ResetHealthAndWeapon()
        {
            this.hitPoints.Value = this.maxHitPoints;
            this.bullets = Mathf.RoundToInt(this.maxBulletsCount * this.StartWeaponPercentage);
            this.rockets = Mathf.RoundToInt(this.maxRocketsCount * this.StartWeaponPercentage);
            this.autoAimingRockets = Mathf.RoundToInt(this.maxAutoAimingRocketsCount * this.StartWeaponPercentage);
        }

        /// <summary>
        /// Health is rounded to nearest here, whereas the HitPoints setter rounds up.
        /// </summary>
        private void UpdateGui()
        {
            if (this.helicopter.IsMine)
            {
                GuiManager.Instance.Health = Mathf.RoundToInt(this.hitPoints.Value);
                GuiManager.Instance.HealthAnimation = 0;
                GuiManager.Instance.BulletsCount = this.bullets;
                GuiManager.Instance.RocketsCount = this.rockets;
                GuiManager.Instance.AutoAimingRocketsCount = this.autoAimingRockets;
            }
        }
    }

    public static class HelicopterInfoHelper
    {
        
        /// <summary>
        /// Bot stats are the model base plus a random share of the full Level3 bonus scaled by
        /// difficulty. Integer Random.Range excludes its upper bound, so the +1 makes the scaled
        /// bonus itself reachable: with hit point increments 5+5+10=20 and difficulty 50 the bound
        /// is 20*50/100+1 = 11, giving 0..10 extra. Difficulty 33 truncates to 6.
        /// </summary>
        public static HelicopterInfo GetHelicopterInfoForBot(Helicopter helicopter, int difficultnessInPercentage)
        {
            var helicopterModelType = helicopter.Model.Type;
            var helicopterModelTypedData = HelicopterModelTypeDataFactory.GetHelicopterModelTypeData(helicopterModelType);
            const HelicopterUpgradeLevel helicopterUpgradeLevel = HelicopterUpgradeLevel.Level3; // bots use max level
            // Always 1, because the level above is the constant Level3.
            var additionalRandomCoef = helicopterUpgradeLevel == HelicopterUpgradeLevel.Level3 ? 1 : 0;
            var fullHitPoints = helicopterModelTypedData.MaxHitPoints + UnityEngine.Random.Range(0, (HitPointsHelper.GetAdditionalValueForHelicopterUpgradeLevel(helicopterModelType, helicopterUpgradeLevel) * difficultnessInPercentage / 100 + additionalRandomCoef));
            var fullSpeed = helicopterModelTypedData.MaxSpeed + UnityEngine.Random.Range(0, (SpeedHelper.GetAdditionalValueForHelicopterUpgradeLevel(helicopterModelType, helicopterUpgradeLevel) * difficultnessInPercentage / 100 + additionalRandomCoef));
            var fullBulletDamage = helicopterModelTypedData.BulletDamage + UnityEngine.Random.Range(0, (BulletHelper.GetAdditionalValueForHelicopterUpgradeLevel(helicopterModelType, helicopterUpgradeLevel) * difficultnessInPercentage / 100 + additionalRandomCoef));
            var fullRocketDamage = helicopterModelTypedData.RocketDamage +UnityEngine.Random.Range(0, ( RocketHelper.GetAdditionalValueForHelicopterUpgradeLevel(helicopterModelType, helicopterUpgradeLevel) * difficultnessInPercentage / 100 + additionalRandomCoef));
            // Auto-aiming rocket damage gets no random bonus and stays at the model base.
            var fullAutoAimingRocketDamage = helicopterModelTypedData.AutoAimingRocketDamage;
            var helicopterInfo = new HelicopterInfo(helicopter, helicopterModelType, fullHitPoints, fullSpeed, fullBulletDamage, fullRocketDamage, fullAutoAimingRocketDamage, helicopterModelTypedData.MaxBulletCount, helicopterModelTypedData.MaxRocketCount, helicopterModelTypedData.MaxAutoAimingRocketCount);
            return helicopterInfo;
        }
        
        /// <summary>
        /// Uses the pilot's saved level for each stat. Hit points and speed are scaled by wear and
        /// rounded up, e.g. 100 and 150 at wear 0.75 give 75 and 113, while weapon damage ignores
        /// wear.
        /// </summary>
        public static HelicopterInfo GetHelicopterInfoForCurrentPilot(Helicopter helicopter)
        {
            var helicopterModelType = helicopter.Model.Type;
            var helicopterModelTypedData = HelicopterModelTypeDataFactory.GetHelicopterModelTypeData(helicopterModelType);
            var helicopterBulletUpgradeLevel = UpgradeHelper.GetUpgradeLevel(HelicopterUpgradeType.Bullet);
            var helicopterRocketUpgradeLevel = UpgradeHelper.GetUpgradeLevel(HelicopterUpgradeType.Rocket);
            var helicopterAutoAimingRocketUpgradeLevel = UpgradeHelper.GetUpgradeLevel(HelicopterUpgradeType.AutoAimingRocket);
            var helicopterHitPointsUpgradeLevel = UpgradeHelper.GetUpgradeLevel(HelicopterUpgradeType.Strength);
            var helicopterSpeedUpgradeLevel = UpgradeHelper.GetUpgradeLevel(HelicopterUpgradeType.Speed);
            var fullHitPoints = HitPointsHelper.GetHitPointsForHelicopterModelAndHelicopterUpgradeLevelForStrength(helicopterModelType, helicopterHitPointsUpgradeLevel);
            var fullSpeed = SpeedHelper.GetSpeedForHelicopterModelAndHelicopterUpgradeLevelForSpeed(helicopterModelType, helicopterSpeedUpgradeLevel);
            var fullBulletDamage = BulletHelper.GetFullBulletDamageForHelicopterModelAndHelicopterUpgradeLevel(helicopterModelType, helicopterBulletUpgradeLevel);
            var fullRocketDamage = RocketHelper.GetFullRocketDamageForHelicopterModelAndHelicopterUpgradeLevel(helicopterModelType, helicopterRocketUpgradeLevel);
            var fullAutoAimingRocketDamage = AutoAimingRocketHelper.GetFullAutoAimingRocketDamageForHelicopterModelAndHelicopterUpgradeLevel(helicopterModelType, helicopterAutoAimingRocketUpgradeLevel);
            var helicopterWear = Profile.Pilot.Helicopter.Wear;
            var helicopterInfo = new HelicopterInfo(helicopter, helicopterModelType, Mathf.CeilToInt(fullHitPoints * helicopterWear), Mathf.CeilToInt(fullSpeed * helicopterWear), fullBulletDamage, fullRocketDamage, fullAutoAimingRocketDamage, helicopterModelTypedData.MaxBulletCount, helicopterModelTypedData.MaxRocketCount, helicopterModelTypedData.MaxAutoAimingRocketCount);
            return helicopterInfo;
        }
        
        /// <summary>
        /// The model depends on tens of difficulty, by integer division. Russian: 20–29 gives Mi24,
        /// 60–79 Ka52, any other value Ka58. Otherwise: 10–19 Uh1, 50–59 As332, 60–69 Ah64, 70–79
        /// Pah2, else Rah66. Negative values and values of 100 and above fall to the default.
        /// </summary>
        public static HelicopterModelType GetHelicopterModelForBot(int difficultnessInPercentage, bool isBotRussian)
        {
            HelicopterModelType helicopterModelType;
            if (isBotRussian)
            {
                switch (difficultnessInPercentage/10)
                {
                    case 2: helicopterModelType = HelicopterModelType.Mi24; break;
                    case 6: helicopterModelType = HelicopterModelType.Ka52; break;
                    case 7: helicopterModelType = HelicopterModelType.Ka52; break;
                    case 8: helicopterModelType = HelicopterModelType.Ka58; break;
                    case 9: helicopterModelType = HelicopterModelType.Ka58; break;
                    default: helicopterModelType = HelicopterModelType.Ka58; break;
                }
            }
            else
            {
                switch (difficultnessInPercentage/10)
                {
                    case 1: helicopterModelType = HelicopterModelType.Uh1; break;
                    case 5: helicopterModelType = HelicopterModelType.As332; break;
                    case 6: helicopterModelType = HelicopterModelType.Ah64; break;
                    case 7: helicopterModelType = HelicopterModelType.Pah2; break;
                    case 8: helicopterModelType = HelicopterModelType.Rah66; break;
                    case 9: helicopterModelType = HelicopterModelType.Rah66; break;
                    default: helicopterModelType = HelicopterModelType.Rah66; break;
                }
            }
            return helicopterModelType;
        }
        
        /// <summary>
        /// Uses the Russian model list.
        /// </summary>
        public static HelicopterModelType GetHelicopterModelForBot(int difficultnessInPercentage)
        {
            return GetHelicopterModelForBot(difficultnessInPercentage, true);
        }

        public static HelicopterModelType GetHelicopterModelForCurrentPilot()
        {
            return Profile.Pilot.HelicopterModelType;
        }
    }
}

/*
 * Abstract per-model data: subclasses supply base stats, ammo maxima, localized names and
 * descriptions and the shop product, while this base adds shared defaults for energy, rotor axes
 * and upgrade increments. Prices are looked up from PriceManager through the Product on every
 * read, nothing is stored. The localized getters return the Russian text only when the profile
 * language is Russian and fall back to English for anything else. Upgrade values are per-step
 * increments that the stat helpers add up cumulatively.
 */
using Assets.Scripts.Utils.Price;
using UnityEngine;
using Product = Assets.Scripts.Utils.Price.Product;

namespace Assets.Resources.Objects.Helicopters.Scripts.Info
{
    public abstract class HelicopterModelTypeDataBase
    {
        public abstract int AutoAimingRocketDamage { get; }
        public abstract int BulletDamage { get; }
        public abstract AudioClip EngineSound { get; }
        public abstract int ExperienceBonusInPercentage { get; }
        public abstract HelicopterModelType HelicopterModelType { get; }
        public abstract int MaxAutoAimingRocketCount { get; }
        public abstract int MaxBulletCount { get; }
        public abstract int MaxHitPoints { get; }
        public abstract int MaxRocketCount { get; }
        public abstract int MaxSpeed { get; }
        public abstract int MoneyBonusInPercentage { get; }
        public abstract Product Product { get; }
        public abstract int RocketDamage { get; }
        protected abstract string DescriptionEng { get; }
        protected abstract string DescriptionRus { get; }
        protected abstract string FullNameEng { get; }
        protected abstract string FullNameRus { get; }
        protected abstract string ShortNameEng { get; }
        protected abstract string ShortNameRus { get; }

        public virtual Vector3 BackRotorAxis
        {
            get { return Vector3.up; }
        }

        /// <summary>
        /// A gold product divides its silver value by 10000 with truncation, e.g. 35000 gives 3
        /// while CostInGold rounds to 4. Each read queries PriceManager twice, once for the value
        /// and once for the currency flag.
        /// </summary>
        public int Cost
        {
            get
            {
                var bar = this.CostInSilver;
                return this.IsGold ? bar / 10000 : bar;
            }
        }

        public int CostInGold
        {
            // Rounds to nearest, and Unity rounds halves to even, so 25000 gives 2.
            get { return Mathf.RoundToInt(this.CostInSilver / 10000f); }
        }

        public int CostInSilver
        {
            get { return PriceManager.GetPrice(this.Product).ValueInSilver; }
        }

        public string Description
        {
            get
            {
                string description;
                // Any language other than Russian, including ones added later, gets the English
                // text.
                switch (Profile.ProfileData.Language)
                {
                    case Language.English:
                        description = this.DescriptionEng;
                        break;
                    case Language.Russian:
                        description = this.DescriptionRus;
                        break;
                    default:
                        description = this.DescriptionEng;
                        break;
                }
                return description;
            }
        }

        public string FullName
        {
            get
            {
                string fullName;
                switch (Profile.ProfileData.Language)
                {
                    case Language.English:
                        fullName = this.FullNameEng;
                        break;
                    case Language.Russian:
                        fullName = this.FullNameRus;
                        break;
                    default:
                        fullName = this.FullNameEng;
                        break;
                }
                return fullName;
            }
        }

        public bool IsGold
        {
            get { return PriceManager.GetPrice(this.Product).IsGold; }
        }

        public virtual Vector3 MainRotorAxis
        {
            get { return Vector3.forward; }
        }

        /// <summary>
        /// The default energy cap; HelicopterInfo copies it and clamps Energy to it.
        /// </summary>
        public virtual float MaxEnergy
        {
            get { return 8f; }
        }

        public string ShortName
        {
            get
            {
                string shortName;
                switch (Profile.ProfileData.Language)
                {
                    case Language.English:
                        shortName = this.ShortNameEng;
                        break;
                    case Language.Russian:
                        shortName = this.ShortNameRus;
                        break;
                    default:
                        shortName = this.ShortNameEng;
                        break;
                }
                return shortName;
            }
        }

        public virtual int UpgradeAutoAimingRocketDamageLevel1
        {
            get { return 5; }
        }

        public virtual int UpgradeAutoAimingRocketDamageLevel2
        {
            get { return 5; }
        }

        public virtual int UpgradeAutoAimingRocketDamageLevel3
        {
            get { return 10; }
        }

        /// <summary>
        /// Bullet damage increments with defaults of 1, 1 and 2, a total of 4 across the three
        /// levels.
        /// </summary>
        public virtual int UpgradeBulletDamageLevel1
        {
            get { return 1; }
        }

        public virtual int UpgradeBulletDamageLevel2
        {
            get { return 1; }
        }

        public virtual int UpgradeBulletDamageLevel3
        {
            get { return 2; }
        }

        /// <summary>
        /// Per-step, not running totals: HitPointsHelper sums them, so the defaults give +5, +10
        /// and +20 at levels 1–3.
        /// </summary>
        public virtual int UpgradeHitPointsLevel1
        {
            get { return 5; }
        }

        public virtual int UpgradeHitPointsLevel2
        {
            get { return 5; }
        }

        public virtual int UpgradeHitPointsLevel3
        {
            get { return 10; }
        }

        /// <summary>
        /// RocketHelper sums these, so the defaults give +2, +5 and +10 at levels 1–3.
        /// </summary>
        public virtual int UpgradeRocketDamageLevel1
        {
            get { return 2; }
        }

        public virtual int UpgradeRocketDamageLevel2
        {
            get { return 3; }
        }

        public virtual int UpgradeRocketDamageLevel3
        {
            get { return 5; }
        }

        /// <summary>
        /// SpeedHelper sums these, so the defaults give +5, +10 and +20 at levels 1–3.
        /// </summary>
        public virtual int UpgradeSpeedLevel1
        {
            get { return 5; }
        }

        public virtual int UpgradeSpeedLevel2
        {
            get { return 5; }
        }

        public virtual int UpgradeSpeedLevel3
        {
            get { return 10; }
        }
    }
}

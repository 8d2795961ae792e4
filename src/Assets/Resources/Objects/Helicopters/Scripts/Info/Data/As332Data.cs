/*
 * Supplies the fixed stats, engine sound, shop product and English and Russian texts for the AS
 * 332 model through constant overrides of HelicopterModelTypeDataBase. It has the lowest base
 * numbers of the three models, for example 65 auto-aiming rocket damage, 160 hit points and 5
 * percent bonuses. It holds no state, and it keeps the base class rotor axes.
 */
using Assets.Resources.Objects.Helicopters.Scripts;
using Assets.Resources.Objects.Helicopters.Scripts.Info;
using Assets.Scripts.Utils.Price;
using UnityEngine;

namespace Assets.Resources.Objects.Helicopters.Scripts.Info.Data
{
    public class As332Data : HelicopterModelTypeDataBase
    {
        /// <summary>
        /// Nothing to set up, since all data comes from the getters.
        /// </summary>
        public As332Data()
        {
            
        }

        /// <summary>
        /// Lowest base auto-aiming rocket damage of the three models; upgrade bonuses are added by
        /// AutoAimingRocketHelper.
        /// </summary>
        public override int AutoAimingRocketDamage { get { return 65; } }
        public override int BulletDamage { get { return 6; } }
        /// <summary>
        /// Read from the CommonGameObject singleton on every access.
        /// </summary>
        public override AudioClip EngineSound { get { return CommonGameObject.Instance.EngineAs332; } }
        public override int ExperienceBonusInPercentage { get { return 5; } }
        public override HelicopterModelType HelicopterModelType { get { return HelicopterModelType.As332; } }
        public override int MaxAutoAimingRocketCount { get { return 4; } }
        public override int MaxBulletCount { get { return 230; } }
        public override int MaxHitPoints { get { return 160; } }
        public override int MaxRocketCount { get { return 35; } }
        /// <summary>
        /// At 240 it is the slowest of the three, against 260 for the others.
        /// </summary>
        public override int MaxSpeed { get { return 240; } }
        public override int MoneyBonusInPercentage { get { return 5; } }
        public override Product Product { get { return Product.HelicopterAs332; } }
        /// <summary>
        /// Rocket damage of 25, below the 30 of the AH-1W and AH-64.
        /// </summary>
        public override int RocketDamage { get { return 25; } }
        protected override string ShortNameEng { get { return "AS 332"; } }
        protected override string ShortNameRus { get { return "AS 332"; } }
        protected override string FullNameEng { get { return "AS 332 Super Puma"; } }
        protected override string FullNameRus { get { return "AS 332 Супер Пума"; } }
        /// <summary>
        /// Verbatim string; an accented letter is kept as written.
        /// </summary>
        protected override string DescriptionEng
        {
            get
            {
                return
@"The Eurocopter AS332 Super Puma is a four-bladed, twin-engine, medium-size utility helicopter marketed for both civil and military use. Originally designed and built by Aérospatiale, it is an enlarged and re-engined version of the original Aérospatiale Puma. The Super Puma first flew on 13 September 1978.";
            }
        }

        /// <summary>
        /// Verbatim string whose line breaks and doubled quotes carry into the returned text.
        /// </summary>
        protected override string DescriptionRus
        {
            get
            {
                return
@"AS 332 Super Puma — многоцелевой вертолёт.
Первый полёт состоялся 13 сентября 1978 г., серийное производство было начато в 1980 году.
AS.332 ""Super Puma"" выпускался в различных модификациях.";
            }
        }
    }
}

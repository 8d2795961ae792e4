/*
 * Gives the Uh1 model its fixed stats, engine sound and English and Russian texts by overriding
 * getters of HelicopterModelTypeDataBase. It overrides neither rotor axis, so both come from the
 * base class. Every numeric getter holds the lowest value among these data classes or ties for it,
 * for example 160 hit points and 220 speed.
 */
using Assets.Scripts.Utils.Price;
using UnityEngine;

namespace Assets.Resources.Objects.Helicopters.Scripts.Info.Data
{
    /// <summary>
    /// Ties HelicopterModelType.Uh1 to Product.HelicopterUh1 and the values below.
    /// </summary>
    public class Uh1Data : HelicopterModelTypeDataBase
    {
        /// <summary>
        /// The constructor is empty, and no fields are set.
        /// </summary>
        public Uh1Data()
        {
        }

        /// <summary>
        /// 65 is the smallest auto-aiming rocket damage of all the models.
        /// </summary>
        public override int AutoAimingRocketDamage { get { return 65; } }
        /// <summary>
        /// 5 per bullet is the lowest of all the models, across 200 bullets at most.
        /// </summary>
        public override int BulletDamage { get { return 5; } }
        /// <summary>
        /// Read through CommonGameObject.Instance on each call, so that singleton must already
        /// exist.
        /// </summary>
        public override AudioClip EngineSound { get { return CommonGameObject.Instance.EngineUh1; } }
        /// <summary>
        /// Zero for both experience and money, as in Mi8Data, Pah2Data and X2Data.
        /// </summary>
        public override int ExperienceBonusInPercentage { get { return 0; } }
        public override HelicopterModelType HelicopterModelType { get { return HelicopterModelType.Uh1; } }
        public override int MaxAutoAimingRocketCount { get { return 3; } }
        public override int MaxBulletCount { get { return 200; } }
        public override int MaxHitPoints { get { return 160; } }
        public override int MaxRocketCount { get { return 35; } }
        public override int MaxSpeed { get { return 220; } }
        public override int MoneyBonusInPercentage { get { return 0; } }
        public override Product Product { get { return Product.HelicopterUh1; } }
        /// <summary>
        /// Ties with Mi8Data for the lowest rocket damage, 20.
        /// </summary>
        public override int RocketDamage { get { return 20; } }

        protected override string ShortNameEng { get { return "UH-1"; } }
        protected override string ShortNameRus { get { return "UH-1"; } }
        protected override string FullNameEng { get { return "UH-1 Iroquous"; } }
        protected override string FullNameRus { get { return "UH-1 Ирокез"; } }

        /// <summary>
        /// The blank line inside the verbatim string is kept as part of the text.
        /// </summary>
        protected override string DescriptionEng { get { return @"The Bell UH-1 Iroquois is a military helicopter powered by a single, turboshaft engine, with a two-bladed main rotor and tail rotor. The helicopter was developed by Bell Helicopter to meet the United States Army's requirement for a medical evacuation and utility helicopter in 1952, and first flew on 20 October 1956. Ordered into production in March 1960, the UH-1 was the first turbine-powered helicopter to enter production for the United States military, and more than 16,000 have been produced worldwide.

The first combat operation of the UH-1 was in the service of the U.S. Army during the Vietnam War."; } }
        protected override string DescriptionRus { get { return @"Белл UH-1 «Ирокез» (англ. Bell UH-1 Iroquois) — американский многоцелевой вертолёт фирмы Bell Helicopter Textron, также известный как «Хьюи» (Huey). Одна из самых известных и массовых машин в истории вертолётостроения. Текущий вариант вертолёта, используемый в корпусе морской пехоты США — UH-1Y"; } }
    }
}

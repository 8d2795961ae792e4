/*
 * Provides the constant stats, engine sound and localized texts for one helicopter model through
 * overrides of HelicopterModelTypeDataBase. All values are literals with no stored state.
 * EngineSound is resolved through CommonGameObject.Instance on every read, so that singleton must
 * exist by then.
 */
using Assets.Scripts.Utils.Price;
using UnityEngine;

namespace Assets.Resources.Objects.Helicopters.Scripts.Info.Data
{
    // MD500
    public class Md500Data : HelicopterModelTypeDataBase
    {
        #region Properties

        public override int AutoAimingRocketDamage
        {
            // Weakest auto-aiming setup among these classes. 50 damage over 3 rockets totals 150
            // per full load.
            get { return 50; }
        }

        public override int BulletDamage
        {
            // 5 damage over 190 bullets gives at most 950 per full gun load, the lowest of these
            // models.
            get { return 5; }
        }

        public override AudioClip EngineSound
        {
            get { return CommonGameObject.Instance.EngineMd500; }
        }

        public override int ExperienceBonusInPercentage
        {
            // The literal 00 is the integer 0, so this model gives no experience bonus. The money
            // bonus below is also 0.
            get { return 00; }
        }

        public override HelicopterModelType HelicopterModelType
        {
            get { return HelicopterModelType.Md500; }
        }

        public override int MaxAutoAimingRocketCount
        {
            get { return 3; }
        }

        public override int MaxBulletCount
        {
            get { return 190; }
        }

        public override int MaxHitPoints
        {
            // 150, the lowest maximum hit points among these model classes.
            get { return 150; }
        }

        public override int MaxRocketCount
        {
            get { return 40; }
        }

        public override int MaxSpeed
        {
            // 230, the lowest speed among these classes.
            get { return 230; }
        }

        public override int MoneyBonusInPercentage
        {
            get { return 00; }
        }

        public override Product Product
        {
            get { return Product.HelicopterMd500; }
        }

        public override int RocketDamage
        {
            // 20 per rocket over 40 rockets totals 800 per full load.
            get { return 20; }
        }

        protected override string DescriptionEng
        {
            // Each \r\n\r\n in the English text leaves a blank line between paragraphs.
            get { return "The successful Hughes 500/MD 500 series began life in response to a US Army requirement for a light observation helicopter. Prior to the OH-6's first flight, Hughes announced it was developing a civil version, to be marketed as the Hughes 500, available in basic five and seven seat configurations. A utility version with a more powerful engine was offered as the 500U (later called the 500C).\r\n\r\nThe improved Hughes 500D became the primary model in 1976, with a more powerful engine, a T-tail, and new five-blade main rotor; a four-blade tail rotor was optional. The 500D was replaced by the 500E from 1982 with a pointed nose and various interior improvements such as greater head and leg room. The 530F was a more powerful version of the 500E optimized for hot and high work.\r\n\r\nMcDonnell Douglas acquired Hughes Helicopters in January 1984, and from August 1985 the 500E and 530F were built as the MD 500E and MD 530F Lifter. Following the 1997 Boeing/McDonnell Douglas merger, Boeing sold the former MD civil helicopter lines to MD Helicopters in early 1999.\r\n\r\nMilitary variants are marketed under the MD 500 Defender name."; }
        }

        protected override string DescriptionRus
        {
            get { return "Хьюз 500 (англ. Hughes 500; в настоящее время — MD 500) — обозначение семейства лёгких многоцелевых вертолётов гражданского и военного назначения, разработанных компанией Хьюз Геликоптерс. В настоящее (2010) время вертолеты выпускаются предприятием MD Helicopters.\r\n\r\nХьюз 500 является гражданской версией OH-6 «Кейюз», победившего в конкурсе Армии США на новый вертолёт наблюдения. Был разработан ряд модификаций машины, включая MD 520N, в котором реализована концепция NOTAR, и удлинённый MD 600. Военные варианты MD 500 носят название «Дефендер» (Defender)."; }
        }

        protected override string FullNameEng
        {
            // All four name getters return the same literal. The model's name is therefore
            // identical in both languages and in both short and full form, and changing one string
            // leaves the other three unchanged.
            get { return "MD500"; }
        }

        protected override string FullNameRus
        {
            get { return "MD500"; }
        }

        protected override string ShortNameEng
        {
            get { return "MD500"; }
        }

        protected override string ShortNameRus
        {
            get { return "MD500"; }
        }

        #endregion
    }
}

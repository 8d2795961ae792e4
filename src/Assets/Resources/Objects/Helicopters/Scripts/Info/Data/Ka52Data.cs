/*
 * Supplies constant combat stats, an engine sound and two-language texts for one helicopter model
 * by overriding HelicopterModelTypeDataBase. The class has no fields, so every read gives the same
 * result; EngineSound alone depends on the shared CommonGameObject.
 */
using Assets.Scripts.Utils.Price;
using UnityEngine;

namespace Assets.Resources.Objects.Helicopters.Scripts.Info.Data
{
    public class Ka52Data : HelicopterModelTypeDataBase
    {
        #region Properties

        public override int AutoAimingRocketDamage
        {
            // Same auto-aiming rocket damage as Ka50Data (80), but MaxAutoAimingRocketCount is 7,
            // so a full load totals 560 against 480.
            get { return 80; }
        }

        public override int BulletDamage
        {
            // Per-bullet damage. With 250 bullets a full gun load totals 9 × 250 = 2250.
            get { return 9; }
        }

        public override AudioClip EngineSound
        {
            get { return CommonGameObject.Instance.EngineKa52; }
        }

        public override int ExperienceBonusInPercentage
        {
            // The literal 00 is just the integer 0, so this model grants no extra experience. The
            // money bonus below is 0 in the same way.
            get { return 00; }
        }

        public override HelicopterModelType HelicopterModelType
        {
            get { return HelicopterModelType.Ka52; }
        }

        public override int MaxAutoAimingRocketCount
        {
            get { return 7; }
        }

        public override int MaxBulletCount
        {
            get { return 250; }
        }

        public override int MaxHitPoints
        {
            get { return 220; }
        }

        public override int MaxRocketCount
        {
            get { return 60; }
        }

        public override int MaxSpeed
        {
            // 270, which is 20 above Ka50Data's 250 and equal to Mi28Data.
            get { return 270; }
        }

        public override int MoneyBonusInPercentage
        {
            get { return 00; }
        }

        public override Product Product
        {
            get { return Product.HelicopterKa52; }
        }

        public override int RocketDamage
        {
            // Lower per-rocket damage than Ka50Data (30 vs 35) is offset by capacity. 60 rockets
            // give 60 × 30 = 1800, against 1750.
            get { return 30; }
        }

        protected override string DescriptionEng
        {
            // English description with a single \r\n line break. Escaped quotes are returned as
            // literal quote marks.
            get { return "Multi-purpose all-weather combat helicopter Ka-52 \"Alligator\" - a double modification of the assaulting Ka-50. Designed for a wide range of combat missions day and night at any time of year with all the means of destruction Ka-50\r\nA large number of options for weapons is achieved placement on the right side of the mobile rapid-guns, as well as six hard points under the wing in various combinations ATGM rockets, missiles, air-to-air missiles, small arms and cannon, container type, and bombs of various caliber. On the combat power of weapons, \"Alligator\" is not inferior to the Ka-50 and exceeds all other existing combat helicopters. The total mass weapons of destruction on the underwing holders is 2000 kg."; }
        }

        protected override string DescriptionRus
        {
            get { return "Многоцелевой всепогодный боевой вертолет Ка-52 \"Аллигатор\" - двухместная модификация ударного Ка-50. Предназначен для решения широкого круга боевых задач днем и ночью в любое время года с применением всех средств поражения Ка-50\r\nБольшое число вариантов вооружения достигается размещением на правом борту скорострельной подвижной пушки, а также на шести точках подвески под крылом в различных сочетаниях ПТУР, НАР, ракет \"воздух-воздух\", стрелково-пушечного оружия контейнерного типа и бомб различного калибра. По боевой мощи оружия \"Аллигатор\" не уступает Ка-50 и превосходит все остальные существующие боевые вертолеты. Общая масса средств поражения на подкрыльевых держателях составляет 2000 кг."; }
        }

        protected override string FullNameEng
        {
            // Full names carry the nickname, while ShortNameEng and ShortNameRus return the
            // identical bare designation.
            get { return "KA-52 Alligator"; }
        }

        protected override string FullNameRus
        {
            get { return "KA-52 Аллигатор"; }
        }

        protected override string ShortNameEng
        {
            get { return "KA-52"; }
        }

        protected override string ShortNameRus
        {
            get { return "KA-52"; }
        }

        #endregion
    }
}

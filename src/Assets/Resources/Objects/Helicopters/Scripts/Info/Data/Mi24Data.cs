/*
 * Gives one helicopter model its fixed combat numbers, engine sound and two-language names and
 * descriptions by overriding HelicopterModelTypeDataBase. The values are literals and the class
 * keeps no state. The engine clip is fetched from the shared CommonGameObject on each access.
 */
using Assets.Scripts.Utils.Price;
using UnityEngine;

namespace Assets.Resources.Objects.Helicopters.Scripts.Info.Data
{
    // MI24
    public class Mi24Data : HelicopterModelTypeDataBase
    {
        #region Properties

        public override int AutoAimingRocketDamage
        {
            // 70 damage over 5 auto-aiming rockets totals 350 per full load.
            get { return 70; }
        }

        public override int BulletDamage
        {
            // 7 per bullet over 220 bullets gives up to 1540 per full gun load.
            get { return 7; }
        }

        public override AudioClip EngineSound
        {
            // EngineMi24 is also the clip Mi28Data returns, so changing it on CommonGameObject
            // changes the sound of both models.
            get { return CommonGameObject.Instance.EngineMi24; }
        }

        public override int ExperienceBonusInPercentage
        {
            // The literal 00 is simply 0, so this model grants no experience bonus.
            // MoneyBonusInPercentage below is 0 as well.
            get { return 00; }
        }

        public override HelicopterModelType HelicopterModelType
        {
            get { return HelicopterModelType.Mi24; }
        }

        public override int MaxAutoAimingRocketCount
        {
            get { return 5; }
        }

        public override int MaxBulletCount
        {
            get { return 220; }
        }

        public override int MaxHitPoints
        {
            // 210 hit points, between Md500Data's 150 and the 220 of Ka50Data and Ka52Data.
            get { return 210; }
        }

        public override int MaxRocketCount
        {
            get { return 40; }
        }

        public override int MaxSpeed
        {
            get { return 240; }
        }

        public override int MoneyBonusInPercentage
        {
            get { return 00; }
        }

        public override Product Product
        {
            get { return Product.HelicopterMi24; }
        }

        public override int RocketDamage
        {
            // 30 per rocket over 40 rockets totals 1200 per full load.
            get { return 30; }
        }

        protected override string DescriptionEng
        {
            // English description, returned as a single paragraph with escaped quotes kept as
            // literal quote marks.
            get { return "After a brutal learning curve in the face of Afghan rebels, Mi-24 pilots learned to be dangerous themselves, and the rebels called the Mi-24 \"Shaitan-Arba\" (Satan's Chariot)\" In one case, a Mi-24 pilot who was out of ammunition managed to rescue a company of infantry by maneuvering aggressively towards Mujahideen guerrillas and scaring them off. The Mi-24 was popular with ground troops, since it could stay on the battlefield and provide fire as needed, while \"fast mover\" strike jets could only stay for a short time before heading back to base to refuel."; }
        }

        protected override string DescriptionRus
        {
            // Russian text that uses \r\n\r\n for its paragraph break. It is a separate literal
            // from the English one.
            get { return "Ми-24 (по классификации НАТО англ. Hind — «Батрак») — советский транспортно-боевой вертолёт разработки ОКБ М. Л. Миля. Стал первым советским и вторым в мире (после AH-1 «Кобра») специализированным боевым вертолётом. Серийный выпуск начался в 1971 году. Имеет множество модификаций, экспортировался во многие страны мира. Активно использовался в годы Афганской войны, в период боевых действий в Чечне, а также во многих региональных конфликтах. Производится на ОАО «Роствертол» (Ранее — РВПО).\r\n\r\nНеофициальное название — «Крокодил», вертолёты ранних выпусков называли также «Стакан» — из-за плоских стёкол кабин пилотов, вызывающих ассоциации с гранями граненого стакана."; }
        }

        protected override string FullNameEng
        {
            // The English names are separate literals from the Russian names below. Editing one
            // language's name leaves the other as it is.
            get { return "Мi-24 Hind"; }
        }

        protected override string FullNameRus
        {
            get { return "Ми-24 Крокодил"; }
        }

        protected override string ShortNameEng
        {
            get { return "Мi-24"; }
        }

        protected override string ShortNameRus
        {
            get { return "Ми-24"; }
        }

        #endregion
    }
}

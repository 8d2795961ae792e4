/*
 * Defines a helicopter model's constant stats, engine sound and display texts by overriding
 * HelicopterModelTypeDataBase members. Every numeric value is a literal, so tuning the model means
 * editing these getters. Nothing is cached: repeated reads return the same values, and EngineSound
 * is looked up on the CommonGameObject singleton each time.
 */
using Assets.Scripts.Utils.Price;
using UnityEngine;

namespace Assets.Resources.Objects.Helicopters.Scripts.Info.Data
{
    public class Ka58Data : HelicopterModelTypeDataBase
    {
        #region Properties

        public override int AutoAimingRocketDamage
        {
            // Highest auto-aiming rocket damage among the model classes shown here. Combined with
            // 10 rockets, a full load totals 100 × 10 = 1000.
            get { return 100; }
        }

        public override int BulletDamage
        {
            // 10 per bullet over 300 bullets gives up to 3000 gun damage per full load, the
            // largest of these classes.
            get { return 10; }
        }

        public override AudioClip EngineSound
        {
            get { return CommonGameObject.Instance.EngineKa58; }
        }

        public override int ExperienceBonusInPercentage
        {
            get { return 00; }
        }

        public override HelicopterModelType HelicopterModelType
        {
            get { return HelicopterModelType.Ka58; }
        }

        public override int MaxAutoAimingRocketCount
        {
            get { return 10; }
        }

        public override int MaxBulletCount
        {
            get { return 300; }
        }

        public override int MaxHitPoints
        {
            // 300 hit points, the most of any model defined in these classes.
            get { return 300; }
        }

        public override int MaxRocketCount
        {
            get { return 65; }
        }

        public override int MaxSpeed
        {
            // 290, the top value among these classes; the next highest are 270 (Ka52Data,
            // Mi28Data).
            get { return 290; }
        }

        public override int MoneyBonusInPercentage
        {
            get { return 00; }
        }

        public override Product Product
        {
            get { return Product.HelicopterKa58; }
        }

        public override int RocketDamage
        {
            // 40 per rocket over 65 rockets gives 2600 per full load.
            get { return 40; }
        }

        protected override string DescriptionEng
        {
            // Unlike most descriptions here, this text has no \r\n breaks and separates items with
            // the literal token BR. The getter returns the string exactly as written.
            get { return "The newest ``invisible`` Russian helicopter, manufactured using stealth technology. At the same time, the use of composed materials and a concealed weapons mount improves the helicopter`s responsiveness, and the use of an internal mount and shortened external pylons makes it possible to carry on board about two metric tons of weapons, including a guided ground missile system, air-to-ground rocket launcher, and anti-aircraft missile systems.The helicopter differs from previous models by its higher maximum speed, its precision aiming equipment for its on-board artillery system, and its increased maneuverability and responsiveness. Maximum speed is achieved when the external pylons for hung equipment are removed. BR BR Weaponry (6 mounts, 2 of them internal): BR - built-in 30mm 2A42M cannon BR - Vikhr guided anti-tank rocket BR - Igla-V rocket launcher BR - Kh-29T rocket launcher BR - S-8 unguided folding-fin rocket BR BR"; }
        }

        protected override string DescriptionRus
        {
            // Russian text that mixes \r\n breaks with literal BR tokens. It is kept apart from
            // the English literal, so each is edited independently.
            get { return "Новейший  из Российских`` вертолетов -невидимок``, изготовленный с использованием технологии \"стелс\". \r\nВ то же время, использование композиционных материалов и скрытого оружия  серьезно  улучшает характеристики управления вертолета и использование внутреннего монтажа и сокращения  внешних пилонов позволяет иметь на борту около двух тонн оружия, в том числе  РК, класса \"воздух-земля\" ракетная установка, и зенитно-ракетные системы воздух-воздух.\r\nВертолет отличается от предыдущих моделей более высокой максимальной скоростью, точности прицельного оборудование для своей системы бортовой системы вооружения, и его повышенную маневренность и оперативность. Максимальная скорость достигается приубранных  внешних пилонах, \r\nВооружение (6 монтирует, из них 2 внутренних): BR - встроенная 30-мм пушки 2A42M BR - Вихрь руководствоваться ракеты противотанковых BR - Игла-V ракетная установка БР - Х-29Т ракетная установка БР - С-8 для запуска неуправляемых крылатых  ракет"; }
        }

        protected override string FullNameEng
        {
            // The full names add the nickname in each language, while both short names return the
            // same designation.
            get { return "KA-58 Black Ghost"; }
        }

        protected override string FullNameRus
        {
            get { return "KA-58 Черный призрак"; }
        }

        protected override string ShortNameEng
        {
            get { return "KA-58"; }
        }

        protected override string ShortNameRus
        {
            get { return "KA-58"; }
        }

        #endregion
    }
}

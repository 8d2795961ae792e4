/*
 * Describes one helicopter model as a fixed set of combat stats, an engine sound and display texts
 * in two languages, by overriding members of HelicopterModelTypeDataBase with constant values.
 * Every getter returns a literal or a lookup, and the class has no fields, so properties can be
 * read in any order and repeated reads give the same result. EngineSound is the exception: it
 * reaches into the shared CommonGameObject on each read. The name and description members are
 * protected, so only code in this class hierarchy reads them.
 */
using Assets.Scripts.Utils.Price;
using UnityEngine;

namespace Assets.Resources.Objects.Helicopters.Scripts.Info.Data
{
    // KA-50
    public class Ka50Data : HelicopterModelTypeDataBase
    {
        #region Properties

        /// <summary>
        /// Damage of one auto-aiming rocket hit. At 80 it is more than double RocketDamage (35), so
        /// one auto-aiming rocket is worth over two unguided ones.
        /// </summary>
        public override int AutoAimingRocketDamage
        {
            get { return 80; }
        }

        /// <summary>
        /// Damage per bullet. With MaxBulletCount at 240, a full gun load deals at most 8 × 240 =
        /// 1920.
        /// </summary>
        public override int BulletDamage
        {
            get { return 8; }
        }

        public override AudioClip EngineSound
        {
            // The clip is not stored here; each read goes through the CommonGameObject singleton.
            // That instance must exist when the sound is requested, and swapping the clip there
            // changes what this model plays.
            get { return CommonGameObject.Instance.EngineKa50; }
        }

        public override int ExperienceBonusInPercentage
        {
            // Whole-number percentage. Together with the 15 in MoneyBonusInPercentage, these are
            // the only non-zero bonuses among the model classes shown here; the rest return 0.
            get { return 15; }
        }

        public override HelicopterModelType HelicopterModelType
        {
            // Enum value that identifies which model these data belong to. It must match this
            // class, or lookups by model type would pair the wrong stats with the model.
            get { return HelicopterModelType.Ka50; }
        }

        public override int MaxAutoAimingRocketCount
        {
            // Capacity of auto-aiming rockets. A full load at 80 damage each totals 6 × 80 = 480.
            get { return 6; }
        }

        public override int MaxBulletCount
        {
            get { return 240; }
        }

        /// <summary>
        /// Equal to Ka52Data's 220. It is below Mi28Data's 240 and Ka58Data's 300.
        /// </summary>
        public override int MaxHitPoints
        {
            get { return 220; }
        }

        public override int MaxRocketCount
        {
            // Unguided rocket capacity. A full load at 35 damage each totals 50 × 35 = 1750, the
            // same total Mi28Data reaches.
            get { return 50; }
        }

        public override int MaxSpeed
        {
            // A plain integer with no unit attached. 250 sits between Mi28Data/Ka52Data (270) and
            // Mi24Data (240).
            get { return 250; }
        }

        public override int MoneyBonusInPercentage
        {
            get { return 15; }
        }

        public override Product Product
        {
            // Links this model to its entry in the Product enumeration from the pricing namespace
            // imported at the top.
            get { return Product.HelicopterKa50; }
        }

        public override int RocketDamage
        {
            get { return 35; }
        }

        protected override string DescriptionEng
        {
            // Localized description. Each \r\n pair starts a new line and \r\n\r\n leaves a blank
            // line between paragraphs; escaped quotes appear as literal quote marks in the
            // returned text.
            get { return "Ka-50\r\nThe Kamov Ka-50 \"Black Shark\" (Russian: Чёрная акула; Chornaya Akula Black Shark, NATO reporting name: Hokum A) is a single-seat Russian attack helicopter with the distinctive coaxial rotor system of the Kamov design bureau. It was designed in the 1980s and adopted for service in the Russian army in 1995. It is currently manufactured by the Progress company in Arsenyev.\r\n\r\nThe Ka-50 was designed to be small, fast and agile to improve survivability and lethality. For minimal weight and size (thus maximum speed and agility) it was—uniquely among gunships–to be operated by a single pilot only. Kamov concluded after thorough research of helicopter combat in Afghanistan and other war zones that the typical attack mission phases of low-level approach, pop-up target acquisition and weapon launch do not simultaneously demand navigation, maneuvering and weapons operation of the pilot; and thus with well-designed support automation a single pilot can carry out the entire mission alone.\r\n\r\nLike other Kamov helicopters, it features Kamov's characteristic contra-rotating co-axial rotor system, which removes the need for the entire tail rotor assembly and improves the aircraft's aerobatic qualities—it can perform loops, rolls and “the funnel” (circle-strafing), where the aircraft maintains a line-of-sight to the target while flying circles of varying altitude, elevation and airspeed around it. Using two rotors means that a smaller rotor with slower-moving rotor tips can be used compared to a single-rotor design."; }
        }

        protected override string DescriptionRus
        {
            // Russian counterpart of DescriptionEng. It is a separate literal, so changing one
            // language's text never updates the other.
            get { return "Описание:\r\n\r\nРабота по созданию боевого вертолета Ка-50 началась на Вертолетном научно-техническом комплексе им. Н.И. Камова в 1977 г. Основу парка боевых вертолетов Советской армии в то время составляли Ми-24, которые по своим характеристикам не могли противостоять новому американскому боевому вертолету огневой поддержки AH-64 \"Апач\", разработка которого шла полным ходом.\r\nИспользуя соосную схему (при этой схеме несущие винты расположены на одной оси и вращаются в противоположном направлении), конструкторам удалось создать вертолет простой в управлении, как в ручном, так и в автоматическом режиме, имеющий отличную маневренность и высокую боевую живучесть. Его скороподъемность достигает 30 м/с.\r\nКа-50 способен перемещаться боком, т.е. скользить со скоростью 80 км/ч, и летать назад со скоростью 90 км/ч. Перемена направления движения на противоположное происходит за несколько секунд. Ка-50 единственный в мире вертолет способный в течении 12 часов висеть на одном месте.\r\nОснову боевой мощи Ка-50 составляют противотанковое управляемое вооружение, неуправляемые ракеты и пушка. Сверхзвуковые противотанковые ракеты \"Вихрь\" способны поражать как наземные, так и перемещающиеся, со скоростью 800 км/ч, воздушные цели. Мощна япушечная установка калибра 30 мм имеет переменный темп стрельбы и выбор типа снаряда из двух патронных ящиков, снаряженных бронебойными и осколочно-фугасными снарядами, что позволило на 30% повысить эффективность поражения бронированных и воздушных целей. Пушка имеет возможность перемещаться в вертикальной и горизонтальной плоскостях, выдерживая направления стрельбы.\r\nОсобенно тщательно разработаны элементы защиты пилота и топливной системы. Пилот Ка-50 размещен в полностью бронированной кабине и имеет возможность катапультироваться при любой скорости и высоте. Особенности размещения топливной системы исключают возможность возникновения пожара при аварийной жесткой посадке. Вернолет способен продолжать полет на одном двигателе при пожаре другого.\r\nКа-50, выполнивший свой первый полет летом 1982 г., по мнению специалистов ВВС, а так же зарубежных экспертов - не просто хорошая машина, это новое направление в вертолетостроении и тактике армейской авиации. И не случайно он был принят на вооружение армии России, как вертолет XXI века.\r\n\r\nИстория:\r\n\r\nКа-50 (Hokum A по классификации НАТО, известен под именем «Чёрная акула») — советский/российский боевой одноместный ударный вертолёт, предназначенный для поражения бронетанковой и механизированной техники, воздушных целей и живой силы на поле боя.\r\n\r\nВертолёт, разработанный ОКБ Камова под руководством главного конструктора Сергея Викторовича Михеева, принят на вооружение в 1995 году.\r\n\r\nСерийное производство прекращено с января 2009 года[1], в дальнейшем планируется производство только его обновлённой двухместной модификации — Ка-52 "; }
        }

        protected override string FullNameEng
        {
            // Full names include the model's nickname. The short names below are the bare
            // designation and are the same string in both languages.
            get { return "KA-50 Black Shark"; }
        }

        protected override string FullNameRus
        {
            get { return "KA-50 Черная Акула"; }
        }

        protected override string ShortNameEng
        {
            get { return "KA-50"; }
        }

        protected override string ShortNameRus
        {
            get { return "KA-50"; }
        }

        #endregion
    }
}

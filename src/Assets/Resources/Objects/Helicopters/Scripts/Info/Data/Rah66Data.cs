/*
 * Defines the Rah66 model's fixed stats, engine sound and English and Russian names and
 * descriptions through overrides of HelicopterModelTypeDataBase getters. Every getter returns a
 * constant, except EngineSound, which reads CommonGameObject.Instance. The class overrides
 * BackRotorAxis but not MainRotorAxis, so the main rotor axis comes from the base class.
 */
using Assets.Scripts.Utils.Price;
using UnityEngine;

namespace Assets.Resources.Objects.Helicopters.Scripts.Info.Data
{
    /// <summary>
    /// Declared internal rather than public like the other data classes, so only code in the same
    /// assembly can name this type.
    /// </summary>
    internal class Rah66Data : HelicopterModelTypeDataBase
    {
        /// <summary>
        /// The constructor is empty, and instances carry no state.
        /// </summary>
        public Rah66Data()
        {
        }

        /// <summary>
        /// The 95 damage per auto-aiming rocket is 2.7 times RocketDamage (35), and only X2Data
        /// (110) is higher.
        /// </summary>
        public override int AutoAimingRocketDamage { get { return 95; } }
        /// <summary>
        /// Sets the rear rotor axis to Vector3.up, the same value that Uh60Data and X2Data use.
        /// </summary>
        public override Vector3 BackRotorAxis { get { return Vector3.up; } }
        public override int BulletDamage { get { return 10; } }
        public override AudioClip EngineSound { get { return CommonGameObject.Instance.EngineRah66; } }
        /// <summary>
        /// Thirty percent is the highest experience value among these classes, and
        /// MoneyBonusInPercentage below matches it. Uh60Data returns 25, and the rest return 0.
        /// </summary>
        public override int ExperienceBonusInPercentage { get { return 30; } }
        public override HelicopterModelType HelicopterModelType { get { return HelicopterModelType.Rah66; } }
        public override int MaxAutoAimingRocketCount { get { return 9; } }
        public override int MaxBulletCount { get { return 290; } }
        /// <summary>
        /// 280 hit points, behind only X2Data with 290.
        /// </summary>
        public override int MaxHitPoints { get { return 280; } }
        /// <summary>
        /// Sixty rockets, tied with X2Data for the largest plain rocket load.
        /// </summary>
        public override int MaxRocketCount { get { return 60; } }
        /// <summary>
        /// 280 is second to X2Data's 330.
        /// </summary>
        public override int MaxSpeed { get { return 280; } }
        public override int MoneyBonusInPercentage { get { return 30; } }
        public override Product Product { get { return Product.HelicopterRah66; } }
        public override int RocketDamage { get { return 35; } }
        
        /// <summary>
        /// Here the name getters come before the descriptions. The order has no effect, because
        /// each getter is separate.
        /// </summary>
        protected override string ShortNameEng { get { return "RAH-66"; } }
        protected override string ShortNameRus { get { return "RAH-66"; } }
        protected override string FullNameEng { get { return "RAH-66 Comanche"; } }
        protected override string FullNameRus { get { return "RAH-66 Команч"; } }

        /// <summary>
        /// Single-paragraph verbatim strings with no embedded quotes.
        /// </summary>
        protected override string DescriptionEng { get { return @"The Boeing/Sikorsky RAH-66 Comanche was an advanced U.S. Army military helicopter intended for the armed reconnaissance role, incorporating stealth technologies. It was also intended to designate targets for the AH-64 Apache. The RAH-66 program was canceled in 2004 before it was fielded."; }}
        protected override string DescriptionRus { get { return @"В 1991 году объединённая команда фирм Boeing и Sikorsky, представившая проект разведывательно-боевого вертолёта RAH-66, была признана победителем конкурса LHX (Light Helicopter Experimental, Вертолёты LHX предназначались для замены боевых вертолётов Bell AH-1, многоцелевых вертолётов Bell UH-1 и разведывательных вертолётов Bell OH-58 и Hughes OH-6. Предполагалось построить в 1990—1994 годах 4000-6000 вертолётов в разведывательном LHX-SCAT и многоцелевом LHX-UTIL вариантах. Общая стоимость разработки вертолётов оценивалась в 2.8 млрд долларов, а стоимость производства 24-36 млрд долларов, что делало программу LHX самой масштабной из всех вертолётных программ). Первый полёт опытного вертолёта RAH-66 «Comanche» состоялся 4 января 1996 года, лётные испытания второго опытного вертолёта планировалось начать в 1998 году, на 2001 год планировались лётные испытания для оценки тактических возможностей вертолётов, предназначенных для войсковых испытаний. Всего предполагалось построить шесть вертолётов для таких испытаний. Начало серийного производства планировалось на 2006 год, предполагалось, что Армии США будет поставлено 1292 вертолёта общей стоимостью более 34 млрд долларов."; }}
    }
}

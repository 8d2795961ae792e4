/*
 * Supplies the fixed stats, engine sound, shop product and English and Russian texts for the
 * AH-64D model by overriding HelicopterModelTypeDataBase members with constant getters. It has the
 * highest base damage, hit points, ammunition and bonus percentages of the three models shown, and
 * it alone among them overrides the rotor axes. No state is kept, so instances are
 * interchangeable, and callers reach the data through HelicopterModelTypeDataFactory.
 */
using Assets.Resources.Objects.Helicopters.Scripts;
using Assets.Resources.Objects.Helicopters.Scripts.Info;
using Assets.Scripts.Utils.Price;
using UnityEngine;

namespace Assets.Resources.Objects.Helicopters.Scripts.Info.Data
{
    public class Ah64Data : HelicopterModelTypeDataBase
    {
        /// <summary>
        /// Empty: every value is produced by a property override, so nothing has to be initialised.
        /// </summary>
        public Ah64Data()
        {
            
        }

        /// <summary>
        /// Base auto-aiming rocket damage of 85, the highest starting value of the three models;
        /// AutoAimingRocketHelper adds cumulative upgrade bonuses on top.
        /// </summary>
        public override int AutoAimingRocketDamage { get { return 85; } }
        /// <summary>
        /// Gives the tail rotor a forward axis, which this model sets explicitly while the other
        /// two models keep the base class value.
        /// </summary>
        public override Vector3 BackRotorAxis { get { return Vector3.forward; } }
        /// <summary>
        /// Base bullet damage of 9 before BulletHelper adds upgrade bonuses.
        /// </summary>
        public override int BulletDamage { get { return 9; } }
        /// <summary>
        /// Looked up on the CommonGameObject singleton at each read, so that instance must exist by
        /// then.
        /// </summary>
        public override AudioClip EngineSound { get { return CommonGameObject.Instance.EngineAh64; } }
        /// <summary>
        /// Experience and money bonuses are both 20 percent, the largest of the three models.
        /// </summary>
        public override int ExperienceBonusInPercentage { get { return 20; } }
        public override HelicopterModelType HelicopterModelType { get { return HelicopterModelType.Ah64; } }
        /// <summary>
        /// Expression-bodied form of the same constant getter; the main rotor turns about the up
        /// axis.
        /// </summary>
        public override Vector3 MainRotorAxis => Vector3.up;
        /// <summary>
        /// Capacities of 7 auto-aiming rockets, 260 bullets and 50 rockets, each above the other
        /// two models.
        /// </summary>
        public override int MaxAutoAimingRocketCount { get { return 7; } }
        public override int MaxBulletCount { get { return 260; } }
        /// <summary>
        /// The 250 hit points are the most of the three models.
        /// </summary>
        public override int MaxHitPoints { get { return 250; } }
        public override int MaxRocketCount { get { return 50; } }
        public override int MaxSpeed { get { return 260; } }
        public override int MoneyBonusInPercentage { get { return 20; } }
        public override Product Product { get { return Product.HelicopterAh64; } }
        /// <summary>
        /// Unguided rocket damage of 30 matches the AH-1W; only the auto-aiming rocket damage
        /// differs between them.
        /// </summary>
        public override int RocketDamage { get { return 30; } }
        /// <summary>
        /// Protected, so only the base class or subclasses read the language variants; both short
        /// names use the same Latin text.
        /// </summary>
        protected override string ShortNameEng { get { return "AH-64D"; } }
        protected override string ShortNameRus { get { return "AH-64D"; } }
        protected override string FullNameEng { get { return "AH-64D Apache"; } }
        protected override string FullNameRus { get { return "AH-64D Апач"; } }
        /// <summary>
        /// Verbatim string whose line breaks become part of the returned text.
        /// </summary>
        protected override string DescriptionEng
        {
            get
            {
                return
@"The Boeing AH-64 Apache is a four-blade, twin-engine attack helicopter with a tailwheel-type landing gear arrangement, and a tandem cockpit for a crew of two. The Apache was developed as Model 77 by Hughes Helicopters for the United States Army's Advanced Attack Helicopter program to replace the AH-1 Cobra. First flown on 30 September 1975, the AH-64 features a nose-mounted sensor suite for target acquisition and night vision systems. The Apache is armed with a 30-millimeter (1.2 in) M230 Chain Gun carried between the main landing gear, under the aircraft's forward fuselage. It has four hardpoints mounted on stub-wing pylons, typically carrying a mixture of AGM-114 Hellfire and Hydra 70 rocket pods. The AH-64 also features double- and triple-redundant aircraft systems to improve survivability for the aircraft and crew in combat, as well as improved crash survivability for the pilots.

The U.S. Army is the primary operator of the AH-64, however it has also become the primary attack helicopter of several nations it has been exported to, including Greece, Japan, Israel, the Netherlands and Singapore; as well as being produced under license in the United Kingdom as the AgustaWestland Apache. U.S. AH-64s have served in conflicts in Panama, Persian Gulf War, Kosovo War, Afghanistan, and Iraq. Israel has made active use of the Apache in its military conflicts in Lebanon and Gaza Strip, while two coalition allies have deployed their AH-64s in Afghanistan and Iraq.";
            }
        }

        /// <summary>
        /// Verbatim Russian text; line breaks are kept and a doubled quote would yield one quote
        /// character.
        /// </summary>
        protected override string DescriptionRus
        {
            get
            {
                return
@"«Боевое крещение» AH-64 состоялось в ходе американского вторжения в Панаму в декабре 1989 года. Полученный боевой опыт был достаточно символическим: в операции приняли участие всего 11 машин. Состоялось несколько успешных пусков ракет AGM-114. Потерь не было, три вертолёта получили лёгкие повреждения.

Более серьёзным испытанием стала операция «Буря в пустыне» в 1991 году. Именно «Апачи» сделали первые выстрелы этой войны, атаковав в ночь на 17 января две иракские радиолокационные станции в районе Багдада, представлявшие угрозу для коалиционной авиации над иракской столицей. Оба радара были уничтожены. В дальнейшем AH-64 приняли участие в ряде пограничных столкновений с иракскими войсками в период воздушной фазы кампании. 24 февраля началось наземное наступление Многонациональных сил; за четыре дня наземной войны AH-64 проявили себя как эффективное противотанковое средство. Также они выполняли непосредственную поддержку войск, иногда взаимодействуя с штурмовиками A-10. Потери оказались очень невысоки для такой масштабной операции — всего три вертолёта (в том числе один потерян от огня противника), причём один из них был потерян в наземном пожаре до начала боевых действий.

В ходе военной операции НАТО против Югославии в 1999 году эскадрилья AH-64 была переброшена в Албанию и предназначалась для поддержки возможного сухопутного наступления в Косово. Однако в конце апреля — начале мая два «Апача» были потеряны во время тренировочных полётов над Албанией, экипаж одного из них погиб. В конечном счёте AH-64 не приняли участия в боевых операциях. По утверждениям некоторых неофициальных сербских источников, около десятка «Апачей» были выведены из строя 26 апреля в результате налёта сербской авиации на авиабазу Ринас, однако сам факт проведения этой операции не подтверждается ни командованием НАТО, ни официальными сербскими представителями.";
            }
        }
    }
}

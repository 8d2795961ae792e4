/*
 * Holds the fixed stats, engine sound and bilingual texts of the Pah2 model, each returned by an
 * override of a HelicopterModelTypeDataBase getter. It overrides neither MainRotorAxis nor
 * BackRotorAxis, so both come from the base class. Nothing is stored in fields, and EngineSound is
 * the only getter that reaches outside, through CommonGameObject.Instance.
 */
using Assets.Scripts.Utils.Price;
using UnityEngine;

namespace Assets.Resources.Objects.Helicopters.Scripts.Info.Data
{
    /// <summary>
    /// Maps HelicopterModelType.Pah2 and Product.HelicopterPah2 to the values below.
    /// </summary>
    public class Pah2Data : HelicopterModelTypeDataBase
    {
        /// <summary>
        /// The constructor is empty because all data lives in getters.
        /// </summary>
        public Pah2Data()
        {
        }

        /// <summary>
        /// At 80, its auto-aiming rocket damage sits between Mi8Data (70) and Uh60Data (85).
        /// </summary>
        public override int AutoAimingRocketDamage { get { return 80; } }
        public override int BulletDamage { get { return 8; } }
        /// <summary>
        /// Must not run before CommonGameObject.Instance exists, since the clip is read through it
        /// on each call.
        /// </summary>
        public override AudioClip EngineSound { get { return CommonGameObject.Instance.EnginePah2; } }
        /// <summary>
        /// Both percentage getters return 0 here, as they do in Mi8Data, Uh1Data and X2Data.
        /// </summary>
        public override int ExperienceBonusInPercentage { get { return 0; } }
        public override HelicopterModelType HelicopterModelType { get { return HelicopterModelType.Pah2; } }
        /// <summary>
        /// Six auto-aiming rockets against 55 plain ones, with 80 damage each against 25.
        /// </summary>
        public override int MaxAutoAimingRocketCount { get { return 6; } }
        public override int MaxBulletCount { get { return 245; } }
        public override int MaxHitPoints { get { return 200; } }
        public override int MaxRocketCount { get { return 55; } }
        /// <summary>
        /// Shares the 270 top value with Uh60Data, although this model has fewer hit points (200
        /// against 250).
        /// </summary>
        public override int MaxSpeed { get { return 270; } }
        public override int MoneyBonusInPercentage { get { return 0; } }
        public override Product Product { get { return Product.HelicopterPah2; } }
        public override int RocketDamage { get { return 25; } }

        /// <summary>
        /// The English and Russian descriptions are parallel texts in separate verbatim strings.
        /// </summary>
        protected override string DescriptionEng { get { return @"Feature of the new combat helicopter PAH-2 are: the ability to adopt a satisfied combat missions round the clock and in adverse weather conditions, high maneuverability and combat survivability and maintainability, a qualitatively new level of automation control onboard systems and armament, and the widespread use of composite materials.
All versions of the helicopter PAH-2 are based on a common basic structure (fuselage, engines, hydraulic, fuel and electrical systems, etc.), as well as the modular design of special equipment. The basis of the basic design scheme put single-rotor helicopter with tail rotor, two gas turbine engines and tricycle landing gear with tail wheel."; } }
        protected override string DescriptionRus { get { return @"Особенностью нового боевого вертолета PAH-2 являются: способность выпол-нять боевые задачи круглосуточно и в сложных метеорологических условиях, высокие маневренность, боевая живучесть и эксплуатационная технологичность, качественно новый уровень автоматизации управления бортовыми системами и вооружением, а также широкое применение композиционных материалов.
Все варианты вертолета PAH-2 основываются на единой базовой конструкции (фюзеляж, двигатели, гидравлические, топливные и электрические системы и т.д.), а также на модульной конструкции специального оборудования. В основу базовой конструкции положена схема одновинтового вертолета с рулевым винтом, двумя газотурбинными двигателями и трехстоечным шасси с хвостовым колесом."; } }
        protected override string FullNameEng { get { return "PAH-2 Tiger"; } }
        protected override string FullNameRus { get { return "PAH-2 Тигр"; } }
        /// <summary>
        /// The short name is the same string in both languages.
        /// </summary>
        protected override string ShortNameEng { get { return "PAH-2"; } }
        protected override string ShortNameRus { get { return "PAH-2"; } }
    }
}

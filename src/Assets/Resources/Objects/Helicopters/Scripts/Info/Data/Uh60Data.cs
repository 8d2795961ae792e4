/*
 * Supplies the Uh60 model's fixed stats, engine sound and bilingual names and descriptions as
 * overrides of HelicopterModelTypeDataBase getters. The numeric getters return constants, and
 * EngineSound reads a clip from CommonGameObject.Instance when called. It overrides BackRotorAxis
 * but leaves MainRotorAxis to the base class. With Rah66Data, it is one of only two models whose
 * percentage getters are non-zero.
 */
using Assets.Scripts.Utils.Price;
using UnityEngine;

namespace Assets.Resources.Objects.Helicopters.Scripts.Info.Data
{
    /// <summary>
    /// Binds HelicopterModelType.Uh60 and Product.HelicopterUh60 to the numbers below.
    /// </summary>
    public class Uh60Data : HelicopterModelTypeDataBase
    {
        /// <summary>
        /// The constructor is empty because the class holds no fields.
        /// </summary>
        public Uh60Data()
        {
        }

        /// <summary>
        /// The 85 damage per auto-aiming rocket is about 2.4 times RocketDamage (35).
        /// </summary>
        public override int AutoAimingRocketDamage { get { return 85; } }
        /// <summary>
        /// Sets the rear rotor axis to Vector3.up, matching Rah66Data and X2Data.
        /// </summary>
        public override Vector3 BackRotorAxis { get { return Vector3.up; } }
        public override int BulletDamage { get { return 10; } }
        public override AudioClip EngineSound { get { return CommonGameObject.Instance.EngineUh60; } }
        /// <summary>
        /// Twenty-five percent, five below Rah66Data's 30. MoneyBonusInPercentage uses the same
        /// figure.
        /// </summary>
        public override int ExperienceBonusInPercentage { get { return 25; } }
        public override HelicopterModelType HelicopterModelType { get { return HelicopterModelType.Uh60; } }
        public override int MaxAutoAimingRocketCount { get { return 8; } }
        public override int MaxBulletCount { get { return 275; } }
        /// <summary>
        /// 250 hit points places it third, after X2Data (290) and Rah66Data (280).
        /// </summary>
        public override int MaxHitPoints { get { return 250; } }
        /// <summary>
        /// 55 plain rockets, the same as Pah2Data, against 8 auto-aiming ones.
        /// </summary>
        public override int MaxRocketCount { get { return 55; } }
        /// <summary>
        /// 270, tied with Pah2Data.
        /// </summary>
        public override int MaxSpeed { get { return 270; } }
        public override int MoneyBonusInPercentage { get { return 25; } }
        public override Product Product { get { return Product.HelicopterUh60; } }
        /// <summary>
        /// Ties Rah66Data at 35 damage per rocket.
        /// </summary>
        public override int RocketDamage { get { return 35; } }

        /// <summary>
        /// Each doubled quote in the verbatim text gives one literal quote character, and the blank
        /// lines are kept.
        /// </summary>
        protected override string DescriptionEng { get { return @"UH-60
The UH-60 Black Hawk is a four-bladed, twin-engine, medium-lift utility helicopter manufactured by Sikorsky Aircraft. Sikorsky submitted the S-70 design for the United States Army's Utility Tactical Transport Aircraft System (UTTAS) competition in 1972.

The UH-60 features a four-blade main and tail rotors and is powered by two General Electric T700 turboshaft engines.The main rotor is fully articulated and has elastomeric bearings in the rotor head. The tail rotor is canted and features a rigid crossbeam.The helicopter has a long, low profile shape to meet the Army's requirement for transporting aboard a C-130 Hercules, with some disassembly.It can carry 11 troops with equipment, lift 2,600 lb (1,170 kg) of cargo internally or 9,000 lb (4,050 kg) of cargo (for UH-60L/M) externally by sling.

The Black Hawk helicopter series can perform a wide array of missions, including the tactical transport of troops, electronic warfare, and aeromedical evacuation. A VIP version known as the VH-60N is used to transport important government officials (e.g., Congress, Executive departments) with the helicopter's call sign of ""Marine One"" when transporting the President of the United States.In air assault operations it can move a squad of 11 combat troops or reposition a 105 mm M102 howitzer with thirty rounds ammunition, and a four-man crew in a single lift.The Black Hawk is equipped with advanced avionics and electronics for increased survivability and capability, such as the Global Positioning System."; } }
        /// <summary>
        /// The Russian text contains section headings and blank lines that are part of the returned
        /// string.
        /// </summary>
        protected override string DescriptionRus { get { return @"Описание:

Вертолет UH-60 Black Hawk (Sikorsky S-70) – многоцелевой вертолет, предназначался для замены машин Bell UH-1 и должен был перевозить 11 военнослужащих в ночном снаряжении.

История:

Поступил на вооружение Армии США, заменив вертолёт Bell UH-1.
Лётные испытания опытной модификции UH-60 были завершены в 1974 г., в 1976 г. вертолёт выиграл конкурс на поставку в Армию США."; } }
        protected override string FullNameEng { get { return "UH-60 Black Hawk"; } }
        protected override string FullNameRus { get { return "UH-60 Черный ястреб"; } }
        protected override string ShortNameEng { get { return "UH-60"; } }
        protected override string ShortNameRus { get { return "UH-60"; } }
    }
}

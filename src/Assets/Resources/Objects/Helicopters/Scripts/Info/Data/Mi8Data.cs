/*
 * Supplies the fixed combat stats, engine sound and English and Russian texts of the Mi8
 * helicopter model by overriding getters of HelicopterModelTypeDataBase. Each override returns a
 * constant, except EngineSound, which reads a field of the shared CommonGameObject.Instance on
 * every call, so the class keeps no state of its own. The public numeric getters carry damage,
 * capacity, speed and bonus values. The protected string getters hold names and descriptions that
 * only the base class and its subclasses can reach. Any member not overridden here takes its value
 * from HelicopterModelTypeDataBase.
 */
using Assets.Scripts.Utils.Price;
using UnityEngine;

namespace Assets.Resources.Objects.Helicopters.Scripts.Info.Data
{
    /// <summary>
    /// Binds HelicopterModelType.Mi8 and Product.HelicopterMi8 to the stat set below; it is one of
    /// the model data classes that derive from the same base.
    /// </summary>
    public class Mi8Data : HelicopterModelTypeDataBase
    {
        /// <summary>
        /// The constructor is empty because every value comes from a getter, so creating an
        /// instance sets no fields.
        /// </summary>
        public Mi8Data()
        {
        }

        /// <summary>
        /// Each auto-aiming rocket deals 70, which is 3.5 times the plain RocketDamage of 20 for
        /// this model.
        /// </summary>
        public override int AutoAimingRocketDamage { get { return 70; } }
        /// <summary>
        /// Sets the rear rotor axis to Vector3.right, the local x axis. Rah66Data, Uh60Data and
        /// X2Data use Vector3.up instead, and Pah2Data and Uh1Data keep the base value.
        /// </summary>
        public override Vector3 BackRotorAxis { get { return Vector3.right; } }
        /// <summary>
        /// Bullets hit far weaker than rockets (6 against 20), but MaxBulletCount allows far more
        /// of them (215 against 45).
        /// </summary>
        public override int BulletDamage { get { return 6; } }
        /// <summary>
        /// The clip is looked up each time rather than stored, so it reflects what the singleton
        /// holds at the call. CommonGameObject.Instance must be set before this getter runs, or the
        /// member access throws.
        /// </summary>
        public override AudioClip EngineSound { get { return CommonGameObject.Instance.EngineMi8; } }
        /// <summary>
        /// Reports 0, as MoneyBonusInPercentage does below; only Rah66Data (30) and Uh60Data (25)
        /// return non-zero percentages.
        /// </summary>
        public override int ExperienceBonusInPercentage { get { return 0; } }
        /// <summary>
        /// Pairs with Product.HelicopterMi8 further down; both getters name the same model.
        /// </summary>
        public override HelicopterModelType HelicopterModelType { get { return HelicopterModelType.Mi8; } }
        /// <summary>
        /// Sets the main rotor axis to Vector3.up, the local y axis. Among the data classes shown,
        /// only X2Data also overrides it, with Vector3.forward.
        /// </summary>
        public override Vector3 MainRotorAxis { get { return Vector3.up; } }
        /// <summary>
        /// Four auto-aiming rockets against 45 plain rockets, so the stronger weapon is also the
        /// scarcer one.
        /// </summary>
        public override int MaxAutoAimingRocketCount { get { return 4; } }
        public override int MaxBulletCount { get { return 215; } }
        /// <summary>
        /// Uh1Data is the only model with fewer hit points (160); the rest range up to 290 in
        /// X2Data.
        /// </summary>
        public override int MaxHitPoints { get { return 190; } }
        public override int MaxRocketCount { get { return 45; } }
        /// <summary>
        /// 230 is second lowest among the data classes, above Uh1Data at 220.
        /// </summary>
        public override int MaxSpeed { get { return 230; } }
        public override int MoneyBonusInPercentage { get { return 0; } }
        /// <summary>
        /// Links the model to its shop entry in Assets.Scripts.Utils.Price.
        /// </summary>
        public override Product Product { get { return Product.HelicopterMi8; } }
        public override int RocketDamage { get { return 20; } }

        /// <summary>
        /// The verbatim string keeps its line breaks as written, and each doubled quote inside it
        /// yields one literal quote character.
        /// </summary>
        protected override string DescriptionEng { get { return @"MI-8
The Mil Mi-8 (Russian Ми-8, NATO reporting name ""Hip"") is a medium twin-turbine transport helicopter that can also act as a gunship. The Mi-8 is the world's most-produced helicopter,and is used by over 50 countries. Russia is the largest operator of the Mi-8/Mi-17 helicopter.

The prototype V-8 was designed in 1960 based on the Mil Mi-4 with a larger cabin.Powered by a 2,010 kW (2,700 shp) Soloviev turboshaft engine, the V-8 first flew in July 1961.The second prototype equipped with two 1,120 kW (1,500 shp) Isotev TV2 engines, made its first flight on 17 September 1962.For the production version the rotor was changed from a four blades to five blades in 1964. After a few changes it was introduced into the Soviet Air Force by 1967 as the Mi-8.

There are numerous variants, including the Mi-8T which is armed with rockets and anti-tank guided missiles, in addition to carrying 24 troops. The Mil Mi-17 export version is employed by around 20 countries; its equivalent in Russian service in the Mi-8M series. The naval Mil Mi-14 and attack Mil Mi-24 are also derived from the Mi-8. The Mi-8 remains in production in 2009."; } }
        /// <summary>
        /// The Russian text is a separate verbatim string, so the two languages can differ in
        /// length and content.
        /// </summary>
        protected override string DescriptionRus { get { return @"Описание:

Ми-8 Предназначен для перевозки личного состава и грузов (колесной техники, инженерных средств и Др.), десантирования подразделений морской пехоты с вооружением, огневой поддержки морского десанта, эвакуации раненых и больных, а также проведения различных работ в условиях труднодоступной для других видов транспорта местности с посадкой на неподготовленные площадки ограниченных размеров и авианесущие корабли.
Ми-8 Разработка началась в мае 1960г. для замены поршневого Ми-4. Первый опытный вертолет с одним турбовальным газотурбинным двигателем с четырехлопастным несущим винтом совершил первый полет в июне 1961 г. Второй опытный вертолет с двумя двигателями и пятилопастным несущим винтом поднялся впервые в воздух в августе 1962 г. К 1991 г. построено примерно 2400 вертолетов для стран СНГ и около 2800 на экспорт.
Разработаны модификации:
Ми-8П - пассажирский вертолет на 28 мест;
Ми-8 ""Салон"" - вертолет повышенной комфортности на 9-11 чел.;
Ми-8Т - десантно-транспортный вертолет на 24 десантника с вооружением (в санитарном варианте 12 раненых на носилках с одним сопровождающим);
Ми-8МТ, АМТ и МТБ - десантно-транспортные вертолеты с более мощными двигателями;
Ми-81111А - постановщик активных помех;
Ми-8ТГ - вертолет с двигателем на авиационном сконденсированном топливе (1987);
Ми-9 - вариант для обеспечения связи.
Ми-8 Кроме того, на основе Ми-8 построено большое число вертолетов для ведения радиоэлектронной борьбы, ретрансляции и т. д., а также усовершенствованная серийная модель Ми-17 (близкая к Ми-8МТ).
Ми-8 Ми-8 одновинтовой схемы, с пятилопастным трехшарнирным несущим и трехлопастным рулевым винтами. Шасси трехопорное, неубирающееся, с самоориентирующейся фиксируемой в полете передней стойкой. Кабина экипажа бронирована. При необходимости может устанавливаться система внешней подвески грузов и лебедка грузоподъемностью 150 кг.
Ми-8 Оборудование включает: командные УКВ радиостанции Р-860 и Р-828, связные КВ радиостанции Р-842 и ""Карат"", самолетное переговорное устройство СПУ-7, четырехканальный автопилот АП-34Б для автоматической стабилизации вертолета по тангажу, крену, курсу и высоте полета, комплект приборов для обеспечения полетов в СМУ днем и ночью (два авиагоризонта АГБ-ЗК, два указателя частоты вращения несущего винта, комбинированная курсовая система ГМК-1А, автоматический радиокомпас АРК-9 или АРК-У2, радиовысотомер РВ-3).
Ми-8 На военных вариантах Ми-8МТ установлены станция инфракрасных помех ""Липа"", экраны выхлопных устройств для подавления теплового излучения двигателей, контейнеры с ложными целями, пулемет (калибр 12,7 или 7,62 мм) в носовой подвижной установке, держатели по бокам фюзеляжа для установки до шести блоков НАР с размещением сверху на направляющих рельсах до шести ПТУР. На пилонах подвешиваются также пулеметные контейнеры, в блистерах и боковых проемах десантного отделения могут устанавливаться пулеметы и гранатометы.
Ми-8 эксплуатируется примерно в 40 странах мира.



История:

50 лет первого полета Ми-8

Однодвигательный В-8 первый раз оторвался от земли 24 июня 1961 г. под управлением летчика-испытателя Б. В. Земскова. Сразу стало ясно, что машина удалась. Ми-8 превзошел вертолет Ми-4: по грузоподъемности – в 2,5 раза, по скорости – в 1,5 раза, по транспортной эффективности – более чем в 3 раза и составил весомую конкуренцию вертолётам подобного класса на мировом авиационном рынке"; } }
        /// <summary>
        /// The full and short names come in English and Russian pairs, matching the two description
        /// getters above.
        /// </summary>
        protected override string FullNameEng { get { return "Мi-8 Hip"; } }
        protected override string FullNameRus { get { return "Ми-8 Стакан"; } }
        protected override string ShortNameEng { get { return "Мi-8"; } }
        protected override string ShortNameRus { get { return "Ми-8"; } }
    }
}

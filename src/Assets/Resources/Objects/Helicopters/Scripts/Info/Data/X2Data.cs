/*
 * Provides the X2 model's fixed stats, engine sound and English and Russian texts through
 * overrides of HelicopterModelTypeDataBase getters. The numbers are constants, while EngineSound
 * reads a clip from CommonGameObject.Instance on each call. It is the only data class here that
 * overrides both MainRotorAxis and BackRotorAxis, and its main axis differs from every other
 * model. It holds the top value, or a share of it, in every damage, capacity and speed getter, yet
 * both percentage getters return 0.
 */
using Assets.Scripts.Utils.Price;
using UnityEngine;

namespace Assets.Resources.Objects.Helicopters.Scripts.Info.Data
{
    /// <summary>
    /// Links HelicopterModelType.X2 and Product.HelicopterX2 to the values below.
    /// </summary>
    public class X2Data : HelicopterModelTypeDataBase
    {
        /// <summary>
        /// The constructor is empty, so instances carry no state.
        /// </summary>
        public X2Data()
        {
        }

        /// <summary>
        /// At 110 per auto-aiming rocket, the highest of any model, this is about 2.4 times its
        /// RocketDamage of 45.
        /// </summary>
        public override int AutoAimingRocketDamage { get { return 110; } }
        /// <summary>
        /// Sets the rear rotor axis to Vector3.up. Together with MainRotorAxis below, it gives this
        /// model two overridden axes that differ from each other.
        /// </summary>
        public override Vector3 BackRotorAxis { get { return Vector3.up; } }
        /// <summary>
        /// 12 per bullet over up to 300 bullets, the highest value in both.
        /// </summary>
        public override int BulletDamage { get { return 12; } }
        /// <summary>
        /// This model has no clip of its own and returns the EngineKa58 field of the shared
        /// CommonGameObject.Instance, which must exist before the call.
        /// </summary>
        public override AudioClip EngineSound { get { return CommonGameObject.Instance.EngineKa58; } }
        /// <summary>
        /// Zero in both percentage getters despite the top stats, while Rah66Data returns 30 and
        /// Uh60Data 25.
        /// </summary>
        public override int ExperienceBonusInPercentage { get { return 0; } }
        public override HelicopterModelType HelicopterModelType { get { return HelicopterModelType.X2; } }
        /// <summary>
        /// Sets the main rotor axis to Vector3.forward, the local z axis. Mi8Data uses Vector3.up,
        /// and the remaining models keep the base value.
        /// </summary>
        public override Vector3 MainRotorAxis { get { return Vector3.forward; } }
        /// <summary>
        /// Ten auto-aiming rockets, the largest load among the models.
        /// </summary>
        public override int MaxAutoAimingRocketCount { get { return 10; } }
        public override int MaxBulletCount { get { return 300; } }
        /// <summary>
        /// 290 hit points, ten more than Rah66Data's 280.
        /// </summary>
        public override int MaxHitPoints { get { return 290; } }
        /// <summary>
        /// Sixty plain rockets, tied with Rah66Data.
        /// </summary>
        public override int MaxRocketCount { get { return 60; } }
        /// <summary>
        /// 330 is the highest top speed here, 50 above Rah66Data.
        /// </summary>
        public override int MaxSpeed { get { return 330; } }
        public override int MoneyBonusInPercentage { get { return 0; } }
        public override Product Product { get { return Product.HelicopterX2; } }
        /// <summary>
        /// 45 per rocket is ten above the next highest (35, in Rah66Data and Uh60Data).
        /// </summary>
        public override int RocketDamage { get { return 45; } }

        /// <summary>
        /// The English description opens with the model's name on its own line, inside the verbatim
        /// string.
        /// </summary>
        protected override string DescriptionEng { get { return @"X2 Ranger
From most current models of helicopters X2 differs in realization of by-wire control system, the two rotors (four blades each), rotating in the opposite direction to each other. Screw design is much easier to manage the aircraft, allowing the tail rotor of X2 to overclock to very high velocities. All three screws at the Sikorsky X2 are driven by a turboshaft engine - LHTEC T800-LHT-801, 1300–1800 shp (1000–1340 kW). X2 flies at a speed of 250 knots (290 mph; 460 km/h) in level flight, an unofficial speed record for a helicopter."; } }
        /// <summary>
        /// A long multi-paragraph Russian verbatim string. Its line breaks are part of the returned
        /// text.
        /// </summary>
        protected override string DescriptionRus { get { return @"В 2009 году фирма Sikorsky Aircraft доставив в летно-испытательный центр в Уэст-Палм-Биче (шт. Флорида) экспериментальный скоростной вертолет Х2, приступила к выполнению основной программы летных испытаний. До этого вертолет выполнял полеты на заводе фирмы. Первый полет вертолет Х2, оснащенный соосным несущим винтом с жестким креплением лопастей и толкающим пятилопастным воздушным винтом, совершил еще в августе 2008 г. К моменту доставки в Уэст-Палм-Бич вертолет налетал 15 ч, выполняя полеты на режимах висения и горизонтальные полеты с небольшой скоростью. На заключительном этапе заводских испытаний включался толкающий воздушный винт. Однако максимальная скорость не превышала 100 км/ч. 
Надо отметить, что попытки создания скоростных вертолетов предпринимались и ранее, однако прирост летных характеристик при этом сводился на нет усложнением и удорожанием конструкции.
Действительно, при всех своих колоссальных достоинствах современные вертолеты значительно уступают по скорости полета самолетам сравнимой мощности, размеров и грузоподъемности. В то время как самолеты давно преодолели звуковой барьер, скорость серийных вертолетов не превышает в лучшем случае 315-320 км/ч. Мировой рекорд скорости для вертолетов, по правилам ФАИ, был установлен 11 августа 1986 г. в полете над Гластонбери, гр. Сомерсет, Великобритания. На используемом для демонстрационных полетов вертолете марки Westland Linx они показали среднюю скорость 400,87 км/ч.
Компания Sikorsky предложила иное решение проблемы падения подъемной силы - концепцию опережающей лопасти, по-английски она обозначается сокращением АВС.
Вертолет с технологией ABC может спокойно продолжить разгон - даже после того как подъемная сила на отступающей стороне исчезнет, на наступающей она будет продолжать расти. Концепция уже доказала свою жизнеспособность на экспериментальном вертолете Sikorsky S-69. С помощью двух реактивных двигателей, создающих горизонтальную тягу, аппарат разогнался до 518 км/ч, опираясь на подъемную силу наступающих лопастей соосного винта.
Когда законцовки лопастей вертолета приближаются к скорости звука, сопротивление вращению резко возрастает. Это может стать следующим скоростным пределом для вертолета. Скорость вращения несущих роторов Sikorsky X2 автоматически снижается, начиная со скорости 390 км/ч. На максимальной скорости, а это 474 км/ч, замедление составит 20%. Тот факт, что скорость горизонтального полета не определяется несущими винтами и подъемная сила используется максимально эффективно, позволяет роторам вращаться очень медленно, а вертолету - лететь очень быстро.
Система управления Sikorsky X2 - электродистанционная (Fly-by-Wire). Ни один из органов управления не имеет механической связи с исполнительными механизмами - пилот лишь отдает команды компьютеру, управляющему сервоприводами. Электронное управление позволило реализовать систему активного подавления вибраций, интеллектуальное управление шагом и скоростью вращения роторов, единую систему контроля технического состояния машины, простой переход на авторотацию в случае отказа двигателя. Все винты приводятся в движение одним турбовальным мотором LHTEC T800 мощностью свыше 1000 кВт. Общий шаг регулируется электроприводами, встроенными во втулки бесшарнирных несущих винтов. Кстати, сами винты сделаны из композитных материалов и отличаются улучшенным соотношением подъемной силы к сопротивлению за счет инновационной формы и профиля. Втулка соосного винта X2 будет заключена в аэродинамический обтекатель, который значительно снижает аэродинамическое сопротивление машины на скоростях свыше 400 км/ч."; } }
        /// <summary>
        /// The full and short names are the same string in both languages.
        /// </summary>
        protected override string FullNameEng { get { return "Sikorsky X2"; } }
        protected override string FullNameRus { get { return "Sikorsky X2"; } }
        protected override string ShortNameEng { get { return "X2"; } }
        protected override string ShortNameRus { get { return "X2"; } }
    }
}

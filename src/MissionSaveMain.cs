/*
 * Runs the rescue mission. The player flies to a fire zone, where people run to the helicopter and
 * board it, and then to a hospital zone, where passengers get off and walk to two drop-off points.
 * Init places the two zone markers, picks the bot model by difficulty and spawns three hostile
 * bots. It then hands the player helicopter to a MissionSavePeoplesBehaviour, so
 * InitMineHelicopterPosition has to run before that behaviour is initialised. Each frame, OnUpdate
 * picks which people logic runs from the helicopter's distance to each zone, and
 * OnHumanReachtarget turns arrivals into the fire, aboard and saved counters shown in the GUI.
 */
using Assets.Resources.Objects.Helicopters.Scripts;
using UnityEngine;

public class MissionSaveMain : MissionStateBase
{
    #region Nested classes
    #endregion

    #region Members

    /// <summary>
    /// Сложность 
    /// </summary>
    private Irrelevant.Assets.Scripts.Menu.ComplexityDegree complexityDegree;

    /// <summary>
    /// Количество убитых ботов
    /// </summary>
    private int countEnemyDeath;

    /// <summary>
    /// Количество людей на пожаре
    /// </summary>
    private int countHumanInFire;

    /// <summary>
    /// Количество людей в вертолете
    /// </summary>
    private int countHumanInHelicopter;

    /// <summary>
    /// Количество спасенных людей
    /// </summary>
    private int countHumanSave;

    /// <summary>
    /// Количество самоубийств
    /// </summary>
    private int countSelfDeath;

    /// <summary>
    /// Вертолет игрока
    /// </summary>
    private Helicopter mineHelicopter;

    /// <summary>
    /// Тип модели вертолета
    /// </summary>
    private HelicopterModelType model;

    /// <summary>
    /// Таймер горения
    /// </summary>
    private float timerFire;

    /// <summary>
    /// Таймер спасения
    /// </summary>
    private float timerSave;

    /// <summary>
    /// Количество людей ждущих спасения
    /// </summary>
    private int waitingPeople;

    /// <summary>
    /// Позиция пожара
    /// </summary>
    private Vector3 fireSpherePosition = Vector3.zero;

    /// <summary>
    /// Позиция больницы
    /// </summary>
    private Vector3 saveSpherePosition = Vector3.zero;

    /// <summary>
    /// Объект бегущего человека
    /// </summary>
    private MissionSavePeoplesBehaviour resquePeopleBehavuior = new MissionSavePeoplesBehaviour();

    /// <summary>
    /// Позиция сохранения 1
    /// </summary>
    private Vector3 savePoint1 = new Vector3(-265, 0, -383);

    /// <summary>
    /// Позиция сохранения 2
    /// </summary>
    private Vector3 savePoint2 = new Vector3(-265, 0, -454);

    #endregion

    #region Properties

    /// <summary>
    /// Можно ли использовать свою конкретную точку для возродения
    /// </summary>
    public bool UseCastomRespawnPoint { get; private set; }
    #endregion

    #region Public methods

    /// <summary>
    /// Получить первую награду уровня (за время)
    /// </summary>
    /// <returns></returns>
    public override float GetMissionBonus1()
    {
        float bonus = 0;
        // Pays for each person saved beyond ten: 12 saved on Easy gives (12 - 10) * 3000 = 6000. A
        // difficulty outside the three cases leaves the bonus at 0.
        switch (MissionManager.MissionDescription.ComplexityDegree)
        {
            case Irrelevant.Assets.Scripts.Menu.ComplexityDegree.Easy:
                bonus = (countHumanSave - 10) * 3000;
                break;
            case Irrelevant.Assets.Scripts.Menu.ComplexityDegree.Normal:
                bonus = (countHumanSave - 10) * 4500;
                break;
            case Irrelevant.Assets.Scripts.Menu.ComplexityDegree.Hard:
                bonus = (countHumanSave - 10) * 6750;
                break;
        }
        return Mathf.Round(bonus);
    }


    /// <summary>
    /// Получить количество заработанных денег за текущий уровень
    /// </summary>
    /// <returns></returns>
    public override float GetMissionEarning()
    {
        float bonus = 0;
        // Fixed payment by difficulty; any other value returns 0.
        switch (MissionManager.MissionDescription.ComplexityDegree)
        {
            case Irrelevant.Assets.Scripts.Menu.ComplexityDegree.Easy:
                bonus = 30000;
                break;
            case Irrelevant.Assets.Scripts.Menu.ComplexityDegree.Normal:
                bonus = 45000;
                break;
            case Irrelevant.Assets.Scripts.Menu.ComplexityDegree.Hard:
                bonus = 67500;
                break;
        }
        return bonus;
    }



    /// <summary>
    /// Инициализация миссии
    /// </summary>
    public override void Init(MissionManager manager)
    {
        base.Init(manager);
        
        // Cached so that LoadModel and the bot loader use the difficulty read at start.
        complexityDegree = MissionManager.MissionDescription.ComplexityDegree;

        // Устанавливаем данные гуи
        countHumanInFire = 10;
        countHumanInHelicopter = 0;
        countHumanSave = 0;

        // Both zone centres sit at height 0, so the distance checks in OnUpdate count the
        // helicopter's altitude toward the radius.
        fireSpherePosition = new Vector3(1075, 0, -2200);
        saveSpherePosition = new Vector3(-145, 0, -400);

        GuiManager.Instance.SetSaveStatistics(countHumanInFire, countHumanInHelicopter, countHumanSave);
        GuiManager.Instance.SetLivesText((3 - countSelfDeath).ToString());

        countEnemyDeath = 0;
        countSelfDeath = 0;

        LoadSpheres();
        // LoadModel must run before the bots are loaded, because LoadBot spawns the model it sets.
        LoadModel();

        // Загружаем 3 бота
        LoadBot();
        LoadBot();
        LoadBot();

        InitMineHelicopterPosition();
        // The helicopter was fetched just above; the array order matters because ResqueUpdate
        // sends the first rescue runner to savePoint1 and the second to savePoint2.
        resquePeopleBehavuior.Init(mineHelicopter, OnHumanReachtarget, new Vector3[] { savePoint1, savePoint2 });
    }

    /// <summary>
    /// Событие того, что человек достиг цели
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    public void OnHumanReachtarget(object sender, System.EventArgs e)
    {
        // Arrivals after the mission has ended or failed change nothing.
        if (isStateFinished)
        {
            return;
        }
        // ResqueMan raises the event with its target point as the sender, so the point tells which
        // kind of arrival this is.
        Vector3 point = (Vector3)sender;
        // A man from the fire runs toward the helicopter position read in the same frame, so an
        // exact match means he boarded. Boarding is ignored once the helicopter has no hit points.
        if (point == mineHelicopter.Transform.position && mineHelicopter.HelicopterInfo.HitPoints > 0)
        {
            countHumanInFire--;
            countHumanInHelicopter++;
            GuiManager.Instance.SetSaveStatistics(countHumanInFire, countHumanInHelicopter, countHumanSave);
        }

        // Rescue runners target the drop-off points, and each such arrival moves one person from
        // waiting to saved.
        if (point == savePoint1 || point == savePoint2)
        {
            countHumanSave++;
            waitingPeople--;

            GuiManager.Instance.SetSaveStatistics(countHumanInFire, countHumanInHelicopter, countHumanSave);
            // Ends only when no one is left in the fire, aboard, or still walking to a drop-off.
            if (countHumanInHelicopter == 0 && countHumanInFire == 0 && waitingPeople == 0)
            {
                OnMissionStateEnded(new System.EventArgs());
            }
        }
    }



    /// <summary>
    /// Обновление состояния миссии
    /// </summary>
    public override void OnUpdate()
    {
        // Nothing runs until Init has fetched the player helicopter.
        if (mineHelicopter != null)
        {
            // Within 100 units of the fire (squared comparison, height included), people run to
            // the helicopter while the counter shows any left, and once it reaches zero the rest
            // are made to die. Farther away, they run back to their start points.
            if ((mineHelicopter.Transform.position - fireSpherePosition).sqrMagnitude < 100 * 100)
            {
                if (countHumanInFire > 0)
                {
                    resquePeopleBehavuior.Update();
                }
                else
                {
                    resquePeopleBehavuior.Die();
                }
            }
            else
            {
                resquePeopleBehavuior.RunBack();
            }

            if ((mineHelicopter.Transform.position - saveSpherePosition).sqrMagnitude < 50 * 50)
            {
                // Within 50 units of the hospital, a passenger leaves only while a rescue runner
                // is idle. Example: 3 aboard with both runners idle gives tmp = 1, so
                // waitingPeople rises by 2 and one person stays aboard.
                var tmp = resquePeopleBehavuior.ResqueStart(countHumanInHelicopter);
                if (tmp != countHumanInHelicopter)
                {
                    waitingPeople += (countHumanInHelicopter - tmp);
                    countHumanInHelicopter = tmp;
                    GuiManager.Instance.SetSaveStatistics(countHumanInFire, countHumanInHelicopter, countHumanSave);
                }
            }
            // Runs every frame wherever the helicopter is, so runners already started keep walking
            // to their drop-off points.
            resquePeopleBehavuior.ResqueUpdate();
        }
    }

    #endregion

    #region Private methods

    /// <summary>
    /// Инициализация позиции вертолета игрока
    /// </summary>
    private void InitMineHelicopterPosition()
    {
        mineHelicopter = PlayerFactory.GetMineHelicopter();
        mineHelicopter.Transform.position = new Vector3(535, 100, -135);
        // Player deaths go to OnSelfDeath for the lives display and the end checks.
        mineHelicopter.HelicopterDied += OnSelfDeath;
        countHumanInHelicopter = 0;
    }

    /// <summary>
    /// Загрузка бота
    /// </summary>
    private void LoadBot()
    {
        // The property is false only during the creation call below and stays true afterwards, so
        // any read of it made while the bot is created sees false.
        UseCastomRespawnPoint = false;
        // Every bot spawns at respawn point 1 on Team2, using the model chosen by LoadModel.
        var bot = LoadBot(model, RespawnManager.Instance.GetRespawnPoint(1), Team.Team2, complexityDegree);
        UseCastomRespawnPoint = true;
        bot.HelicopterDied += OnHelicopterDied;
        // Bots hunt the player helicopter through SearchNearestTarget.
        bot.SetSearchNearestTargetHandler(SearchNearestTarget);
    }

    /// <summary>
    /// Загрузка модели бота в зависимости от сложности игры
    /// </summary>
    private void LoadModel()
    {
        // A difficulty outside the three cases keeps the previous model value.
        switch (complexityDegree)
        {
            case Irrelevant.Assets.Scripts.Menu.ComplexityDegree.Easy:
                model = HelicopterModelType.Uh1;
                break;
            case Irrelevant.Assets.Scripts.Menu.ComplexityDegree.Normal:
                model = HelicopterModelType.Mi24;
                break;
            case Irrelevant.Assets.Scripts.Menu.ComplexityDegree.Hard:
                model = HelicopterModelType.Ka58;
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Загрузка оболочек
    /// </summary>
    private void LoadSpheres()
    {
        // The fire marker is turned 270 degrees about X; the hospital marker keeps its prefab
        // rotation.
        var fire = (GameObject)UnityBehaviour.InstantiateObject(Resources.Load("Objects/Missions/Prefabs/infire_sphere"), fireSpherePosition, Quaternion.Euler(new Vector3(270, 0, 0)), 0);

        var hospital = (GameObject)UnityBehaviour.InstantiateObject(Resources.Load("Objects/Missions/Prefabs/save_sphere"), saveSpherePosition, Quaternion.identity, 0);
    }

    /// <summary>
    /// Событие смерти вертолета бота
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void OnHelicopterDied(object sender, System.EventArgs e)
    {
        countEnemyDeath++;
        // Each destroyed bot is replaced by a new one, so kills do not thin the enemy numbers.
        LoadBot();
    }

    /// <summary>
    /// Событие смерти вертолета игрока
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void OnSelfDeath(object sender, System.EventArgs e)
    {
        countSelfDeath++;
        // Passengers are lost with the helicopter and are not returned to the fire count.
        countHumanInHelicopter = 0;
        GuiManager.Instance.SetSaveStatistics(countHumanInFire, countHumanInHelicopter, countHumanSave);
        GuiManager.Instance.SetLivesText((3 - countSelfDeath).ToString());
        // With no one left in the fire, any death ends the mission: as a success if at least one
        // person was saved, as a failure otherwise. If people remain in the fire, only the third
        // death fails it.
        if (countHumanInFire == 0)
        {
            if (countHumanSave > 0)
            {
                OnMissionStateEnded(new System.EventArgs());
            }
            else
            {
                OnMissionStateFailed(new System.EventArgs());
            }
        }
        else if (countSelfDeath == 3)
        {
            OnMissionStateFailed(new System.EventArgs());
        }
    }

    /// <summary>
    /// Поиск ближайшей цели
    /// </summary>
    /// <returns></returns>
    Transform SearchNearestTarget()
    {
        // Returns null until Init has fetched the player helicopter.
        if (mineHelicopter != null)
        {
            return mineHelicopter.Model.BodyObject;
        }
        return null;
    }


    #endregion
}

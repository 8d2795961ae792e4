/*
 * Runs the ship mission, in which the player must destroy a main ship, guarded by three smaller
 * ships and three hostile bots, within 420 seconds. Init picks the bot model by difficulty,
 * subscribes to player deaths, spawns the ships as mission objects registered with the
 * MissionManager, and then spawns the bots. One bot hunts the player and two fly to points above
 * the main ship. OnUpdate counts the timer down, and the isEnd flag stops it after the ship is
 * destroyed, after the third player death or on timeout. Bot kills and remaining lives feed the
 * two bonuses.
 */
using Assets.Resources.Objects.Helicopters.Scripts;
using UnityEngine;

public class MissionShipMain : MissionStateBase
{
    #region Members

    /// <summary>
    /// Количество убитых ботов
    /// </summary>
    private int countBotDied;

    /// <summary>
    /// Количество самоубийств
    /// </summary>
    private int countSelfDeath;
    
    /// <summary>
    /// Флаг того что закончили
    /// </summary>
    private bool isEnd;

    /// <summary>
    /// Главная цель - корабль
    /// </summary>
    private ShipObject mainTarget;

    /// <summary>
    /// Тип вертолета, на котором играет бот
    /// </summary>
    private HelicopterModelType model;

    /// <summary>
    /// Таймер
    /// </summary>
    private float timer;

    /// <summary>
    /// Цели стражи
    /// </summary>
    private ShipObject[] guardsTarget = new ShipObject[3];

    /// <summary>
    /// Позиции кораблей стражей
    /// </summary>
    private Vector3[] guardsPositions = new Vector3[] 
    {
        new Vector3(-1000, 0, -125),
        new Vector3(-1200, 0,  250),
        new Vector3(-1300, 0,  -75)
    };

    #endregion
    #region Public methods

    /// <summary>
    /// Получить первую награду уровня (за время)
    /// </summary>
    /// <returns></returns>
    public override float GetMissionBonus1()
    {
        float bonus = 0;
        // Pays per bot killed: 4 kills on Hard gives 12000.
        switch (MissionManager.MissionDescription.ComplexityDegree)
        {
            case Irrelevant.Assets.Scripts.Menu.ComplexityDegree.Easy:
                bonus = countBotDied * 1000;
                break;
            case Irrelevant.Assets.Scripts.Menu.ComplexityDegree.Normal:
                bonus = countBotDied * 2000;
                break;
            case Irrelevant.Assets.Scripts.Menu.ComplexityDegree.Hard:
                bonus = countBotDied * 3000;
                break;
        }
        return bonus;
    }

    /// <summary>
    /// Получить вторую награду уровня (за выживание)
    /// </summary>
    /// <returns></returns>
    public override float GetMissionBonus2()
    {
        float bonus = 0;
        // Pays for lives left: one death on Normal gives (3 - 1) * 2000 = 4000.
        switch (MissionManager.MissionDescription.ComplexityDegree)
        {
            case Irrelevant.Assets.Scripts.Menu.ComplexityDegree.Easy:
                bonus = (3 - countSelfDeath) * 1000;
                break;
            case Irrelevant.Assets.Scripts.Menu.ComplexityDegree.Normal:
                bonus = (3 - countSelfDeath) * 2000;
                break;
            case Irrelevant.Assets.Scripts.Menu.ComplexityDegree.Hard:
                bonus = (3 - countSelfDeath) * 3000;
                break;
        }
        return bonus;
    }

    /// <summary>
    /// Получить количество заработанных денег за текущий уровень
    /// </summary>
    /// <returns></returns>
    public override float GetMissionEarning()
    {
        float bonus = 0;
        // Fixed payment by difficulty; any other value gives 0.
        switch (MissionManager.MissionDescription.ComplexityDegree)
        {
            case Irrelevant.Assets.Scripts.Menu.ComplexityDegree.Easy:
                bonus = 15000;
                break;
            case Irrelevant.Assets.Scripts.Menu.ComplexityDegree.Normal:
                bonus = 20000;
                break;
            case Irrelevant.Assets.Scripts.Menu.ComplexityDegree.Hard:
                bonus = 30000;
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
        isEnd = false;
        // Seven minutes, counted down in OnUpdate.
        timer = 420;
        countBotDied = 0;

        GuiManager.Instance.SetLivesText((3 - countSelfDeath).ToString());

        // A difficulty outside the three cases keeps the default model value.
        switch (this.MissionManager.MissionDescription.ComplexityDegree)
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

        InitMineHelicopterPosition();
        // Ships are created before the bots, so mainTarget is already set when defence bots ask
        // SearchMainTarget for a point.
        LoadShips();
        LoadBots();
    }

    /// <summary>
    /// Обновление состояния миссии
    /// </summary>
    public override void OnUpdate()
    {
        // Once ended, the timer stops counting and no further failure is raised.
        if (isEnd)
        {
            return;
        }
        timer -= Time.deltaTime;
        // The GUI shows whole seconds, with the fraction truncated.
        GuiManager.Instance.SetTimer((int)timer);
        if (timer <= 0)
        {
            isEnd = true;
            OnMissionStateFailed(new System.EventArgs());
        }
    }

    /// <summary>
    /// Поиск ближайшей цели
    /// </summary>
    /// <returns></returns>
    private static Transform SearchNearestTarget()
    {
        // Static, so it looks the player helicopter up through PlayerFactory on every call.
        var helicopterModel = PlayerFactory.GetMineHelicopter();
        if (helicopterModel != null)
        {
            return helicopterModel.Model.BodyObject;
        }
        return null;
    }

    #endregion

    #region Private methods
    /// <summary>
    /// Инициализация позиции вертолета игрока
    /// </summary>
    private void InitMineHelicopterPosition()
    {
        var mineHelicopter = PlayerFactory.GetMineHelicopter();
        mineHelicopter.HelicopterDied += OnSelfDeath;
    }

    /// <summary>
    /// Загрузка нападающего бота
    /// </summary>
    private void LoadAttackBot()
    {
        // The attack bot hunts the player. Its death only raises the kill count; no replacement is
        // spawned.
        var bot = LoadBot(model, RespawnManager.Instance.GetRespawnPoint(1), Team.Team2);
        bot.HelicopterDied += OnHelicopterDied;
        bot.SetSearchNearestTargetHandler(SearchNearestTarget);
    }

    /// <summary>
    /// Загрузка ботов, двое обороняют корабли, один нападает на игрока
    /// </summary>
    private void LoadBots()
    {
        LoadAttackBot();
        LoadDefenceBot();
        LoadDefenceBot();
    }

    /// <summary>
    /// Загрузка обороняющего бота
    /// </summary>
    private void LoadDefenceBot()
    {
        var bot = LoadBot(model, RespawnManager.Instance.GetRespawnPoint(1), Team.Team2);
        bot.HelicopterDied += OnHelicopterDefenceDied;
        // Defence bots get patrol points from SearchMainTarget instead of a target to chase.
        bot.SetSearchNextPointHandler(SearchMainTarget);
    }

    /// <summary>
    /// Зарузка кораблей (стражи и достижимый корабль)
    /// </summary>
    private void LoadShips()
    {
        // The main ship is built at (-1200, 27, 0), rotated 270 degrees about X and Y.
        var navyBase = (GameObject)UnityBehaviour.InstantiateObject(Resources.Load("Objects/Missions/Prefabs/ship"), new Vector3(-1200, 27, 0), Quaternion.Euler(new Vector3(270, 270, 0)), 0);
        mainTarget = navyBase.GetComponent<ShipObject>();
        // Health grows linearly with the difficulty's numeric enum value, and guards get a fifth
        // of the main ship's health.
        var health = 50 * (int)MissionManager.MissionDescription.ComplexityDegree;
        mainTarget.Init(MissionManager.NextMissionObjectIndex, Team.Team2, health, this.MissionManager, false);
        // Priority 1 for the main ship and 3 for the guards, while LoadMissionObject gives other
        // objects 2.
        mainTarget.Priority = 1;
        // Only the main ship reports its destruction here, so sinking guards never ends the
        // mission.
        mainTarget.MissionObjectDestroyed += OnShipDestroyed;
        this.MissionManager.AddMissionObject(mainTarget.UserId, mainTarget);

        // Bounded by both arrays, each of which holds three entries.
        for (int i = 0; i < guardsTarget.Length && i < guardsPositions.Length; i++)
        {
            var navyBaseTmp = (GameObject)UnityBehaviour.InstantiateObject(Resources.Load("Objects/Missions/Prefabs/guardShip"), guardsPositions[i], Quaternion.Euler(new Vector3(270, 270, 0)), 0);
            guardsTarget[i] = navyBaseTmp.GetComponent<ShipObject>();
            health = 10 * (int)MissionManager.MissionDescription.ComplexityDegree;
            // The guards' health is not displayed.
            guardsTarget[i].NeedShowHealth = false;
            guardsTarget[i].Init(MissionManager.NextMissionObjectIndex, Team.Team2, health, this.MissionManager, false);
            guardsTarget[i].Priority = 3;
            this.MissionManager.AddMissionObject(guardsTarget[i].UserId, guardsTarget[i]);
        }
    }

    /// <summary>
    /// Событие смерти вертолета бота оребнющего
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void OnHelicopterDefenceDied(object sender, System.EventArgs e)
    {
        countBotDied++;
    }

    /// <summary>
    /// Событие смерти вертолета бота
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void OnHelicopterDied(object sender, System.EventArgs e)
    {
        countBotDied++;
    }

    /// <summary>
    /// Событие смерти вертолета игрока
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void OnSelfDeath(object sender, System.EventArgs e)
    {
        countSelfDeath++;
        GuiManager.Instance.SetLivesText((3 - countSelfDeath).ToString());
        // The third death fails the mission, and isEnd also stops the timer.
        if (countSelfDeath == 3)
        {
            isEnd = true;
            OnMissionStateFailed(new System.EventArgs());
        }
    }

    /// <summary>
    /// Событие разрушенного корабля
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void OnShipDestroyed(object sender, System.EventArgs e)
    {
        // Destroying the main ship wins the mission and stops the countdown.
        isEnd = true;
        OnMissionStateEnded(new System.EventArgs());
    }

    /// <summary>
    /// Поиск цели основной
    /// </summary>
    /// <returns></returns>
    private Vector3 SearchMainTarget()
    {
        if (mainTarget != null)
        {
            // The integer overload of Random.Range excludes its upper bound, so the point lies 50
            // to 199 units above the ship.
            return mainTarget.Transform.position + Vector3.up * Random.Range(50, 200);
        }
        else
        {
            // Returns the origin when no main ship is set.
            return Vector3.zero;
        }
    }

    #endregion
}

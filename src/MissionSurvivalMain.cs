/*
 * Runs the survival mission: hostile bots keep coming, and the mission ends on the player's third
 * death, won if enough bots were killed by then. It starts with one bot. OnUpdate adds a bot every
 * 100 seconds until five have been scheduled, then every 200 seconds raises the difficulty used
 * for new bots, which changes their model and their difficulty setting. Each bot killed is
 * replaced at once, and the kill and death counts feed the GUI rating, the lives text and the kill
 * bonus.
 */
using System;
using Irrelevant.Assets.Scripts.Menu;
using Assets.Resources.Objects.Helicopters.Scripts;
using UnityEngine;

public class MissionSurvivalMain : MissionStateBase
{
    #region Members

    /// <summary>
    /// Сложность (по классу)
    /// </summary>
    private Irrelevant.Assets.Scripts.Menu.ComplexityDegree complexityDegree;

    /// <summary>
    /// Количество запущенных ботов
    /// </summary>
    private int countBots;

    /// <summary>
    /// Количество убитых ботов
    /// </summary>
    private int countEnemyDeath;

    /// <summary>
    /// Количество самоубийств
    /// </summary>
    private int countSelfDeath;

    /// <summary>
    /// Флаг - усилить ботов
    /// </summary>
    private bool isUpgrade;

    /// <summary>
    /// Тип модели вертолета
    /// </summary>
    private HelicopterModelType model;

    /// <summary>
    /// Необходимое количество убитых ботов
    /// </summary>
    private int needCountBots;

    /// <summary>
    /// Таймер
    /// </summary>
    private float timer;

    #endregion

    #region Public methods

    /// <summary>
    /// Получить первую награду уровня (за время)
    /// </summary>
    /// <returns></returns>
    public override float GetMissionBonus1()
    {
        float bonus = 0;
        // Pays per kill: 7 kills on Normal gives 7000.
        switch (MissionManager.MissionDescription.ComplexityDegree)
        {
            case Irrelevant.Assets.Scripts.Menu.ComplexityDegree.Easy:
                bonus = countEnemyDeath * 500;
                break;
            case Irrelevant.Assets.Scripts.Menu.ComplexityDegree.Normal:
                bonus = countEnemyDeath * 1000;
                break;
            case Irrelevant.Assets.Scripts.Menu.ComplexityDegree.Hard:
                bonus = countEnemyDeath * 1500;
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
        
        isUpgrade = false;
        countEnemyDeath = 0;
        countSelfDeath = 0;
        timer = 0;
        // Counts the bot loaded at the end of Init.
        countBots = 1;
        // A working copy: OnUpdate raises it over time, while the payout methods read the
        // difficulty kept in the mission description.
        complexityDegree = MissionManager.MissionDescription.ComplexityDegree;
        // Sets the model and the kill target before the first bot is loaded.
        LoadModel();

        // Рейтинг
        GuiManager.Instance.SetDeathmatchRatings(countEnemyDeath, countSelfDeath, true);

        // Жизни
        GuiManager.Instance.SetLivesText((3 - countSelfDeath).ToString());

        LoadBot();
        InitMineHelicopterPosition();
    }

    /// <summary>
    /// Обновление состояния миссии
    /// </summary>
    public override void OnUpdate()
    {
        // timer is reset in Init, so each game starts its intervals from zero.
        timer += Time.deltaTime;
        if (!isUpgrade)
        {
            if (timer >= 100)
            {
                // The bot count rises from 1 to 5 at about 100, 200, 300 and 400 seconds. Reaching
                // 5 switches to the upgrade phase, and that fifth bot is still loaded.
                countBots++;                
                if (countBots == 5)
                {
                    isUpgrade = true;
                }
                LoadBot();

                // Subtracting keeps the overshoot, so each interval continues from the remainder
                // instead of restarting late.
                timer -= 100;
            }
        }
        else
        {
            if (timer >= 200)
            {
                // Easy becomes Normal and Normal becomes Hard, while Hard stays as it is. Since
                // the timer is near 0 after the fifth bot at about 400 s, the upgrades come at
                // about 600 and 800 s, and only bots loaded afterwards use them.
                if (complexityDegree == Irrelevant.Assets.Scripts.Menu.ComplexityDegree.Easy)
                {
                    complexityDegree = Irrelevant.Assets.Scripts.Menu.ComplexityDegree.Normal;
                    LoadModel();
                }
                else if (complexityDegree == Irrelevant.Assets.Scripts.Menu.ComplexityDegree.Normal)
                {
                    complexityDegree = Irrelevant.Assets.Scripts.Menu.ComplexityDegree.Hard;
                    LoadModel();
                }
                timer -= 200;
            }
        }
    }

    #endregion

    #region Private methods

    /// <summary>
    /// Инициализация позиции вертолета игрока
    /// </summary>
    private void InitMineHelicopterPosition()
    {
        var helicopterModel = PlayerFactory.GetMineHelicopter();
        helicopterModel.HelicopterDied += OnSelfDeath;
    }

    /// <summary>
    /// Загрузка бота
    /// </summary>
    private void LoadBot()
    {
        // Uses the working difficulty, so later bots get the upgraded model and setting.
        var bot = LoadBot(model, RespawnManager.Instance.GetRespawnPoint(1), Team.Team2, complexityDegree);
        bot.HelicopterDied += OnHelicopterDied;
    }

    /// <summary>
    /// Загрузка модели бота в зависимости от сложности игры
    /// </summary>
    private void LoadModel()
    {
        // needCountBots is 10 at every difficulty. A value outside the cases keeps the old model
        // and target.
        switch (complexityDegree)
        {
            case Irrelevant.Assets.Scripts.Menu.ComplexityDegree.Easy:
                model = HelicopterModelType.Uh1;
                needCountBots = 10;
                break;
            case Irrelevant.Assets.Scripts.Menu.ComplexityDegree.Normal:
                model = HelicopterModelType.Mi24;
                needCountBots = 10;
                break;
            case Irrelevant.Assets.Scripts.Menu.ComplexityDegree.Hard:
                needCountBots = 10;
                model = HelicopterModelType.Ka58;
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Событие смерти вертолета бота
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void OnHelicopterDied(object sender, System.EventArgs e)
    {
        countEnemyDeath++;
        GuiManager.Instance.SetDeathmatchRatings(countEnemyDeath, countSelfDeath, true);
        // Every kill is replaced by a new bot, on top of the bots added by the schedule.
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
        GuiManager.Instance.SetDeathmatchRatings(countEnemyDeath, countSelfDeath, true);
        GuiManager.Instance.SetLivesText((3 - countSelfDeath).ToString());
        // Lives are fixed at three and there is no time limit, so the outcome is settled only
        // here. For example, 12 kills at the third death wins and 9 kills fails.
        if (countSelfDeath == 3)
        {
            if (countEnemyDeath >= needCountBots)
            {
                OnMissionStateEnded(new System.EventArgs());
            }
            else
            {
                OnMissionStateFailed(new System.EventArgs());
            }
        }
    }

    #endregion
}

using System;
using Irrelevant.Assets.Scripts.Menu;
using UnityEngine;
using Assets.Resources.Objects.Helicopters.Scripts;



/// <summary>
/// Базовый класс этапа миссии
/// </summary>
public class MissionStateBase
{
    #region Events
    /// <summary>
    /// These events fire at most once each, and only one of the two fires, because both raisers
    /// share isStateFinished.
    /// </summary>
    public event EventHandler MissionStateEnded;
    public event EventHandler MissionStateFailed;
    #endregion

    #region Members
    protected MissionManager MissionManager;
    protected bool isStateFinished;
    #endregion

    #region Public methods

    /// <summary>
    /// Получить первую награду уровня (за время)
    /// </summary>
    /// <returns></returns>
    public virtual float GetMissionBonus1()
    {
        return 0;
    }

    /// <summary>
    /// Получить вторую награду уровня (за выживание)
    /// </summary>
    /// <returns></returns>
    public virtual float GetMissionBonus2()
    {
        return 0;
    }

    /// <summary>
    /// Получить количество заработанных денег за текущий уровень
    /// </summary>
    /// <returns></returns>
    public virtual float GetMissionEarning()
    {
        return 0;
    }

    /// <summary>
    /// Получить количество полученного опыта за текущий уровень
    /// </summary>
    /// <returns></returns>
    public virtual float GetMissionExperience()
    {
        return 0;
    }

    /// <summary>
    /// Инициализация состояния
    /// </summary>
    public virtual void Init(MissionManager manager)
    {
        // Clears the finished flag so a reused state can end or fail again.
        this.isStateFinished = false;
        this.MissionManager = manager;
    }

    /// <summary>
    /// Вызов событе завершение состояния
    /// </summary>
    /// <param name="e"></param>
    public void OnMissionStateEnded(System.EventArgs e)
    {
        // Later calls are ignored, so a win reported after a failure, or the reverse, has no
        // effect.
        if (!isStateFinished)
        {
            this.isStateFinished = true;
            if (MissionStateEnded != null)
            {
                MissionStateEnded(this, e);
            }
        }
    }

    /// <summary>
    /// Вызов событе провала состояния
    /// </summary>
    /// <param name="e"></param>
    public void OnMissionStateFailed(System.EventArgs e)
    {
        // The same guard as in OnMissionStateEnded: the first outcome reported wins.
        if (!isStateFinished)
        {
            this.isStateFinished = true;
            if (MissionStateFailed != null)
            {
                MissionStateFailed(this, e);
            }
        }
    }

    /// <summary>
    /// Обновление состояния миссии
    /// </summary>
    public virtual void OnUpdate()
    {
        
    }

    /// <summary>
    /// Обработка прорисовки
    /// </summary>
    public virtual void OnGUI()
    {

    }

    #endregion

    #region Protected methods

    /// <summary>
    /// Загрузка бота
    /// </summary>
    /// <param name="model">Модель</param>
    /// <param name="position">Позиция</param>
    /// <param name="team">Команда</param>
    protected HelicopterAI LoadBot(HelicopterModelType model, Vector3 position, Team team)
    {
        // Uses the difficulty from the mission description; the overload below lets a caller pass
        // a different one, as the survival mission does when it escalates.
        return LoadBot(model, position, team, MissionManager.MissionDescription.ComplexityDegree);
    }

    /// <summary>
    /// Загрузка бота
    /// </summary>
    /// <param name="model">Модель</param>
    /// <param name="position">Позиция</param>
    /// <param name="team">Команда</param>
    /// <param name="complexityDegree">Уровень сложности</param>
    protected HelicopterAI LoadBot(HelicopterModelType model, Vector3 position, Team team, Irrelevant.Assets.Scripts.Menu.ComplexityDegree complexityDegree)
    {
        // Every bot is created with the SecondLieutenant rank, whatever the difficulty.
        var bot = GameContent.Instance.CreateBot(model, position, team, complexityDegree, Rank.SecondLieutenant);
        return bot;
    }

    /// <summary>
    /// Создания на сцене и инициализация объекта миссии
    /// </summary>
    /// <param name="prefabPath">Путь к префабу</param>
    /// <param name="position">Позиция</param>
    /// <param name="health">Здоровье</param>
    /// <returns>Миссионный объект</returns>
    protected MissionObject LoadMissionObject(string prefabPath, Vector3 position, Team team, float health, bool isShar = false)
    {
        // The prefab must carry a MissionObject component, or the next line yields null.
        var navyBase = (GameObject)UnityBehaviour.InstantiateObject(Resources.Load(prefabPath), position, Quaternion.identity, 0);
        var missionObject = navyBase.GetComponent<MissionObject>();
        missionObject.Init(MissionManager.NextMissionObjectIndex, team, health, this.MissionManager, isShar);
        // Gets the default priority 2; callers can raise or lower it afterwards.
        missionObject.Priority = 2;
        // Registering under UserId makes the object known to the manager; the index comes from
        // NextMissionObjectIndex.
        this.MissionManager.AddMissionObject(missionObject.UserId, missionObject);
        return missionObject;
    }

    /// <summary>
    /// Создания на сцене и инициализация объекта ПВО обычная - пуля
    /// </summary>
    /// <param name="position">Позиция</param>
    /// <param name="health">Здоровье</param>
    /// <returns>ПВО объект</returns>
    protected PvoRocketObject LoadPvoBullet(Vector3 position, Team team, float health)
    {
        return LoadPvoObject(Resources.Load("Objects/Missions/Prefabs/pvoBullet"), position, team, false, health);
    }

    /// <summary>
    /// Создания на сцене и инициализация объекта ПВО обычный авто - пуля
    /// </summary>
    /// <param name="position">Позиция</param>
    /// <param name="health">Здоровье</param>
    /// <returns>ПВО объект</returns>
    protected PvoRocketObject LoadPvoBulletAuto(Vector3 position, Team team, float health, bool isPatroling = false)
    {
        return LoadPvoObject(Resources.Load("Objects/Missions/Prefabs/pvoBulletAuto"), position, team, false, health, isPatroling);
    }

    /// <summary>
    /// Создания на сцене и инициализация объекта ПВО ракетный
    /// </summary>
    /// <param name="position">Позиция</param>
    /// <param name="health">Здоровье</param>
    /// <returns>ПВО объект</returns>
    protected PvoRocketObject LoadPvoRocket(Vector3 position, Team team, float health)
    {
        return LoadPvoObject(Resources.Load("Objects/Missions/Prefabs/pvoRocket"), position, team, true, health);
    }

    /// <summary>
    /// Создания на сцене и инициализация объекта ПВО ракетный автоматический
    /// </summary>
    /// <param name="position">Позиция</param>
    /// <param name="health">Здоровье</param>
    /// <returns>ПВО объект</returns>
    protected PvoRocketObject LoadPvoRocketAuto(Vector3 position, Team team, float health, bool isPatroling = false)
    {
        return LoadPvoObject(Resources.Load("Objects/Missions/Prefabs/pvoRocketAuto"), position, team, true, health, isPatroling);
    }

    /// <summary>
    /// Создания на сцене и инициализация объекта прового
    /// </summary>
    /// <param name="prefab">Префаб объекта</param>
    /// <param name="position">Позиция</param>
    /// <param name="isRocket">Это ракета или нет</param>
    /// <param name="health">Здоровье</param>
    /// <returns>ПВО объект</returns>
    private PvoRocketObject LoadPvoObject(UnityEngine.Object prefab, Vector3 position, Team team, bool isRocket, float health, bool isPatroling = false)
    {
        var pvoObject = (GameObject)UnityBehaviour.InstantiateObject(prefab, position, Quaternion.identity, 0);
        var missionPvoObject = pvoObject.GetComponent<PvoRocketObject>();
        // The isShar argument passed to Init is always false for air defence objects.
        missionPvoObject.Init(MissionManager.NextMissionObjectIndex, team, health, this.MissionManager, false);
        // The type is set after Init and before the object is registered with the manager.
        missionPvoObject.SetPvoType(isRocket, isPatroling);
        missionPvoObject.Priority = 2;
        this.MissionManager.AddMissionObject(missionPvoObject.UserId, missionPvoObject);
        return missionPvoObject;
    }

    #endregion
}

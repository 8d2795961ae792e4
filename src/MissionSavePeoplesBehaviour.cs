/*
 * Drives the people of the rescue mission as two groups of ResqueMan. One group is the people at
 * the fire, built from every child of the runningPeoples prefab; the other is two rescue runners
 * cloned from its first child, who carry passengers from the helicopter to the save points. The
 * mission calls Init once, then each frame one of Update, Die or RunBack for the fire group, and
 * ResqueStart and ResqueUpdate for the runners. Every man reports his arrivals through the single
 * handler passed to Init.
 */
using UnityEngine;
using Assets.Resources.Objects.Helicopters.Scripts;

/// <summary>
/// Класс, отвечающий за поведения людей в миссии спасения
/// </summary>
public class MissionSavePeoplesBehaviour
{
    #region Members

    /// <summary>
    /// Префаб с игрой людей
    /// </summary>
    private GameObject runningPeoplePrefab;

    /// <summary>
    /// Вертолет игрока
    /// </summary>
    private Helicopter playerHelicopter;

    /// <summary>
    /// Люди в пожаре
    /// </summary>
    private ResqueMan[] peopleInFire;

    /// <summary>
    /// Люди в больнице
    /// </summary>
    private ResqueMan[] peopleSave;

    /// <summary>
    /// Все спасены
    /// </summary>
    bool allResqued;

    /// <summary>
    /// Точки сохранения
    /// </summary>
    private Vector3[] savePoints;

    #endregion
    #region Public methods

    /// <summary>
    /// Инициализация пожара
    /// </summary>
    public void Init(Helicopter playerHelicopter, System.EventHandler OnTargetReachedEvent, Vector3[] savePoints)
    {
        // Update, Die and ResqueStart read this helicopter's position on every call.
        this.playerHelicopter = playerHelicopter;
        runningPeoplePrefab = (GameObject)UnityBehaviour.InstantiateObject(Resources.Load("Objects/Missions/Prefabs/runningPeoples"), Vector3.zero, Quaternion.identity, 0);

        peopleInFire = new ResqueMan[runningPeoplePrefab.transform.childCount];

        for (int i = 0; i < peopleInFire.Length; i++)
        {
            peopleInFire[i] = new ResqueMan(runningPeoplePrefab.transform.GetChild(i).gameObject);
            peopleInFire[i].ReachedTarget += OnTargetReachedEvent;
        }

        // With an empty prefab there are no runners and no save points, and the rescue methods
        // return early.
        if (peopleInFire.Length > 0)
        {
            peopleSave = new ResqueMan[2];
            // The clones are parked 100 units down until ResqueStart moves them under the
            // helicopter.
            peopleSave[0] = new ResqueMan((GameObject)UnityBehaviour.InstantiateObject(runningPeoplePrefab.transform.GetChild(0).gameObject, new Vector3(0, -100, 0), Quaternion.identity, 0));
            peopleSave[1] = new ResqueMan((GameObject)UnityBehaviour.InstantiateObject(runningPeoplePrefab.transform.GetChild(0).gameObject, new Vector3(0, -100, 0), Quaternion.identity, 0));
            peopleSave[0].ReachedTarget += OnTargetReachedEvent;
            peopleSave[1].ReachedTarget += OnTargetReachedEvent;
            this.savePoints = savePoints;
        }

    }

    /// <summary>
    /// Обновление пожара
    /// </summary>
    public void Update()
    {
        if (peopleInFire == null)
        {
            return;
        }

        foreach (var man in peopleInFire)
        {
            // A man who reached the helicopter resets to his start after his stop animation and is
            // restarted here, so each man can board repeatedly while the helicopter stays near the
            // fire.
            if (!man.isStarted())
            {
                man.Start();
            }
            // Each man steers toward the helicopter's current position.
            man.Update(playerHelicopter.Transform.position);
        }
    }

    /// <summary>
    /// Сброс
    /// </summary>
    public void Reset()
    {
        if (peopleInFire == null)
        {
            return;
        }

        foreach (var man in peopleInFire)
        {
            man.Reset();
        }
    }

    /// <summary>
    /// Умер
    /// </summary>
    public void Die()
    {
        if (peopleInFire == null)
        {
            return;
        }
        foreach (var man in peopleInFire)
        {
            // Die marks the man as falling and the Update right after it plays the fall. Clearing
            // the array afterwards turns later Update, Reset, Die and RunBack calls into no-ops.
            man.Die();
            man.Update(playerHelicopter.Transform.position);
        }
        peopleInFire = null;
        allResqued = true;
    }

    /// <summary>
    /// Отьезд
    /// </summary>
    public void RunBack()
    {
        if (peopleInFire == null)
        {
            return;
        }
        if (allResqued)
        {
            return;
        }

        foreach (var man in peopleInFire)
        {
            // The no-argument Update steers each man back to his starting point.
            man.Update();
        }
    }

    /// <summary>
    /// Событие спасения
    /// </summary>
    /// <param name="countHumanInHelicoter"></param>
    public int ResqueStart(int countHumanInHelicoter) 
    {
        // Returns how many passengers remain aboard after handing at most one to each idle runner.
        // With no runners, nobody leaves.
        if (countHumanInHelicoter == 0)
        {
            return 0;
        }
        if (peopleSave == null)
        {
            return countHumanInHelicoter;
        }

        if (countHumanInHelicoter > 0 && !peopleSave[0].isStarted())
        {
            // The runner appears on the ground directly below the helicopter.
            peopleSave[0].Start(new Vector3(playerHelicopter.Transform.position.x, 0, playerHelicopter.Transform.position.z));
            countHumanInHelicoter--;
        }
        if (countHumanInHelicoter > 0 && !peopleSave[1].isStarted())
        {
            peopleSave[1].Start(new Vector3(playerHelicopter.Transform.position.x, 0, playerHelicopter.Transform.position.z));
            countHumanInHelicoter--;
        }
        return countHumanInHelicoter;
    }

    public void ResqueUpdate() 
    {
        if (peopleSave == null)
        {
            return;
        }

        for (int i = 0; i < peopleSave.Length; i++)
        {
            if (peopleSave[i].isStarted())
            {
                // Runner i heads for save point i modulo the count, so two points give one point
                // to each runner.
                peopleSave[i].Update(savePoints[i % savePoints.Length]);
            }
        }
    }

    #endregion
}

/*
 * Drives a single-player mission. It holds the mission description, runs the description's states
 * one after another and keeps a registry of mission objects by id. InitMission loads the
 * description and starts the first state, and each state's end event moves on to the next. Win and
 * lose events from the description start a one-second countdown in Update, after which the result
 * screen is shown and all objects are stopped.
 */
using System;
using System.Collections.Generic;
using Assets.Resources.Objects.Helicopters.Scripts;
using Assets.Resources.Objects.Missions.Scripts;
using Assets.Resources.Objects.Missions.Scripts.MissionDescriptions;
using UnityEngine;

public class MissionManager : UnityBehaviour
{
    #region Fields

    /// <summary>
    /// Live mission objects keyed by user id; MissionObject.Hit removes an entry when its object is
    /// destroyed.
    /// </summary>
    private readonly Dictionary<int, MissionObject> missionObjects = new Dictionary<int, MissionObject>();

    public Vector3 MaxBotArea;

    public Vector3 MinBotArea;

    // mission ended or just player die with respawns
    private bool isMissionLose;

    // mission successfully completed
    private bool isMissionWin;

    /// <summary>
    /// A single countdown shared by the win delay and the lose delay.
    /// </summary>
    private float missionEndTimer;
    /// <summary>
    /// Index of the running state; it starts at -1 so that the first ChangeState lands on 0.
    /// </summary>
    private int missionStateIndex;
    private MissionStateBase[] missionStates;
    private int nextMissionObjectIndex;

    #endregion

    #region Properties

    public static MissionManager Instance { get; private set; }

    public MissionDescriptionBase MissionDescription { get; private set; }

    /// <summary>
    /// Each read decrements first, so successive reads give -1, -2, -3 and so on; reading it just
    /// to look at it still uses up an id.
    /// </summary>
    public int NextMissionObjectIndex
    {
        get
        {
            nextMissionObjectIndex--;
            return nextMissionObjectIndex;
        }
    }


    public bool UseCastomRespawnPoint
    {
        // Returns false while no description is loaded.
        get { return MissionDescription != null && MissionDescription.UseCastomRespawnPoint; }
    }

    #endregion

    #region Methods

    /// <summary>
    ///     Add mission object to list
    /// </summary>
    public void AddMissionObject(int userId, MissionObject missionObject)
    {
        // Dictionary.Add throws on a duplicate id, so each object needs a fresh id from
        // NextMissionObjectIndex.
        missionObjects.Add(userId, missionObject);
    }

    public MissionObject GetMissionObjectById(int userId)
    {
        // Returns null for an unknown id instead of throwing.
        if (missionObjects.ContainsKey(userId))
        {
            return missionObjects[userId];
        }
        return null;
    }

    public Dictionary<int, MissionObject> GetMissionObjects()
    {
        // Returns the live dictionary itself, so callers that change it change the registry.
        return missionObjects;
    }

    /// <summary>
    /// Picks the mission after the given one in the menu list, wrapping from the last back to the
    /// first; the tutorial always leads to the first mission on Easy. The chosen entry's difficulty
    /// is overwritten with the given one's, which changes the shared list entry.
    /// </summary>
    public MissionDescriptionBase GetNextMission(MissionDescriptionBase missionDescriptionBase)
    {
        MissionDescriptionBase res = missionDescriptionBase;
        if (missionDescriptionBase.Key == new MissionDescriptionTutorial().Key)
        {
            res = GuiMenuChooseMission.AllMissions[0];
            res.ComplexityDegree = Irrelevant.Assets.Scripts.Menu.ComplexityDegree.Easy;
            return res;
        }

        // The last entry is handled separately, so the loop below never reads index Count.
        if (missionDescriptionBase == GuiMenuChooseMission.AllMissions[GuiMenuChooseMission.AllMissions.Count - 1])
        {
            res = GuiMenuChooseMission.AllMissions[0];
        }
        else
        {
            for (int i = 0; i < GuiMenuChooseMission.AllMissions.Count; i++)
            {
                if (missionDescriptionBase == GuiMenuChooseMission.AllMissions[i])
                {
                    res = GuiMenuChooseMission.AllMissions[i + 1];
                    break;
                }
            }
        }
        // If the given description is not in the list, res is still the input, and this assignment
        // changes nothing.
        res.ComplexityDegree = missionDescriptionBase.ComplexityDegree;
        return res;
    }

    /// <summary>
    ///     Get coordinates for spawn point in mission
    /// </summary>
    /// <returns>point for respawn</returns>
    public Vector3 GetRespawnPoint()
    {
        return MissionDescription != null ? MissionDescription.GetRespawnPoint() : Vector3.zero;
    }

    public void InitMission()
    {
        Enabled = true;
        GuiManager.Instance.SetShowTeamColors(true);
        Options.GameType = GameType.TeamGame;

        MissionDescription = PlayerFactory.Instance.MissionDescription;
        // States come from the description, and this manager is passed in to them.
        missionStates = MissionDescription.GetMissionStates(this);
        MissionDescription.MissionLose += OnMissionLose;
        MissionDescription.MissionWin += OnMissionWin;

        // ChangeState increments before use, so -1 here makes it start the first state.
        missionStateIndex = -1;
        ChangeState();
    }

    /// <summary>
    ///     Remove mission object from list
    /// </summary>
    /// <param name="userId">item index</param>
    public void RemoveMissionObject(int userId)
    {
        missionObjects.Remove(userId);
    }

    #endregion

    #region Awake Update

    protected override void Awake()
    {
        // Sets the singleton; the manager stays disabled until InitMission enables it.
        Instance = this;
        Enabled = false;
    }

    protected override void Update()
    {
        if (MissionDescription != null)
        {
            MissionDescription.OnUpdate();
        }

        if (isMissionLose)
        {
            missionEndTimer -= Time.deltaTime;
            // When the countdown runs out, the delayed handler runs and the flag is cleared, so it
            // runs only once per event.
            if (missionEndTimer <= 0)
            {
                DelayedMissionLose();
                isMissionLose = false;
            }
        }

        if (isMissionWin)
        {
            missionEndTimer -= Time.deltaTime;
            if (missionEndTimer <= 0)
            {
                DelayedMissionWin();
                isMissionWin = false;
            }
        }
    }

    #endregion

    #region OnOnMethods

    private void ChangeState()
    {
        // Once the index passes the last state, nothing further is started.
        missionStateIndex++;
        if (missionStateIndex < missionStates.Length)
        {
            missionStates[missionStateIndex].Init(this);
            missionStates[missionStateIndex].MissionStateEnded += OnMissionStateEnded;
        }
    }

    private void DelayedMissionLose()
    {
        // A loss pays a tenth of the earning, rounded, with no experience. For example, 15000
        // gives 1500.
        int earn = Mathf.RoundToInt(MissionDescription.GetMissionEarning() * 0.1f);
        GuiMenuInGameSingleplayerComplete.Initialize(0, earn, false, null, 0, null, 0);
        StopAllObjects();
    }

    private void DelayedMissionWin()
    {
        int exp = (int)MissionDescription.GetMissionExperience();
        float modifier = 1f;
        // Replaying an already completed mission with one-time experience gives a tenth of the
        // experience and half of the money and bonuses. For example, 500 experience becomes 50,
        // and an earning of 10000 becomes 5000.
        if (MissionHelper.IsMissionCompleted(MissionDescription.Key, MissionDescription.ComplexityDegree) && MissionDescription.OneTimeExperience)
        {
            exp = exp / 10;
            modifier = 0.5f;
        }

        // The earning and bonus values are cut to int after the modifier is applied.
        GuiMenuInGameSingleplayerComplete.Initialize(exp, (int)(MissionDescription.GetMissionEarning() * modifier),
                                                     true, MissionDescription.Bonus1Label,
                                                     (int)(MissionDescription.Bonus1Value * modifier),
                                                     MissionDescription.Bonus2Label,
                                                     (int)(MissionDescription.Bonus2Value * modifier));
        StopAllObjects();
    }

    private void OnMissionLose(object sender, EventArgs e)
    {
        isMissionLose = true;
        // Arms the one-second countdown that Update uses before showing the loss result.
        missionEndTimer = 1.0f;
        AudioManager.StartPlayLoop(AudioEvent.MissionFailed, 1f, false);
    }

    private void OnMissionStateEnded(object sender, EventArgs e)
    {
        ChangeState();
    }

    private void OnMissionWin(object sender, EventArgs e)
    {
        isMissionWin = true;
        // Arms the same one-second countdown before the win result.
        missionEndTimer = 1.0f;
        AudioManager.StartPlayLoop(AudioEvent.MissionComplete, 1f, false);
    }

    /// <summary>
    /// The reverse of StopAllObjects: it re-enables the air-defence objects, resumes local
    /// helicopters and shows the GUI.
    /// </summary>
    private void StartAllObjects()
    {
        UnityEngine.Object[] rockets = FindObjectsOfType(typeof(PvoRocketObject));
        foreach (UnityEngine.Object obj in rockets)
        {
            PvoRocketObject row = (PvoRocketObject)obj;
            row.Enabled = true;
        }
        UnityEngine.Object[] helicopters = FindObjectsOfType(typeof(Helicopter));
        foreach (UnityEngine.Object obj in helicopters)
        {
            Helicopter helicopter = (Helicopter)obj;
            if (helicopter.IsLocal)
            {
                helicopter.Resume();
            }
        }
        GuiManager.Instance.ShowGuiElements();
    }

    private void StopAllObjects()
    {
        // Disables every PvoRocketObject that FindObjectsOfType returns, so the air defences stop
        // once the result is shown.
        UnityEngine.Object[] rockets = FindObjectsOfType(typeof(PvoRocketObject));
        foreach (UnityEngine.Object obj in rockets)
        {
            PvoRocketObject row = (PvoRocketObject)obj;
            row.Enabled = false;
        }
        UnityEngine.Object[] helicopters = FindObjectsOfType(typeof(Helicopter));
        foreach (UnityEngine.Object obj in helicopters)
        {
            Helicopter helicopter = (Helicopter)obj;
            // Only local helicopters are paused; others are left as they are.
            if (helicopter.IsLocal)
            {
                helicopter.Pause(false);
            }
        }
        GuiManager.Instance.HideGuiElements();
    }

    #endregion

    /// <summary>
    /// Forwards GUI drawing to the description while one is loaded.
    /// </summary>
    public void DrawGUI()
    {
        if (MissionDescription != null)
        {
            MissionDescription.OnGUI();
        }
    }
}

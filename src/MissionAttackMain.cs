/*
 * Runs the attack-on-base stage. It places the player's helicopter, spawns an enemy base on Team2
 * as the main target and counts the player's deaths. Destroying the base ends the stage, and a
 * third player death fails it. The death count also drives the lives text and the first bonus.
 */
using System;
using UnityEngine;

public class MissionAttackMain : MissionStateBase
{
    #region Fields

    /// <summary>
    /// Player deaths in this stage; 3 minus this value is shown as the remaining lives.
    /// </summary>
    private int countSelfDeath;

    private MainTargetObject mainTarget;

    /// <summary>
    /// Used both to spawn the base and to place its explosion, so the two always match.
    /// </summary>
    private Vector3 BasePosition = new Vector3(390.0f, 90.0f, -35.0f);

    #endregion

    #region Methods

    /// <summary>
    /// Rewards unused lives. For example, Hard with one death gives (3 - 1) * 3000 = 6000.
    /// </summary>
    public override float GetMissionBonus1()
    {
        float bonus = 0;
        switch (MissionManager.MissionDescription.ComplexityDegree)
        {
            case Irrelevant.Assets.Scripts.Menu.ComplexityDegree.Easy:
                bonus = (3 - countSelfDeath)*1000;
                break;

            case Irrelevant.Assets.Scripts.Menu.ComplexityDegree.Normal:
                bonus = (3 - countSelfDeath)*2000;
                break;

            case Irrelevant.Assets.Scripts.Menu.ComplexityDegree.Hard:
                bonus = (3 - countSelfDeath)*3000;
                break;
        }

        return bonus;
    }

    public override float GetMissionEarning()
    {
        float earning = 0;
        switch (MissionManager.MissionDescription.ComplexityDegree)
        {
            case Irrelevant.Assets.Scripts.Menu.ComplexityDegree.Easy:
                earning = 10000;
                break;

            case Irrelevant.Assets.Scripts.Menu.ComplexityDegree.Normal:
                earning = 15000;
                break;

            case Irrelevant.Assets.Scripts.Menu.ComplexityDegree.Hard:
                earning = 20000;
                break;
        }
        return earning;
    }

    public override void Init(MissionManager manager)
    {
        // The lives text is set from the current death count before the base init runs.
        GuiManager.Instance.SetLivesText((3 - countSelfDeath).ToString());
        base.Init(manager);
        InitMineHelicopterPosition();
        LoadBase();
    }

    private void InitMineHelicopterPosition()
    {
        Helicopter mainPlayer = PlayerFactory.GetMineHelicopter();
        mainPlayer.Transform.position = new Vector3(60.0f, 250.0f, -1900.0f);
        mainPlayer.HelicopterDied += OnSelfDeath;
    }

    private void LoadBase()
    {
        GameObject gameObject = UnityBehaviour.InstantiateObject(Resources.Load("Objects/Missions/Prefabs/base"), BasePosition, Quaternion.identity, 0);
        mainTarget = gameObject.GetComponent<MainTargetObject>();

        // Base health is 100 times the integer value of the difficulty.
        float health = 100 * (int)MissionManager.MissionDescription.ComplexityDegree;

        // Init stores the id as UserId, which then keys the base in the manager's registry. Each
        // read of NextMissionObjectIndex uses up one id, so it is read only once here.
        mainTarget.Init(MissionManager.NextMissionObjectIndex, Team.Team2, health, MissionManager, false);
        mainTarget.Priority = 1;
        mainTarget.MissionObjectDestroyed += OnBaseDestroyed;
        MissionManager.AddMissionObject(mainTarget.UserId, mainTarget);
    }

    private void OnBaseDestroyed(object sender, EventArgs e)
    {
        // The explosion effect spawns only on HD-capable devices; the stage ends either way.
        if (Version.IsHdCapable)
        {
            UnityEngine.Object.Instantiate(GameContent.Instance.BaseExplosion, BasePosition, Quaternion.identity);
        }
        OnMissionStateEnded(new EventArgs());
    }

    private void OnSelfDeath(object sender, EventArgs e)
    {
        countSelfDeath++;
        GuiManager.Instance.SetLivesText((3 - countSelfDeath).ToString());
        // The equality test raises the failure once, on the third death only.
        if (countSelfDeath == 3)
        {
            OnMissionStateFailed(new EventArgs());
        }
    }
    #endregion
}

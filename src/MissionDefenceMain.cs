/*
 * Runs the base-defence stage. It places the player's helicopter and spawns a friendly base on
 * Team1 whose health shrinks as the difficulty value grows. The stage ends when the base is
 * destroyed or when the player dies a third time. Remaining base health drives the first bonus,
 * and unused lives drive the second.
 */
using System;
using UnityEngine;

public class MissionDefenceMain : MissionStateBase
{
    #region Fields

    /// <summary>
    /// Player deaths in this stage; 3 minus this value is shown as lives.
    /// </summary>
    private int countSelfDeath;

    private MainTargetObject mainTarget;

    #endregion

    #region Methods

    public override float GetMissionBonus1()
    {
        // Computed the same way as in LoadBase, so the ratio below is the fraction of base health
        // that is left.
        float baseMaxHealth = 400000f / (int)MissionManager.MissionDescription.ComplexityDegree;
        float bonus = 0;
        // The bonus rate is scaled by health left. For example, if the base keeps half its health
        // on Normal, the bonus is 5000 * 0.5 = 2500.
        switch (MissionManager.MissionDescription.ComplexityDegree)
        {
            case Irrelevant.Assets.Scripts.Menu.ComplexityDegree.Easy:
                bonus = 3500 * mainTarget.Health / baseMaxHealth;
                break;

            case Irrelevant.Assets.Scripts.Menu.ComplexityDegree.Normal:
                bonus = 5000 * mainTarget.Health / baseMaxHealth;
                break;

            case Irrelevant.Assets.Scripts.Menu.ComplexityDegree.Hard:
                bonus = 7000 * mainTarget.Health / baseMaxHealth;
                break;
        }

        return bonus;
    }

    public override float GetMissionBonus2()
    {
        float bonus = 0;
        // Rewards unused lives. For example, Normal with two deaths gives (3 - 2) * 1000 = 1000.
        switch (MissionManager.MissionDescription.ComplexityDegree)
        {
            case Irrelevant.Assets.Scripts.Menu.ComplexityDegree.Easy:
                bonus = (3 - countSelfDeath)*500;
                break;

            case Irrelevant.Assets.Scripts.Menu.ComplexityDegree.Normal:
                bonus = (3 - countSelfDeath)*1000;
                break;

            case Irrelevant.Assets.Scripts.Menu.ComplexityDegree.Hard:
                bonus = (3 - countSelfDeath)*1500;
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
                earning = 14500;
                break;

            case Irrelevant.Assets.Scripts.Menu.ComplexityDegree.Hard:
                earning = 18500;
                break;
        }

        return earning;
    }

    public override void Init(MissionManager manager)
    {
        base.Init(manager);
        // Here the lives text is set after the base init, from the current death count.
        GuiManager.Instance.SetLivesText((3 - countSelfDeath).ToString());
        InitMineHelicopterPosition();
        LoadBase();
    }

    private void InitMineHelicopterPosition()
    {
        Helicopter mainPlayer = PlayerFactory.GetMineHelicopter();
        mainPlayer.Transform.position = new Vector3(0, 100, 0);
        mainPlayer.HelicopterDied += OnSelfDeath;
    }

    private void LoadBase()
    {
        GameObject gameObject = UnityBehaviour.InstantiateObject(Resources.Load("Objects/Missions/Prefabs/base"), new Vector3(390, 90, -35), Quaternion.identity, 0);
        mainTarget = gameObject.GetComponent<MainTargetObject>();

        // Health is 400000 divided by the integer difficulty, so a higher value gives a weaker
        // base.
        float health = 400000f / (int)MissionManager.MissionDescription.ComplexityDegree;

        // Init stores this single read of NextMissionObjectIndex as UserId, which keys the base in
        // the registry.
        mainTarget.Init(MissionManager.NextMissionObjectIndex, Team.Team1, health, MissionManager, false);
        mainTarget.Priority = 1;
        mainTarget.MissionObjectDestroyed += OnBaseDestroyed;
        MissionManager.AddMissionObject(mainTarget.UserId, mainTarget);
    }

    private void OnBaseDestroyed(object sender, EventArgs e)
    {
        OnMissionStateEnded(new EventArgs());
    }

    private void OnSelfDeath(object sender, EventArgs e)
    {
        countSelfDeath++;
        GuiManager.Instance.SetLivesText((3 - countSelfDeath).ToString());
        if (countSelfDeath == 3)
        {
            // At the third death this raises the stage-ended event rather than a failure.
            OnMissionStateEnded(new EventArgs());
        }
    }

    #endregion
}

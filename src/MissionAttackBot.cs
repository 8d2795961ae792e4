/*
 * Runs an endless bot wave: three enemy helicopters of a model chosen by difficulty spawn at the
 * start, and every bot death spawns a replacement and counts a kill. Init must run first, because
 * it sets the model before LoadBots spawns anything. The kill count then feeds GetMissionEarning.
 */
using System;
using Assets.Resources.Objects.Helicopters.Scripts;
using UnityEngine;

public class MissionAttackBot : MissionStateBase
{
    #region Fields

    /// <summary>
    /// Kills made against the bots; it is back to zero once LoadBots has done its three priming
    /// spawns.
    /// </summary>
    private int countBotDied;
    private HelicopterModelType model;

    #endregion

    #region Properties

    public bool UseCastomRespawnPoint { get; private set; }

    #endregion

    #region Methods

    /// <summary>
    /// Pays a fixed rate per kill by difficulty. For example, 4 kills on Normal give 4 * 1000 =
    /// 4000, and a difficulty outside the three cases gives 0.
    /// </summary>
    public override float GetMissionEarning()
    {
        float earning = 0;
        switch (MissionManager.MissionDescription.ComplexityDegree)
        {
            case Irrelevant.Assets.Scripts.Menu.ComplexityDegree.Easy:
                earning = countBotDied * 500;
                break;

            case Irrelevant.Assets.Scripts.Menu.ComplexityDegree.Normal:
                earning = countBotDied * 1000;
                break;

            case Irrelevant.Assets.Scripts.Menu.ComplexityDegree.Hard:
                earning = countBotDied * 1500;
                break;
        }

        return earning;
    }

    public override void Init(MissionManager manager)
    {
        base.Init(manager);

        UseCastomRespawnPoint = true;

        countBotDied = 0;
        // A difficulty outside these cases leaves model at its default value.
        switch (MissionManager.MissionDescription.ComplexityDegree)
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
        }
        LoadBots();
    }

    /// <summary>
    /// Given to each bot as its target finder, so bots go after the local player's helicopter body,
    /// or get null when there is none.
    /// </summary>
    private static Transform SearchNearestTarget()
    {
        Helicopter helicopter = PlayerFactory.GetMineHelicopter();
        return helicopter != null ? helicopter.Model.BodyObject : null;
    }

    private void LoadBots()
    {
        // Each call spawns one bot through the death handler, so these three calls start the wave
        // with three bots.
        OnHelicopterDied(null, null);
        OnHelicopterDied(null, null);
        OnHelicopterDied(null, null);

        // Cancels the three increments made by the priming calls, so the start of the wave counts
        // no kills.
        countBotDied -= 3;
    }

    private void OnHelicopterDied(object sender, EventArgs e)
    {
        countBotDied++;

        // The flag is false only while LoadBot runs and is set back to true right after.
        UseCastomRespawnPoint = false;
        HelicopterAI newHelicopterAI = LoadBot(model, RespawnManager.Instance.GetRespawnPoint(1), Team.Team2);
        UseCastomRespawnPoint = true;

        // Subscribing the new bot to this same handler makes each death spawn its successor, which
        // keeps three bots alive.
        newHelicopterAI.HelicopterDied += OnHelicopterDied;
        newHelicopterAI.SetSearchNearestTargetHandler(SearchNearestTarget);
    }

    #endregion
}

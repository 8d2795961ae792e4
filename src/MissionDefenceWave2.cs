/*
 * Runs the second defence wave in the same way as the first, but with stronger models. Three Team2
 * bots spawn at fixed points, and the stage ends at the third death. Easy uses Mi24, Normal uses
 * Ka52 and Hard uses Rah66.
 */
using System;
using UnityEngine;

public class MissionDefenceWave2 : MissionStateBase
{
    #region Fields

    /// <summary>
    /// Bot deaths in this wave; Init resets it before spawning.
    /// </summary>
    private int countBotDied;

    private Assets.Resources.Objects.Helicopters.Scripts.HelicopterModelType model;

    #endregion

    #region Methods

    public override void Init(MissionManager manager)
    {
        base.Init(manager);

        countBotDied = 0;
        // A difficulty outside these cases leaves model at its default value.
        switch (MissionManager.MissionDescription.ComplexityDegree)
        {
            case Irrelevant.Assets.Scripts.Menu.ComplexityDegree.Easy:
                model = Assets.Resources.Objects.Helicopters.Scripts.HelicopterModelType.Mi24;
                break;
            case Irrelevant.Assets.Scripts.Menu.ComplexityDegree.Normal:
                model = Assets.Resources.Objects.Helicopters.Scripts.HelicopterModelType.Ka52;
                break;
            case Irrelevant.Assets.Scripts.Menu.ComplexityDegree.Hard:
                model = Assets.Resources.Objects.Helicopters.Scripts.HelicopterModelType.Rah66;
                break;
        }
        LoadBots();
    }

    private void LoadBots()
    {
        // Each bot's death event feeds the shared counter below.
        LoadBot(model, new Vector3(40, 200, -1800), Team.Team2).HelicopterDied += OnHelicopterDied;
        LoadBot(model, new Vector3(60, 250, -1900), Team.Team2).HelicopterDied += OnHelicopterDied;
        LoadBot(model, new Vector3(80, 200, -2000), Team.Team2).HelicopterDied += OnHelicopterDied;
    }

    private void OnHelicopterDied(object sender, EventArgs e)
    {
        countBotDied++;
        // Equality makes the end event fire once, on the third death, which matches the three bots
        // spawned.
        if (countBotDied == 3)
        {
            OnMissionStateEnded(new EventArgs());
        }
    }

    #endregion
}

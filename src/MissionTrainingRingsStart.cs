/*
 * Runs the lead-in to the ring course. Init shows a message and places one starting ring, then
 * moves the player to a fixed start pose. Picking up that ring ends this state, and a player death
 * fails it. The death is also passed to the Rings mission given to the constructor.
 */
using System;
using Assets.Scripts.Localization;
using UnityEngine;

///<summary>Задание-подготовка к "Рингам"</summary>
public class MissionTrainingRingsStart : MissionStateBase
{
    private readonly MissionTrainingRings mainMission;

    public MissionTrainingRingsStart(MissionTrainingRings mainMission)
    {
        this.mainMission = mainMission;
    }


    public override void Init(MissionManager manager)
    {
        base.Init(manager);
        LoadRing();
        InitMineHelicopterPosition();
    }

    private void InitMineHelicopterPosition()
    {
        Helicopter helicopter = PlayerFactory.GetMineHelicopter();
        helicopter.Transform.position = new Vector3(-340, 150, 1250);
        helicopter.Transform.rotation = Quaternion.identity;
        // Turns the player 160 degrees about the up axis from the identity rotation.
        helicopter.Transform.Rotate(Vector3.up, 160);
        helicopter.HelicopterDied += new EventHandler(OnHelicopterDied);
        // The Rings mission never subscribes to the player's death itself, so this is how a later
        // death fails it.
        helicopter.HelicopterDied += new EventHandler(mainMission.OnHelicopterDied);
    }

    ///<summary>Загрузка нового кольца</summary>
    private void LoadRing()
    {
        GuiManager.Instance.AddMessage(LocalizationManager.ToLocalizedString(LocalizationKey.MissionRingsFirstRing), 5);
        BonusObjectManager.Instance.CreateRingBonusObject(new Vector3(-290, 150, 1000), new EventHandler(OnRingPickedUp), 
            -10);
    }

    private void OnHelicopterDied(object sender, EventArgs e)
    {
        OnMissionStateFailed(new EventArgs());
    }

    private void OnRingPickedUp(object sender, EventArgs e)
    {
        OnMissionStateEnded(new EventArgs());
    }
}

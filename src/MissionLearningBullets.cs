/*
 * Ammo lesson: a bullet bonus is spawned and targeted. Picking it up shows the missile message and
 * spawns a rocket bonus, and picking that up ends the lesson. After each pickup, a ten-second
 * timer respawns the same bonus at the same spot, again and again.
 */
using System;
using UnityEngine;

public class MissionLearningBullets : MissionStateBase
{
    #region Constants and Fields

    private float bulletTimer;
    private float rocketTimer;

    #endregion

    #region Methods

    public override void Init(MissionManager manager)
    {
        base.Init(manager);
        GuiManager.Instance.ShowLearningMessage(Irrelevant.Assets.Scripts.GUI.LearningMessageType.Bullets);

        LoadBulletBonus();
    }

    public override void OnUpdate()
    {
        // A timer counts down only while positive. It spawns its bonus on the frame it crosses
        // zero, then stays idle until a pickup sets it back to 10.
        if (bulletTimer > 0)
        {
            bulletTimer -= Time.deltaTime;
            if (bulletTimer <= 0)
            {
                // Respawned bonuses use the timer handlers, which only restart the timer and do
                // not repeat the lesson steps.
                BonusObjectManager.Instance.CreateBulletBonusObject(new Vector3(-340, 150, 250), OnBulletsTimerPickedUp);
            }
        }

        if (rocketTimer > 0)
        {
            rocketTimer -= Time.deltaTime;
            if (rocketTimer <= 0)
            {
                BonusObjectManager.Instance.CreateRocketBonusObject(new Vector3(-340, 150, 0), OnRocketsTimerPickedUp);
            }
        }
    }

    private void LoadBulletBonus()
    {
        // The spawn position matches the respawn in OnUpdate.
        BonusObjectBase bonusObject = BonusObjectManager.Instance.CreateBulletBonusObject(new Vector3(-340, 150, 250), OnBulletsPickedUp);

        GuiManager.Instance.SetGuiTarget(new GuiTarget(bonusObject.Transform, true));
    }

    private void LoadRocketBonus()
    {
        BonusObjectBase bonusObject = BonusObjectManager.Instance.CreateRocketBonusObject(new Vector3(-340, 150, 0), OnRocketsPickedUp);

        GuiManager.Instance.SetGuiTarget(new GuiTarget(bonusObject.Transform, true));
    }

    private void OnBulletsPickedUp(object sender, EventArgs e)
    {
        GuiManager.Instance.ShowLearningMessage(Irrelevant.Assets.Scripts.GUI.LearningMessageType.Missiles);
        bulletTimer = 10;
        LoadRocketBonus();
    }

    private void OnBulletsTimerPickedUp(object sender, EventArgs e)
    {
        bulletTimer = 10;
    }

    private void OnRocketsPickedUp(object sender, EventArgs e)
    {
        rocketTimer = 10;
        OnMissionStateEnded(new EventArgs());
    }

    private void OnRocketsTimerPickedUp(object sender, EventArgs e)
    {
        rocketTimer = 10;
    }

    #endregion
}

/*
 * Teaches bonus pickups: a bullet bonus is spawned and made the GUI target, its pickup spawns a
 * rocket bonus and changes the message, and the rocket pickup ends the mission. Each pickup
 * callback arms a 10 second timer that OnUpdate counts down to respawn that bonus at the same
 * point, and respawned bonuses rearm it when taken, so they keep reappearing. OnGUI draws the
 * sliding message only while the mission is current.
 */
using UnityEngine;
using System;
using Assets.Scripts.Localization;

/// <summary>
/// Missions the tutorial ammo.
/// </summary>
public class MissionTutorialAmmo : MissionStateBase
{
    /// <summary>
    /// Stage number passed to ShowLearningGUIElements once the bullets are collected.
    /// </summary>
    private const int MissionStage = 4;

    /// <summary>
    /// Seconds left before a bullet bonus respawns; zero or below means no respawn is pending.
    /// </summary>
    private float bulletTimer = 0;
    private float rocketTimer = 0;
    private bool isCurrentMission = false;

    private bool animateLabelSlide = false;
    private float forceAnimateHeight = 0;
    private Rect labeTextRect = new Rect();
    private GUIContent labelContent = new GUIContent();

    public override void Init(MissionManager manager)
    {
        base.Init(manager);

        MissionDescriptionTutorial.ReinitGUIMessage(ref labeTextRect, ref animateLabelSlide, ref forceAnimateHeight);
        labelContent.text = LocalizationManager.ToLocalizedString(LocalizationKey.LearningBullets);

        this.LoadBulletBonus();
        isCurrentMission = true;
    }

    public override void OnUpdate()
    {
        // The outer check makes each timer fire once: from 10, frames subtract deltaTime until it
        // drops to zero or below, one bonus spawns, and later frames skip this block until a
        // pickup sets it back to 10.
        if (bulletTimer > 0)
        {
            bulletTimer -= Time.deltaTime;

            if (bulletTimer <= 0)
            {
                // Respawns use OnBulletsTimerPickedUp, which only rearms the timer, so the rocket
                // step and message change happen just for the first pickup.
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

    public override void OnGUI()
    {
        if (!isCurrentMission)
        {
            return;
        }

        GUI.Label(labeTextRect, this.labelContent, MissionDescriptionTutorial.textAreaStyle);
        if (animateLabelSlide)
        {
            animateLabelSlide = MissionDescriptionTutorial.AnimateGUIMessageSlide(ref labeTextRect, ref labelContent, ref forceAnimateHeight);
        }
    }

    /// <summary>
    /// Loads the bullet bonus.
    /// </summary>
    private void LoadBulletBonus()
    {
        BonusObjectBase bulletBonus = BonusObjectManager.Instance.CreateBulletBonusObject(new Vector3(-340, 150, 250), OnBulletsPickedUp);

        GuiManager.Instance.SetGuiTarget(new GuiTarget(bulletBonus.Transform, false));
    }

    private void LoadRocketBonus()
    {
        BonusObjectBase rocketBonus = BonusObjectManager.Instance.CreateRocketBonusObject(new Vector3(-340, 150, 0), OnRocketsPickedUp);

        GuiManager.Instance.SetGuiTarget(new GuiTarget(rocketBonus.Transform, false));
    }

    private void OnBulletsPickedUp(object sender, System.EventArgs e)
    {
        bulletTimer = 10;
        this.LoadRocketBonus();

        GuiManager.Instance.ShowLearningGUIElements(MissionStage);

        MissionDescriptionTutorial.ReinitGUIMessage(ref labeTextRect, ref animateLabelSlide, ref forceAnimateHeight);
        labelContent.text = LocalizationManager.ToLocalizedString(LocalizationKey.LearningMissiles);
    }

    private void OnBulletsTimerPickedUp(object sender, System.EventArgs e)
    {
        bulletTimer = 10;
    }

    private void OnRocketsPickedUp(object sender, System.EventArgs e)
    {
        rocketTimer = 10;

        // Cleared so OnGUI stops drawing the message; OnUpdate has no such check, so the rocket
        // timer set above still counts down whenever it is called.
        isCurrentMission = false;
        OnMissionStateEnded(new System.EventArgs());
    }

    private void OnRocketsTimerPickedUp(object sender, System.EventArgs e)
    {
        rocketTimer = 10;
    }
}

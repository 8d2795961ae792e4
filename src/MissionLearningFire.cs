/*
 * Fire-button lesson: it ends once the bullet and rocket fire buttons have each been held for half
 * a second in total, counted across frames.
 */
using System;
using UnityEngine;

public class MissionLearningFire : MissionStateBase
{
    #region Constants and Fields

    private const float TimeTtreshold = 0.5f;
    private float isBullet;

    private bool isCurrentMission;
    private float isRocket;

    #endregion

    #region Methods

    public override void Init(MissionManager manager)
    {
        base.Init(manager);
        GuiManager.Instance.ShowLearningMessage(Irrelevant.Assets.Scripts.GUI.LearningMessageType.FireButton);

        isCurrentMission = true;
    }

    public override void OnUpdate()
    {
        if (isCurrentMission)
        {
            if (GuiManager.Instance.IsFireBulletPressed)
            {
                isBullet += Time.deltaTime;
            }

            if (GuiManager.Instance.IsFireRocketPressed)
            {
                isRocket += Time.deltaTime;
            }

            // Both totals must reach 0.5 s, since one alone is not enough. Pressing both buttons
            // at once fills both totals together.
            if (isBullet >= TimeTtreshold && isRocket >= TimeTtreshold)
            {
                isCurrentMission = false;
                OnMissionStateEnded(new EventArgs());
            }
        }
    }

    #endregion
}

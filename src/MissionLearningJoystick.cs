/*
 * Altitude lesson: it ends once the vertical axis (Y) and the sideways axis (X) have each been
 * pushed past 0.7, in either direction, for half a second in total.
 */
using System;
using UnityEngine;

public class MissionLearningJoystick : MissionStateBase
{
    #region Constants and Fields

    private const float AxisTtreshold = 0.7f;
    private const float TimeTtreshold = 0.5f;

    /// <summary>
    /// Turned off on completion, so the ended event is raised once.
    /// </summary>
    private bool isCurrentMission;
    /// <summary>
    /// Accumulated seconds per direction, never reset, so short presses add up: three 0.2 s pushes
    /// up make 0.6 s.
    /// </summary>
    private float isDown;
    private float isLeft;
    private float isRight;
    private float isUp;

    #endregion

    #region Methods

    public override void Init(MissionManager manager)
    {
        base.Init(manager);
        GuiManager.Instance.ShowLearningMessage(Irrelevant.Assets.Scripts.GUI.LearningMessageType.Altitude);

        isCurrentMission = true;
    }

    public override void OnUpdate()
    {
        if (isCurrentMission)
        {
            if (GuiManager.Instance.GetAxisY(true) >= AxisTtreshold)
            {
                isUp += Time.deltaTime;
            }

            if (GuiManager.Instance.GetAxisY(true) <= -AxisTtreshold)
            {
                isDown += Time.deltaTime;
            }

            if (GuiManager.Instance.GetAxisX() >= AxisTtreshold)
            {
                isLeft += Time.deltaTime;
            }

            if (GuiManager.Instance.GetAxisX() <= -AxisTtreshold)
            {
                isRight += Time.deltaTime;
            }

            // Needs one direction on each axis, so holding only up ends nothing, however long.
            if (isUp >= TimeTtreshold || isDown >= TimeTtreshold)
            {
                if (isLeft >= TimeTtreshold || isRight >= TimeTtreshold)
                {
                    isCurrentMission = false;
                    OnMissionStateEnded(new EventArgs());
                }
            }
        }
    }

    #endregion
}

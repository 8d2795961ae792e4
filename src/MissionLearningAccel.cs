/*
 * Movement lesson: it ends once the player has pushed both the forward/back axis and the turn axis
 * past 0.7, for half a second each.
 */
using System;
using UnityEngine;

public class MissionLearningAccel : MissionStateBase
{
    #region Constants and Fields

    private const float AxisTtreshold = 0.7f;
    private const float TimeTtreshold = 0.5f;
    /// <summary>
    /// Seconds the axis has spent past the threshold in each direction. These add up over frames
    /// and are never reset, so the hold need not be continuous.
    /// </summary>
    private float isBack;

    private bool isCurrentMission;
    private float isForward;
    private float isLeft;
    private float isRight;

    #endregion

    #region Methods

    public override void Init(MissionManager manager)
    {
        base.Init(manager);
        GuiManager.Instance.ShowLearningMessage(Irrelevant.Assets.Scripts.GUI.LearningMessageType.Moving);

        isCurrentMission = true;
    }

    public override void OnUpdate()
    {
        // Cleared when the lesson ends, so the ended event fires only once.
        if (isCurrentMission)
        {
            if (GuiManager.Instance.GetAxisZ(true) >= AxisTtreshold)
            {
                isForward += Time.deltaTime;
            }

            if (GuiManager.Instance.GetAxisZ(true) <= -AxisTtreshold)
            {
                isBack += Time.deltaTime;
            }

            if (GuiManager.Instance.GetAxisRotation() >= AxisTtreshold)
            {
                isLeft += Time.deltaTime;
            }

            if (GuiManager.Instance.GetAxisRotation() <= -AxisTtreshold)
            {
                isRight += Time.deltaTime;
            }

            // Either direction on each axis counts. For example, 0.3 s forward, later another 0.2
            // s forward, plus 0.5 s left, ends the lesson.
            if (isForward >= TimeTtreshold || isBack >= TimeTtreshold)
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

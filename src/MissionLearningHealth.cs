/*
 * Health lesson: spawns a health bonus at a fixed point, makes it the GUI target, and ends as soon
 * as the bonus is picked up.
 */
using System;
using UnityEngine;

public class MissionLearningHealth : MissionStateBase
{
    #region Methods

    public override void Init(MissionManager manager)
    {
        base.Init(manager);
        GuiManager.Instance.ShowLearningMessage(Irrelevant.Assets.Scripts.GUI.LearningMessageType.Health);

        LoadHealthBonus();
    }

    private void LoadHealthBonus()
    {
        // Picking it up is the only way this lesson ends.
        BonusObjectBase bonusObject = BonusObjectManager.Instance.CreateHealthBonusObject(new Vector3(-340, 150, -750), OnHealthPickedUp);

        GuiManager.Instance.SetGuiTarget(new GuiTarget(bonusObject.Transform, true));
    }

    private void OnHealthPickedUp(object sender, EventArgs e)
    {
        OnMissionStateEnded(new EventArgs());
    }

    #endregion
}

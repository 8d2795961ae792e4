/*
 * Teaches the health pickup. Init drops the player's hit points to 1, spawns a health bonus at a
 * fixed point, and aims the GUI target marker at it. The state ends only through the bonus's
 * pickup callback. OnGUI just draws the sliding label until then.
 */
#region Usings

using System;
using Assets.Scripts.Localization;
using Irrelevant.Assets.Scripts.GUI.Elements;
using UnityEngine;

#endregion

public class MissionTutorialRepairKit : MissionStateBase
{
	#region Private Fields

	private const int MissionStage = 6;

	private Rect labeTextRect;
	private bool animateLabelSlide;
	private float forceAnimateHeight;
	private bool isCurrentMission;
	private GUIContent labelContent = new GUIContent();

	#endregion

	#region Public Methods

	public override void Init(MissionManager manager)
	{
		base.Init(manager);
		MissionDescriptionTutorial.ReinitGUIMessage(
			ref labeTextRect,
			ref animateLabelSlide,
			ref forceAnimateHeight);
		labelContent.text = LocalizationManager.ToLocalizedString(LocalizationKey.TutorialHealth);
		LoadHealthBonus();
		PlayerFactory.GetMineHelicopter().HelicopterInfo.HitPoints = 1;

		GuiManager.Instance.ShowLearningGUIElements(MissionStage);
		isCurrentMission = true;
	}

	public override void OnGUI()
	{
		if (!isCurrentMission)
		{
			return;
		}

		GUI.Label(labeTextRect, labelContent, MissionDescriptionTutorial.textAreaStyle);
		if (animateLabelSlide)
		{
			animateLabelSlide = MissionDescriptionTutorial.AnimateGUIMessageSlide(
				ref labeTextRect,
				ref labelContent,
				ref forceAnimateHeight);
		}
	}

	#endregion

	#region Private Methods

	private void LoadHealthBonus()
	{
		var healthBonus = BonusObjectManager.Instance.CreateHealthBonusObject(
			new Vector3(-340, 150, -750),
			OnHealthPickedUp);
		// The GUI target follows the bonus's transform, so the marker tracks the object that has
		// to be collected.
		GuiManager.Instance.SetGuiTarget(new GuiTarget(healthBonus.Transform, false));
	}

	/// <summary>
	/// Invoked by the bonus when it is picked up. Clearing `isCurrentMission` stops the label from
	/// being drawn after the ended event.
	/// </summary>
	private void OnHealthPickedUp(object sender, EventArgs e)
	{
		isCurrentMission = false;
		OnMissionStateEnded(new EventArgs());
	}

	#endregion
}

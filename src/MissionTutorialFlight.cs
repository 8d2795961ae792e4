/*
 * Shows a free-flight hint, chosen by platform, and ends the state once the player dismisses it.
 * On mobile that is the Next button, available after the label stops sliding. On any platform it
 * is the N key.
 */
#region Usings

using System;
using Assets.Scripts.Localization;
using UnityEngine;

#endregion

public class MissionTutorialFlight : MissionStateBase
{
	#region Private Fields

	private bool isCurrentMission;
	private bool isEnough;
	private Rect labeTextRect;
	private GUIContent labelContent = new GUIContent();
	private bool animateLabelSlide;
	private float forceAnimateHeight;

	#endregion

	#region Public Methods

	public override void Init(MissionManager manager)
	{
		base.Init(manager);

		if (Version.IsMobileOs)
			labelContent.text = LocalizationManager.ToLocalizedString(LocalizationKey.TutorialFreeFlight);
		else
			labelContent.text = LocalizationManager.ToLocalizedString(LocalizationKey.TutorialKeyboardFreeFlight);

		MissionDescriptionTutorial.ReinitGUIMessage(
			ref labeTextRect,
			ref animateLabelSlide,
			ref forceAnimateHeight);
		isCurrentMission = true;
	}

	public override void OnGUI()
	{
		if (!isCurrentMission)
		{
			return;
		}

		GUI.Label(labeTextRect, labelContent, MissionDescriptionTutorial.textAreaStyle);

		// OnGUI only sets the flag. The ended event is raised from OnUpdate on a following frame.
		if (Version.IsMobileOs && !animateLabelSlide && MissionDescriptionTutorial.ButtonNext())
			isEnough = true;
		
		if (animateLabelSlide)
		{
			animateLabelSlide = MissionDescriptionTutorial.AnimateGUIMessageSlide(
				ref labeTextRect,
				ref labelContent,
				ref forceAnimateHeight);
		}
	}

	public override void OnUpdate()
	{
		if (isCurrentMission)
		{
			if (isEnough)
			{
				isCurrentMission = false;
				OnMissionStateEnded(new EventArgs());
			}

			// N is checked after `isEnough`, so a key press ends the state on the next update.
			if (Input.GetKey(KeyCode.N))
			{
				isEnough = true;
			}
		}
	}

	#endregion
}

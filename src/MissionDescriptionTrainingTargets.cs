/*
 * Describes a target-shooting training on the GreatIndustry map, scored on time, with one main
 * state returned straight to the caller. Starting shows the timer and the ShowShar display. The
 * end and fail handlers hide both before reporting win or lose through the base class.
 */
using System;
using Assets.Resources.Objects.Missions.Scripts.MissionDescriptions;
using Assets.Scripts.Localization;
using Irrelevant.Assets.Scripts.Menu;
using UnityEngine;

public class MissionDescriptionTrainingTargets : MissionDescriptionBase
{
	private MissionTrainingTargets mainState;

	public MissionDescriptionTrainingTargets()
	{
	}

	public override string Description
	{
		get { return LocalizationManager.ToLocalizedString(LocalizationKey.MissionDescriptionTargets); }
	}

	public override string FullName
	{
		get { return LocalizationManager.ToLocalizedString(LocalizationKey.MissionTargetsFullName); }
	}

	public override Texture Icon
	{
		get { return GuiMenuManager.Instance.MainMenuTextures["GUI/Textures/Menu3/MenuMissionTargetsIcon"]; }
	}

	public override string Key
	{
		get { return "Shooting"; }
	}

	public override Level Level
	{
		get { return global::Level.GreatIndustry; }
	}

	public override Texture Picture
	{
		get { return GuiMenuManager.Instance.MainMenuTextures["GUI/Textures/Menu3/MenuMissionTargetsPicture"]; }
	}

	public override string ShortName
	{
		get { return LocalizationManager.ToLocalizedString(LocalizationKey.MissionTargetsShortName); }
	}

	public override string Bonus1Label
	{
		get { return LocalizationManager.ToLocalizedString(LocalizationKey.MissionBonusTime); }
	}

	public override float GetMissionEarning()
	{
		// Requires GetMissionStates to have run. The bonus is truncated to int.
		Bonus1Value = (int) mainState.GetMissionBonus1();
		return mainState.GetMissionEarning();
	}

	public override float GetMissionExperience()
	{
		float experiense = 0;
		// Every listed difficulty gives 10000, and any other value gives 0.
		switch (ComplexityDegree)
		{
			case ComplexityDegree.Easy:
				experiense = 10000;
				break;
			case ComplexityDegree.Normal:
				experiense = 10000;
				break;
			case ComplexityDegree.Hard:
				experiense = 10000;
				break;
		}
		return experiense;
	}

	public override MissionStateBase[] GetMissionStates(MissionManager manager)
	{
		GuiManager.Instance.ShowTimer(true);
		GuiManager.Instance.ShowShar(true);
		mainState = new MissionTrainingTargets();
		mainState.MissionStateEnded += MainMissionEnded;
		mainState.MissionStateFailed += MainMissionFailed;
		// The caller runs this state, and OnUpdate also forwards ticks to it.
		return new MissionStateBase[] {mainState};
	}

	public override void OnUpdate()
	{
		if (mainState != null)
		{
			mainState.OnUpdate();
		}
	}

	private void MainMissionEnded(object sender, EventArgs e)
	{
		// Displays are hidden before the result is raised.
		GuiManager.Instance.ShowTimer(false);
		GuiManager.Instance.ShowShar(false);
		OnMissionWin(new EventArgs());
	}

	private void MainMissionFailed(object sender, EventArgs e)
	{
		GuiManager.Instance.ShowTimer(false);
		GuiManager.Instance.ShowShar(false);
		OnMissionLose(new EventArgs());
	}
}

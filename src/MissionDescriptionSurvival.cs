/*
 * Describes a one-time survival mission on the MexicanGulf map, built around one main state.
 * GetMissionStates shows lives, initializes the main state with the manager and subscribes to its
 * end and fail events. It returns an empty array, so progress comes from OnUpdate forwarding each
 * tick. Both outcomes hide lives and the deathmatch ratings panel, then report win or lose through
 * the base class.
 */
using System;
using System.Collections.Generic;
using Assets.Resources.Objects.Missions.Scripts.MissionDescriptions;
using Assets.Scripts.Localization;
using Irrelevant.Assets.Scripts.Menu;
using UnityEngine;

public class MissionDescriptionSurvival : MissionDescriptionBase
{
	private MissionSurvivalMain mainState;
	private List<MissionStateBase> missionStates;

	public MissionDescriptionSurvival()
	{
	}



	public override string FullName
	{
		get { return LocalizationManager.ToLocalizedString(LocalizationKey.MissionSurvivalFullName); }
	}

	public override Texture Icon
	{
		get { return GuiMenuManager.Instance.MainMenuTextures["GUI/Textures/Menu3/MenuMissionSurvivalIcon"]; }
	}

	public override string Key
	{
		get { return "Survival"; }
	}

	public override Level Level
	{
		get { return global::Level.MexicanGulf; }
	}

	public override bool OneTimeExperience
	{
		get { return true; }
	}

	public override Texture Picture
	{
		get { return GuiMenuManager.Instance.MainMenuTextures["GUI/Textures/Menu3/MenuMissionSurvivalPicture"]; }
	}

	public override string ShortName
	{
		get { return LocalizationManager.ToLocalizedString(LocalizationKey.MissionSurvivalShortName); }
	}

	public override string Bonus1Label
	{
		get { return LocalizationManager.ToLocalizedString(LocalizationKey.MissionBonusFrags); }
	}

	public override string Description
	{
		get { return LocalizationManager.ToLocalizedString(LocalizationKey.MissionDescriptionSurvival); }
	}

	public override float GetMissionEarning()
	{
		// Valid only after GetMissionStates. The frags bonus is stored truncated to int.
		Bonus1Value = (int) mainState.GetMissionBonus1();
		return mainState.GetMissionEarning();
	}

	public override float GetMissionExperience()
	{
		float experiense = 0;
		// Easy and Normal give 30000, Hard gives 35000, and any other value gives 0.
		switch (ComplexityDegree)
		{
			case ComplexityDegree.Easy:
				experiense = 30000;
				break;
			case ComplexityDegree.Normal:
				experiense = 30000;
				break;
			case ComplexityDegree.Hard:
				experiense = 35000;
				break;
		}
		return experiense;
	}

	public override MissionStateBase[] GetMissionStates(MissionManager manager)
	{
		missionStates = new List<MissionStateBase>();

		GuiManager.Instance.ShowLives(true, false);

		mainState = new MissionSurvivalMain();
		mainState.Init(manager);
		mainState.MissionStateEnded += MainMissionEnded;
		mainState.MissionStateFailed += MainMissionFailed;
		missionStates.Add(mainState);
		// The caller receives no states, so the main state is driven by OnUpdate below.
		return new MissionStateBase[] {};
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
		// Lives and ratings are cleared first, then the outcome is reported.
		GuiManager.Instance.ShowLives(false);
		GuiManager.Instance.HideDeathmatchRatings();
		OnMissionWin(new EventArgs());
	}

	private void MainMissionFailed(object sender, EventArgs e)
	{
		GuiManager.Instance.ShowLives(false);
		GuiManager.Instance.HideDeathmatchRatings();
		OnMissionLose(new EventArgs());
	}
}

/*
 * Describes a training deathmatch on the MexicanGulf map with a lives bonus and 15000 experience
 * at every listed difficulty. OneTimeExperience is not overridden, so the base class decides it.
 * GetMissionStates returns its single main state directly to the caller after wiring end and fail
 * events. Those handlers hide the deathmatch ratings and then report win or lose.
 */
using System;
using Assets.Resources.Objects.Missions.Scripts.MissionDescriptions;
using Assets.Scripts.Localization;
using Irrelevant.Assets.Scripts.Menu;
using UnityEngine;

public class MissionDescriptionTrainingDeathmatch : MissionDescriptionBase
{
	private MissionTrainingDeathmatch mainState;

	public MissionDescriptionTrainingDeathmatch()
	{
	}

	public override string FullName
	{
		get { return LocalizationManager.ToLocalizedString(LocalizationKey.MissionDeathmatchFullName); }
	}

	public override Texture Icon
	{
		get { return GuiMenuManager.Instance.MainMenuTextures["GUI/Textures/Menu3/MenuMissionDeathMatchIcon"]; }
	}

	public override string Key
	{
		get { return "Combat"; }
	}

	public override Level Level
	{
		get { return global::Level.MexicanGulf; }
	}

	public override Texture Picture
	{
		get { return GuiMenuManager.Instance.MainMenuTextures["GUI/Textures/Menu3/MenuMissionDeathMatchPicture"]; }
	}

	public override string ShortName
	{
		get { return LocalizationManager.ToLocalizedString(LocalizationKey.MissionDeathmatchShortName); }
	}

	public override string Bonus1Label
	{
		get { return LocalizationManager.ToLocalizedString(LocalizationKey.MissionBonusLives); }
	}

	public override string Description
	{
		get { return LocalizationManager.ToLocalizedString(LocalizationKey.MissionDescriptionDeathmatch); }
	}

	public override float GetMissionEarning()
	{
		// GetMissionStates must run first so that mainState exists. The bonus is truncated to int.
		Bonus1Value = (int) mainState.GetMissionBonus1();
		return mainState.GetMissionEarning();
	}

	public override float GetMissionExperience()
	{
		float experiense = 0;
		// Every listed difficulty gives the same 15000, and any other value returns 0.
		switch (ComplexityDegree)
		{
			case ComplexityDegree.Easy:
				experiense = 15000;
				break;
			case ComplexityDegree.Normal:
				experiense = 15000;
				break;
			case ComplexityDegree.Hard:
				experiense = 15000;
				break;
		}
		return experiense;
	}

	public override MissionStateBase[] GetMissionStates(MissionManager manager)
	{
		mainState = new MissionTrainingDeathmatch();
		mainState.MissionStateEnded += MainMissionEnded;
		mainState.MissionStateFailed += MainMissionFailed;
		// Here the state is handed to the caller rather than kept in a private list.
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
		GuiManager.Instance.HideDeathmatchRatings();
		OnMissionWin(new EventArgs());
	}

	private void MainMissionFailed(object sender, EventArgs e)
	{
		GuiManager.Instance.HideDeathmatchRatings();
		OnMissionLose(new EventArgs());
	}
}

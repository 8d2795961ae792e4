/*
 * Describes a one-time chase mission on the MexicanGulf map, with a timer and lives on screen.
 * GetMissionStates shows both displays, creates the main state, initializes it with the manager
 * and wires its end and fail events. The array it returns is empty, so the main state is driven
 * only through OnUpdate. Either outcome hides the timer and lives before the base class raises win
 * or lose.
 */
using System;
using System.Collections.Generic;
using Assets.Resources.Objects.Missions.Scripts.MissionDescriptions;
using Assets.Scripts.Localization;
using Irrelevant.Assets.Scripts.Menu;
using UnityEngine;

public class MissionDescriptionShip : MissionDescriptionBase
{
	private MissionShipMain mainState;
	private List<MissionStateBase> missionStates;

	public MissionDescriptionShip()
	{
	}



	public override string FullName
	{
		get { return LocalizationManager.ToLocalizedString(LocalizationKey.MissionShipFullName); }
	}

	public override Texture Icon
	{
		get { return GuiMenuManager.Instance.MainMenuTextures["GUI/Textures/Menu3/MenuMissionShipIcon"]; }
	}

	public override string Key
	{
		get { return "Chase"; }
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
		get { return GuiMenuManager.Instance.MainMenuTextures["GUI/Textures/Menu3/MenuMissionShipPicture"]; }
	}

	public override string ShortName
	{
		get { return LocalizationManager.ToLocalizedString(LocalizationKey.MissionShipShortName); }
	}

	public override string Bonus1Label
	{
		get { return LocalizationManager.ToLocalizedString(LocalizationKey.MissionBonusFrags); }
	}

	public override string Bonus2Label
	{
		get { return LocalizationManager.ToLocalizedString(LocalizationKey.MissionBonusLives); }
	}

	public override string Description
	{
		get { return LocalizationManager.ToLocalizedString(LocalizationKey.MissionDescriptionShip); }
	}

	public override float GetMissionEarning()
	{
		// Must follow GetMissionStates. Both bonuses are truncated to int, so 3.7 becomes 3.
		Bonus1Value = (int) mainState.GetMissionBonus1();
		Bonus2Value = (int) mainState.GetMissionBonus2();
		return mainState.GetMissionEarning();
	}

	public override float GetMissionExperience()
	{
		float experiense = 0;
		// Easy and Normal give 20000 and Hard gives 25000. An unlisted value gives 0.
		switch (ComplexityDegree)
		{
			case ComplexityDegree.Easy:
				experiense = 20000;
				break;
			case ComplexityDegree.Normal:
				experiense = 20000;
				break;
			case ComplexityDegree.Hard:
				experiense = 25000;
				break;
		}
		return experiense;
	}

	public override MissionStateBase[] GetMissionStates(MissionManager manager)
	{
		GuiManager.Instance.ShowTimer(true);
		GuiManager.Instance.ShowLives(true, true);

		missionStates = new List<MissionStateBase>();

		mainState = new MissionShipMain();
		mainState.Init(manager);
		mainState.MissionStateEnded += MainMissionEnded;
		mainState.MissionStateFailed += MainMissionFailed;
		missionStates.Add(mainState);
		// The main state is held in the private list rather than in the returned array.
		return new MissionStateBase[] {};
	}

	public override void OnUpdate()
	{
		// The null check makes updates before the mission starts do nothing.
		if (mainState != null)
		{
			mainState.OnUpdate();
		}
	}

	private void MainMissionEnded(object sender, EventArgs e)
	{
		GuiManager.Instance.ShowTimer(false);
		GuiManager.Instance.ShowLives(false);
		OnMissionWin(new EventArgs());
	}

	private void MainMissionFailed(object sender, EventArgs e)
	{
		GuiManager.Instance.ShowTimer(false);
		GuiManager.Instance.ShowLives(false);
		OnMissionLose(new EventArgs());
	}
}

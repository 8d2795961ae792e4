/*
 * Describes a one-time base defence mission on the GreatIndustry map. Its result is decided by
 * whichever of two end events fires first. GetMissionStates initializes the main state and a
 * MissionDefencePvo state with the manager and keeps both privately. It then returns three wave
 * states in order. An end of the main state counts as a loss, and an end of the third wave counts
 * as a win. The isMissionEnd flag, reset on every start, lets only the first of those events
 * report a result and hide the lives display.
 */
using System;
using System.Collections.Generic;
using Assets.Resources.Objects.Missions.Scripts.MissionDescriptions;
using Assets.Scripts.Localization;
using Irrelevant.Assets.Scripts.Menu;
using UnityEngine;

public class MissionDescriptionDefence : MissionDescriptionBase
{
	private MissionDefenceMain mainState;
	private List<MissionStateBase> missionStates;
	/// <summary>
	/// Reset in GetMissionStates and set by whichever end handler runs first. Later end events are
	/// then ignored, so win and lose can never both be raised.
	/// </summary>
	private bool isMissionEnd;

	public MissionDescriptionDefence()
	{
	}



	public override string FullName
	{
		get { return LocalizationManager.ToLocalizedString(LocalizationKey.MissionDefenceFullName); }
	}

	public override Texture Icon
	{
		get { return GuiMenuManager.Instance.MainMenuTextures["GUI/Textures/Menu3/MenuMissionDefenceIcon"]; }
	}

	public override string Key
	{
		get { return "Defense"; }
	}

	public override Level Level
	{
		get { return global::Level.GreatIndustry; }
	}

	public override bool OneTimeExperience
	{
		get { return true; }
	}

	public override Texture Picture
	{
		get { return GuiMenuManager.Instance.MainMenuTextures["GUI/Textures/Menu3/MenuMissionDefencePicture"]; }
	}

	public override string ShortName
	{
		get { return LocalizationManager.ToLocalizedString(LocalizationKey.MissionDefenceShortName); }
	}

	public override bool UseCastomRespawnPoint
	{
		get { return true; }
	}

	public override string Bonus1Label
	{
		get { return LocalizationManager.ToLocalizedString(LocalizationKey.MissionBonusBaseHealth); }
	}

	public override string Bonus2Label
	{
		get { return LocalizationManager.ToLocalizedString(LocalizationKey.MissionBonusLives); }
	}

	public override string Description
	{
		get { return LocalizationManager.ToLocalizedString(LocalizationKey.MissionDescriptionDefence); }
	}

	public override float GetMissionEarning()
	{
		// Both bonuses are truncated to int. mainState must exist, so GetMissionStates has to run
		// first.
		Bonus1Value = (int) mainState.GetMissionBonus1();
		Bonus2Value = (int) mainState.GetMissionBonus2();
		return mainState.GetMissionEarning();
	}

	public override float GetMissionExperience()
	{
		float experiense = 0;
		// All three difficulties give 15000, and any other value leaves it at 0.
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
		isMissionEnd = false;

		missionStates = new List<MissionStateBase>();

		GuiManager.Instance.ShowLives(true, false);

		mainState = new MissionDefenceMain();
		mainState.Init(manager);
		// Only the end event is wired here. MainMissionEnded treats the main state finishing as a
		// loss.
		mainState.MissionStateEnded += MainMissionEnded;
		missionStates.Add(mainState);

		var pvoState = new MissionDefencePvo();
		pvoState.Init(manager);
		missionStates.Add(pvoState);


		MissionDefenceWave1 wave11 = new MissionDefenceWave1();
		MissionDefenceWave2 wave12 = new MissionDefenceWave2();
		MissionDefenceWave3 wave13 = new MissionDefenceWave3();
		// Only the last wave reports back to this class, and its end is the win condition.
		wave13.MissionStateEnded += FinalMissionEnded;
		return new MissionStateBase[] {wave11, wave12, wave13};
	}

	public override Vector3 GetRespawnPoint()
	{
		return new Vector3(0, 100, 0);
	}

	/// <summary>
	/// Does nothing, so no state is advanced from here for this mission.
	/// </summary>
	public override void OnUpdate()
	{
	}

	private void FinalMissionEnded(object sender, EventArgs e)
	{
		// For example, if the final wave ends first, the flag is set and a later end of the main
		// state does nothing.
		if (!isMissionEnd)
		{
			isMissionEnd = true;
			GuiManager.Instance.ShowLives(false);
			OnMissionWin(new EventArgs());
		}
	}

	private void MainMissionEnded(object sender, EventArgs e)
	{
		if (!isMissionEnd)
		{
			isMissionEnd = true;
			GuiManager.Instance.ShowLives(false);
			OnMissionLose(new EventArgs());
		}
	}
}

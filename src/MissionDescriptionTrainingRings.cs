/*
 * Describes a ring-flying training on the GreatIndustry map, scored on time. GetMissionStates
 * clears bonus objects and shows the timer and ring displays. It returns a start state followed by
 * the main state, and the start state receives the main state at construction. A failure of either
 * state, or the end of the main state, first reports the result through the base class and then
 * hides both displays.
 */
using System;
using Assets.Resources.Objects.Missions.Scripts.MissionDescriptions;
using Assets.Scripts.Localization;
using Irrelevant.Assets.Scripts.Menu;
using UnityEngine;

public class MissionDescriptionTrainingRings : MissionDescriptionBase
{
	private MissionTrainingRings mainState;
	/// <summary>
	/// Rebuilt on every start. Its failure counts as a loss, just like a failure of the main state.
	/// </summary>
	private MissionTrainingRingsStart startState;

	public MissionDescriptionTrainingRings()
	{
	}

	public override string FullName
	{
		get { return LocalizationManager.ToLocalizedString(LocalizationKey.MissionRingsFullName); }
	}

	public override Texture Icon
	{
		get { return GuiMenuManager.Instance.MainMenuTextures["GUI/Textures/Menu3/MenuMissionRingsIcon"]; }
	}

	public override string Key
	{
		get { return "Flying"; }
	}

	public override Level Level
	{
		get { return global::Level.GreatIndustry; }
	}

	public override Texture Picture
	{
		get { return GuiMenuManager.Instance.MainMenuTextures["GUI/Textures/Menu3/MenuMissionRingsPicture"]; }
	}

	public override string ShortName
	{
		get { return LocalizationManager.ToLocalizedString(LocalizationKey.MissionRingsShortName); }
	}

	public override string Bonus1Label
	{
		get { return LocalizationManager.ToLocalizedString(LocalizationKey.MissionBonusTime); }
	}

	public override string Description
	{
		get { return LocalizationManager.ToLocalizedString(LocalizationKey.MissionDescriptionRings); }
	}

	public override float GetMissionEarning()
	{
		Bonus1Value = (int) mainState.GetMissionBonus1();
		return mainState.GetMissionEarning();
	}

	public override float GetMissionExperience()
	{
		float experiense = 0;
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
		// Removes existing bonus objects so each run begins without leftovers.
		BonusObjectManager.DestroyAllObjects();

		GuiManager.Instance.ShowTimer(true);
		GuiManager.Instance.ShowRing(true);

		mainState = new MissionTrainingRings();

		// Removing before adding keeps each handler attached at most once.
		mainState.MissionStateEnded -= MainMissionEnded;
		mainState.MissionStateFailed -= MainMissionFailed;

		mainState.MissionStateEnded += MainMissionEnded;
		mainState.MissionStateFailed += MainMissionFailed;

		startState = new MissionTrainingRingsStart(mainState);
		startState.MissionStateFailed -= StartMissionFailed;
		startState.MissionStateFailed += StartMissionFailed;

		// The start state comes first and is followed by the main state it was built around.
		return new MissionStateBase[] {startState, mainState};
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
		// The result is raised before the timer and ring displays are hidden.
		OnMissionWin(new EventArgs());
		GuiManager.Instance.ShowTimer(false);
		GuiManager.Instance.ShowRing(false);
	}

	private void MainMissionFailed(object sender, EventArgs e)
	{
		OnMissionLose(new EventArgs());
		GuiManager.Instance.ShowTimer(false);
		GuiManager.Instance.ShowRing(false);
	}

	private void StartMissionFailed(object sender, EventArgs e)
	{
		OnMissionLose(new EventArgs());
		GuiManager.Instance.ShowTimer(false);
		GuiManager.Instance.ShowRing(false);
	}
}

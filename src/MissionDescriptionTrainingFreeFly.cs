/*
 * Describes a free-flight mission that earns nothing and whose map rotates. A static level shared
 * by all instances advances through LevelHelper.GetNewMap on each construction or explicit
 * ChangeMap call. Level reports that current value.
 */
using Assets.Resources.Objects.Missions.Scripts.MissionDescriptions;
using Assets.Scripts.Localization;
using UnityEngine;

public class MissionDescriptionTrainingFreeFly : MissionDescriptionBase
{
	/// <summary>
	/// Starts at the Level enum's zero value. Because it is static, every instance reports the
	/// same, most recently chosen map.
	/// </summary>
	private static Level lastLevel = 0;
	private MissionTrainingFreeFly mainState;

	public MissionDescriptionTrainingFreeFly()
	{
		// Each new instance moves to a new map derived from the previous one.
		ChangeMap();
	}



	public override string Description
	{
		get { return LocalizationManager.ToLocalizedString(LocalizationKey.MissionDescriptionFreeFly); }
	}

	public override string FullName
	{
		get { return LocalizationManager.ToLocalizedString(LocalizationKey.MissionFreeFlyFullName); }
	}

	public override Texture Icon
	{
		get { return GuiMenuManager.Instance.MainMenuTextures["GUI/Textures/Menu3/MenuMissionFreeFlyIcon"]; }
	}

	public override string Key
	{
		get { return "Testing"; }
	}

	public override Level Level
	{
		get { return lastLevel; }
	}

	public override Texture Picture
	{
		get { return GuiMenuManager.Instance.MainMenuTextures["GUI/Textures/Menu3/MenuMissionFreeFlyPicture"]; }
	}

	public override string ShortName
	{
		get { return LocalizationManager.ToLocalizedString(LocalizationKey.MissionFreeFlyShortName); }
	}

	public static void ChangeMap()
	{
		lastLevel = LevelHelper.GetNewMap(lastLevel);
	}

	public override float GetMissionEarning()
	{
		return 0;
	}

	public override float GetMissionExperience()
	{
		return 0;
	}

	public override MissionStateBase[] GetMissionStates(MissionManager manager)
	{
		mainState = new MissionTrainingFreeFly();
		// No end or fail handlers are attached, so this class never raises win or lose itself.
		return new MissionStateBase[] {mainState};
	}

	public override void OnUpdate()
	{
		if (mainState != null)
		{
			mainState.OnUpdate();
		}
	}
}

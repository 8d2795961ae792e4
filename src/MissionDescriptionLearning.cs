/*
 * Tutorial mission, marked obsolete. GetMissionStates clears bonus objects, sets IsGod on the
 * player's helicopter, positions it through MissionLearningMain, and returns six lesson states in
 * order. Finishing the health lesson clears IsGod and raises the win event. OnUpdate ticks only
 * the states kept in the missionStates list.
 */
using System.Collections.Generic;
using Assets.Resources.Objects.Missions.Scripts.MissionDescriptions;
using Assets.Scripts.Localization;
using UnityEngine;

[System.Obsolete("Use MissionDescriptionTutorial instead.")]
public class MissionDescriptionLearning : MissionDescriptionBase
{
    #region Fields

    private List<MissionStateBase> missionStates;

    #endregion

    #region Properties

    public override string Description
    {
        get { return LocalizationManager.ToLocalizedString(LocalizationKey.MissionDescriptionLearning); }
    }

    public override string FullName
    {
        get { return LocalizationManager.ToLocalizedString(LocalizationKey.MissionTutorialFullName); }
    }

    public override Texture Icon
    {
        get { return GuiMenuManager.Instance.MainMenuTextures["GUI/Textures/Menu3/MenuMissionLearningIcon"]; }
    }

    public override string Key
    {
        get { return "Learning"; }
    }

    public override Level Level
    {
        get { return Level.GreatIndustry; }
    }

    public override Texture Picture
    {
        get { return GuiMenuManager.Instance.MainMenuTextures["GUI/Textures/Menu3/MenuMissionLearningPicture"]; }
    }

    public override string ShortName
    {
        get { return LocalizationManager.ToLocalizedString(LocalizationKey.MissionTutorialShortName); }
    }

    #endregion

    #region Methods

    public override float GetMissionEarning()
    {
        return 5000;
    }

    public override float GetMissionExperience()
    {
        return 2000;
    }

    public override MissionStateBase[] GetMissionStates(MissionManager manager)
    {
        // Clears every bonus object before the lessons spawn their own.
        BonusObjectManager.DestroyAllObjects();
        missionStates = new List<MissionStateBase>();

        Helicopter mineHelicopter = PlayerFactory.GetMineHelicopter();
        mineHelicopter.IsGod = true;

        // Initialised only for its side effect of placing and resetting the player's helicopter.
        // It is in neither the list nor the returned array.
        var main = new MissionLearningMain();
        main.Init(manager);

        // Accel, joystick, bullets and fire go into missionStates, so OnUpdate drives their
        // timers. The bot and health lessons react to events instead.
        var accel = new MissionLearningAccel();
        missionStates.Add(accel);

        var joystick = new MissionLearningJoystick();
        missionStates.Add(joystick);

        var bullets = new MissionLearningBullets();
        missionStates.Add(bullets);

        var fire = new MissionLearningFire();
        missionStates.Add(fire);

        var bot = new MissionLearningBot();

        var health = new MissionLearningHealth();
        // The last lesson's end is the mission's end.
        health.MissionStateEnded += FinalMissionEnded;

        // The order runs movement, altitude, ammo pickup, fire buttons, bot targets, then health
        // pickup.
        return new MissionStateBase[6] {accel, joystick, bullets, fire, bot, health};
    }

    public override void OnUpdate()
    {
        foreach (MissionStateBase missionState in missionStates)
        {
            missionState.OnUpdate();
        }
    }

    private void FinalMissionEnded(object sender, System.EventArgs e)
    {
        Helicopter mineHelicopter = PlayerFactory.GetMineHelicopter();
        mineHelicopter.IsGod = false;

        OnMissionWin(new System.EventArgs());
    }

    #endregion
}

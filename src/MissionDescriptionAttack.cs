/*
 * Attack mission on the GreatIndustry level, described by localized texts and menu textures.
 * GetMissionStates builds a main state, a PVO state and a bot wave. When the main state ends or
 * fails, the lives display is hidden and the base win or lose event is raised. Rewards and the
 * respawn rule read fields that GetMissionStates fills, so it has to be called first.
 */
using System.Collections.Generic;
using Assets.Resources.Objects.Missions.Scripts.MissionDescriptions;
using Assets.Scripts.Localization;
using UnityEngine;

public class MissionDescriptionAttack : MissionDescriptionBase
{
    #region Fields

    /// <summary>
    /// Created in GetMissionStates. Its end and failure events decide the mission result.
    /// </summary>
    private MissionAttackMain mainState;
    private List<MissionStateBase> missionStates;
    private MissionAttackBot wave1;

    #endregion

    #region Properties

    public override string FullName
    {
        get { return LocalizationManager.ToLocalizedString(LocalizationKey.MissionAttackFullName); }
    }

    public override Texture Icon
    {
        get { return GuiMenuManager.Instance.MainMenuTextures["GUI/Textures/Menu3/MenuMissionAttackIcon"]; }
    }

    public override string Key
    {
        get { return "Attack"; }
    }

    public override Level Level
    {
        get { return Level.GreatIndustry; }
    }

    public override bool OneTimeExperience
    {
        get { return true; }
    }

    public override Texture Picture
    {
        get { return GuiMenuManager.Instance.MainMenuTextures["GUI/Textures/Menu3/MenuMissionAttackPicture"]; }
    }

    public override string ShortName
    {
        get { return LocalizationManager.ToLocalizedString(LocalizationKey.MissionAttackShortName); }
    }

    public override bool UseCastomRespawnPoint
    {
        get
        {
            // Until GetMissionStates creates the wave, the custom respawn point is reported as in
            // use.
            if (wave1 != null)
            {
                return wave1.UseCastomRespawnPoint;
            }

            return true;
        }
    }

    public override string Bonus1Label
    {
        get { return LocalizationManager.ToLocalizedString(LocalizationKey.MissionBonusLives); }
    }

    public override string Bonus2Label
    {
        get { return LocalizationManager.ToLocalizedString(LocalizationKey.MissionBonusFrags); }
    }

    public override string Description
    {
        get { return LocalizationManager.ToLocalizedString(LocalizationKey.MissionDescriptionAttack); }
    }

    #endregion

    #region Methods

    public override float GetMissionEarning()
    {
        // Fills both bonus values as a side effect, from the main state and from the bot wave,
        // each truncated to int. Only the main state's earning is returned.
        Bonus1Value = (int) mainState.GetMissionBonus1();
        Bonus2Value =  (int) wave1.GetMissionEarning();

        return mainState.GetMissionEarning();
    }

    public override float GetMissionExperience()
    {
        float experience = 0;
        // Every listed degree yields 15000, and any other enum value leaves 0.
        switch (ComplexityDegree)
        {
            case Irrelevant.Assets.Scripts.Menu.ComplexityDegree.Easy:
                experience = 15000;
                break;
            case Irrelevant.Assets.Scripts.Menu.ComplexityDegree.Normal:
                experience = 15000;
                break;
            case Irrelevant.Assets.Scripts.Menu.ComplexityDegree.Hard:
                experience = 15000;
                break;
        }

        return experience;
    }

    public override MissionStateBase[] GetMissionStates(MissionManager manager)
    {
        // Shows the lives display, and both end handlers hide it again.
        GuiManager.Instance.ShowLives(true, false);

        missionStates = new List<MissionStateBase>();

        mainState = new MissionAttackMain();
        mainState.Init(manager);
        mainState.MissionStateEnded += MainMissionEnded;
        mainState.MissionStateFailed += MainMissionFailed;
        missionStates.Add(mainState);

        var pvo = new MissionAttackPvo();
        pvo.Init(manager);
        missionStates.Add(pvo);

        wave1 = new MissionAttackBot();
        missionStates.Add(wave1);

        // Only the bot wave goes into the returned array. The main and PVO states were already
        // given the manager through Init and stay referenced through missionStates and mainState.
        return new MissionStateBase[1] {wave1};
    }

    public override Vector3 GetRespawnPoint()
    {
        // A constant point, whereas the base class returns the origin.
        return new Vector3(60, 250, -1900);
    }

    public override void OnUpdate()
    {
    }

    /// <summary>
    /// Runs when the main state reports its end.
    /// </summary>
    private void MainMissionEnded(object sender, System.EventArgs e)
    {
        GuiManager.Instance.ShowLives(false, false);
        OnMissionWin(new System.EventArgs());
    }

    private void MainMissionFailed(object sender, System.EventArgs e)
    {
        GuiManager.Instance.ShowLives(false, false);
        OnMissionLose(new System.EventArgs());
    }

    #endregion
}

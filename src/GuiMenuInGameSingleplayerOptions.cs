/*
 * Draws the single-player pause options page: an options box driven by a slider, then a row of
 * five icons wired to GuiMenuInGamePause's single-player handlers. Update advances the slider and
 * the joystick axis state every frame, and DrawBox and Update share one slider instance so both
 * act on the same state.
 */
using System;

public static class GuiMenuInGameSingleplayerOptions
{
    #region Fields

    /// <summary>
    /// A single instance is shared by DrawOptionsBox and Update for the lifetime of the class.
    /// </summary>
    private static readonly GuiMenuSlider slider = new GuiMenuSlider();

    #endregion

    #region Methods

    #region OnGui

    public static void OnGui()
    {
        DrawBox();
        DrawIcons();
    }

    #endregion OnGui

    #region Update

    public static void Update()
    {
        slider.Update();
        JoystickAxis.Update();
    }

    #endregion Update

    #region DrawBox

    private static void DrawBox()
    {
        Irrelevant.Assets.Scripts.GuiMenu.GuiMenuCommon.Draw.DrawOptionsBox(slider);
    }

    #endregion DrawBox

    #region DrawIcons

    private static void DrawIcons()
    {
        // The index is increased after each icon, so positions 0 to 4 follow the drawing order;
        // MaxCountVisible 5 equals the number of icons drawn.
        int currentIconIndex = 0;
        const int MaxCountVisible = 5;

        Irrelevant.Assets.Scripts.GuiMenu.GuiMenuCommon.Draw.DrawIcon(
            CommonGameObject.Instance.MenuAndGameTextures["GUI/Textures/Menu3/MenuIconResume"],
            Assets.Scripts.Localization.LocalizationManager.ToLocalizedString(Assets.Scripts.Localization.LocalizationKey.Resume).ToUpper(),
            GuiMenuInGamePause.OnSingleplayerResumeClick,
            currentIconIndex,
            MaxCountVisible,
            false,
            false,
            true,
            1,
            false,
            0,
            false);
        currentIconIndex++;

        // This icon leads back to the same page: OnSingleplayerOptionsClick sets the dialog to
        // SingleplayerOptions and runs Initialize again. It is also the only icon that passes true
        // as the sixth argument.
        Irrelevant.Assets.Scripts.GuiMenu.GuiMenuCommon.Draw.DrawIcon(
            CommonGameObject.Instance.MenuAndGameTextures["GUI/Textures/Menu3/MenuIconOptions"],
            Assets.Scripts.Localization.LocalizationManager.ToLocalizedString(Assets.Scripts.Localization.LocalizationKey.Options).ToUpper(),
            GuiMenuInGamePause.OnSingleplayerOptionsClick,
            currentIconIndex,
            MaxCountVisible,
            true,
            false,
            true,
            1,
            false,
            0,
            false);
        currentIconIndex++;

        Irrelevant.Assets.Scripts.GuiMenu.GuiMenuCommon.Draw.DrawIcon(
            CommonGameObject.Instance.MenuAndGameTextures["GUI/Textures/Menu3/MenuIconNext"],
            Assets.Scripts.Localization.LocalizationManager.ToLocalizedString(Assets.Scripts.Localization.LocalizationKey.Missions).ToUpper(),
            GuiMenuInGamePause.OnSingleplayerMissionsClick,
            currentIconIndex,
            MaxCountVisible,
            false,
            false,
            true,
            1,
            false,
            0,
            false);
        currentIconIndex++;

        // Restart reloads the current mission without syncing the profile, unlike the Missions and
        // Main menu icons, which save to PlayerPrefs first.
        Irrelevant.Assets.Scripts.GuiMenu.GuiMenuCommon.Draw.DrawIcon(
            CommonGameObject.Instance.MenuAndGameTextures["GUI/Textures/Menu3/MenuIconRestart"],
            Assets.Scripts.Localization.LocalizationManager.ToLocalizedString(Assets.Scripts.Localization.LocalizationKey.Restart).ToUpper(),
            GuiMenuInGamePause.OnSingleplayerRestartClick,
            currentIconIndex,
            MaxCountVisible,
            false,
            false,
            true,
            1,
            false,
            0,
            false);
        currentIconIndex++;

        // Main menu is the fifth and last icon, at index 4, and saves the profile before leaving.
        Irrelevant.Assets.Scripts.GuiMenu.GuiMenuCommon.Draw.DrawIcon(
            CommonGameObject.Instance.MenuAndGameTextures["GUI/Textures/Menu3/MenuIconBack"],
            Assets.Scripts.Localization.LocalizationManager.ToLocalizedString(Assets.Scripts.Localization.LocalizationKey.MainMenu).ToUpper(),
            GuiMenuInGamePause.OnSingleplayerMainMenuClick,
            currentIconIndex,
            MaxCountVisible,
            false,
            false,
            true,
            1,
            false,
            0,
            false);
    }

    #endregion DrawIcons

    #endregion Methods
}

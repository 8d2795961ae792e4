/*
 * Draws the options screen and writes each change to the profile or game options during the same
 * GUI pass, so there is no separate save step. DrawBox lays out the controls inside one scroll
 * region in two columns, at unscaled left 20 and 373. Each control copies its setting into a local
 * float, passes it by reference to DrawSlider, then writes the returned value back with rounding
 * or a threshold. Update must run each frame so the shared scroll region receives input. The
 * bottom buttons restore profile defaults or open the about dialog.
 */
using Assets.Scripts.Localization;
using Irrelevant.Assets.Scripts.GuiMenu;
using UnityEngine;

public static class GuiMenuSettings
{
    private const int BoxLeft = 319;
    private const int BoxTop = 53;
    private const int BoxWidth = 611;

    /// <summary>
    /// Scroll region for the settings content; BeginSlider and EndSlider in DrawBox bracket every
    /// control drawn inside it.
    /// </summary>
    private static readonly GuiMenuSlider slider = new GuiMenuSlider();

    public static void Awake()
    {
    }

    public static void Back()
    {
        GuiMenuCommon.Click.OnBackClick(null);
    }

    public static void OnGui()
    {
        DrawDialogName();
        DrawBox();
        DrawLeftButtonsBottom();
    }

    public static void Update()
    {
        slider.Update();
    }

    #region Private methods

    private static void DrawBox()
    {
        GuiMenuCommon.Draw.DrawMainWindow();

        string text = LocalizationManager.ToLocalizedString(LocalizationKey.Options);
        GuiMenuCommon.Draw.DrawWindowCaption(text.ToUpper());

        int top;
        int left;
        string name;
        int valueLeftShift;

        // Draw sliders from up-down and from left to right
        slider.BeginSlider(
            120, 123,
            GuiMenuManager.Instance.MainMenuTextures["GUI/Textures/Menu3/MenuMainWindow"].width, 500,
            Irrelevant.Assets.Scripts.GuiMenu.Consts.MainWindowLeftNotScaleFrom, Irrelevant.Assets.Scripts.GuiMenu.Consts.MainWindowTopNotScaleFrom,
            0, 0,
            GuiMenuManager.Instance.MainMenuTextures["GUI/Textures/Menu3/MenuMainWindow"].width, 500,
            GuiMenuSliderType.Vertical, ScaleType.ScalePosition, ScaleType.ScalePosition);

        left = 20;

        // Language {
        top = 0;
        valueLeftShift = 0;

        LanguageHelper.DrawLanguageSlider(top, left + valueLeftShift, false, false);

        // }
        // Chat {
        left = 373;

        // Chat is shown as a two-step slider where 1 means visible; a result above 0.5 sets
        // HideChat false.
        float segmentValue = Profile.ProfileData.HideChat ? 0 : 1;

        GuiMenuCommon.Draw.DrawSlider(
            left,
            top + valueLeftShift,
            LocalizationManager.ToLocalizedString(LocalizationKey.Chat),
            !Profile.ProfileData.HideChat ? LocalizationManager.ToLocalizedString(LocalizationKey.Yes) : LocalizationManager.ToLocalizedString(LocalizationKey.No),
            ref segmentValue,
            0,
            1);

        bool valueBool = segmentValue > 0.5f;
        Profile.ProfileData.HideChat = !valueBool;

        // }
        // Next line {
        top += 95;

        // }
        // Accelerometer Horizontal Sensitivity {
        left = 20;

        float sensetiveVersical = Profile.ProfileData.AccelerometerHorizontalSensitivity;

        name = LocalizationManager.ToLocalizedString(LocalizationKey.AccelerometerHorizontalSensitivity);

        GuiMenuCommon.Draw.DrawSlider(left, top, name, sensetiveVersical.ToString(), ref sensetiveVersical, 1.0f, 8);

        // Keeps one decimal by truncating rather than rounding: 3.47 becomes 34.7, then 34, and is
        // stored as 3.4. Both sensitivities range from 1 to 8.
        Profile.ProfileData.AccelerometerHorizontalSensitivity = ((int)(sensetiveVersical * 10.0f)) / 10.0f;

        // }
        // Accelerometer Vertical Sensitivity {
        left = 373;
        float sensetiveHorizontal = Profile.ProfileData.AccelerometerVerticalSensitivity;

        name = LocalizationManager.ToLocalizedString(LocalizationKey.AccelerometerVerticalSensitivity);

        GuiMenuCommon.Draw.DrawSlider(left, top, name, sensetiveHorizontal.ToString(), ref sensetiveHorizontal, 1.0f, 8);

        Profile.ProfileData.AccelerometerVerticalSensitivity = (((int)(sensetiveHorizontal * 10.0f)) / 10.0f);
        // }
        // Next line {
        top += 95;

        // }
        // Control Mode {
        left = 20;

        float controlType = Options.ControlType;

        GuiMenuCommon.Draw.DrawSlider(
            left,
            top,
            LocalizationManager.ToLocalizedString(LocalizationKey.ControlMode),
            Options.ControlType == 0 ? LocalizationManager.ToLocalizedString(LocalizationKey.Arcade) : LocalizationManager.ToLocalizedString(LocalizationKey.Simulator),
            ref controlType,
            0,
            1);

        // The slider result is snapped to 0 or 1 at the midpoint; the label reads Arcade only for
        // 0.
        Options.ControlType = controlType > 0.5f ? 1 : 0;

        // }
        // Hit effects {
        left = 373;
        float othersValue = Options.UseHitEffects ? 1 : 0;

        GuiMenuCommon.Draw.DrawSlider(
                left,
                top,
                LocalizationManager.ToLocalizedString(LocalizationKey.UseHitEffects),
                Options.UseHitEffects ? LocalizationManager.ToLocalizedString(LocalizationKey.Yes) : LocalizationManager.ToLocalizedString(LocalizationKey.No),
                ref othersValue,
                0,
                1);

        bool controlModeBool = othersValue > 0.5f;
        Options.UseHitEffects = controlModeBool;

        // }
        // Next line {
        top += 115;

        // }
        // Sound {
        string soundText = LocalizationManager.ToLocalizedString(LocalizationKey.Sound);

        GuiMenuCommon.Draw.DrawWindowCaption(soundText.ToUpper(), false, false, top, true, true);

        // }
        // Next line {
        top += 55;

        // }
        // Sound Volume {
        left = 20;

        float volumeSound = Profile.ProfileData.SoundVolume;

        name = LocalizationManager.ToLocalizedString(LocalizationKey.SoundVolume);

        // The label shows the volume as a whole percentage, so 0.756 reads as 75, while the full 0
        // to 1 value is stored unrounded.
        GuiMenuCommon.Draw.DrawSlider(
                left,
                top,
                name,
                ((int)(Profile.ProfileData.SoundVolume * 100)).ToString(),
                ref volumeSound,
                0.0f,
                1.0f);

        Profile.ProfileData.SoundVolume = volumeSound;

        // }
        // Music volume {
        left = 373;

        float volumeMusic = Profile.ProfileData.MusicVolume;

        name = LocalizationManager.ToLocalizedString(LocalizationKey.Music);

        GuiMenuCommon.Draw.DrawSlider(
                left,
                top,
                name,
                ((int)(Profile.ProfileData.MusicVolume * 100)).ToString(),
                ref volumeMusic,
                0.0f,
                1.0f);

        Profile.ProfileData.MusicVolume = volumeMusic;

        // }
        slider.EndSlider();
    }

    private static void DrawDialogName()
    {
        string text = LocalizationManager.ToLocalizedString(LocalizationKey.Back);

        GuiMenuCommon.Draw.DrawMainTopButton(text, Back);

        text = LocalizationManager.ToLocalizedString(LocalizationKey.Settings);

        GuiMenuCommon.Draw.DrawTitle(text);
    }

    private static void DrawLeftButtonsBottom()
    {
        // Draw default button
        string text = LocalizationManager.ToLocalizedString(LocalizationKey.Defaults);

        // Defaults is drawn on the right and Info on the left of the main window.
        GuiMenuCommon.Draw.DrawRightButtonOnMainWindow(
            OnDefaultClick,
            null,
            text);

        // Draw info button
        text = LocalizationManager.ToLocalizedString(LocalizationKey.Info);

        GuiMenuCommon.Draw.DrawLeftButtonOnMainWindow(
            OnInfoClick,
            null,
            text);
    }

    #region Binded methods

    private static void OnDefaultClick(object[] objects)
    {
        // Changes the profile's stored settings; the controls show the new values on the next GUI
        // pass because they read from the profile each time.
        Profile.ProfileData.SetDafaults();
    }

    private static void OnInfoClick(object[] objects)
    {
        // Opens the about dialog; the 0.3 is passed through to OnNextDialogClick.
        GuiMenuCommon.Click.OnNextDialogClick(GameDialog.AboutMenu, 0.3f);
    }

    #endregion

    #endregion
}

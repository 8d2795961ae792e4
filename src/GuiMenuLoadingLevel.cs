/*
 * Draws a full-screen loading overlay while a level loads, or while the game is not yet
 * calibrated. OnGui draws the screen whenever IsLoading is set or calibration is still needed. The
 * background, logo and installed upgrade icons are drawn in that order. Below them comes either a
 * tap-to-start prompt or a row of five pulsing lights, and the optional Description goes on top.
 * When calibration is pending and a GuiManager exists, a full-screen button or the Enter keys
 * start calibration and mission setup.
 */
using System;
using Assets.Scripts.Localization;
using Assets.Scripts.World.Players.PilotData.UpgradeBonus;
using UnityEngine;

public static class GuiMenuLoadingLevel
{
    #region oooooooooooooooooooooo PRIVATE PROPERTIES oooooooooooooooooooooooooooo

    /// <summary>
    /// Number of installed upgrade bonuses counted on the previous DrawBoosts pass, used to centre
    /// the icon row. It starts at 3.
    /// </summary>
    private static int upgradeBonusesInstalledCount = 3;

    #endregion

    #region oooooooooooooooooooooo PUBLIC PROPERTIES oooooooooooooooooooooooooooooo

    public static bool NeedToCalibrate
    {
        get { return !CommonGameObject.Instance.IsCalibrated; }
    }

    public static bool IsShowing
    {
        get { return IsLoading || NeedToCalibrate; }
    }

    #endregion

    #region oooooooooooooooooooooooo PUBLIC FIELDS ooooooooooooooooooooooooooooooooo

    /// <summary>
    /// These public fields are read on every GUI pass, so changing them takes effect on the next
    /// frame.
    /// </summary>
    public static string Description;
    public static bool DontShowCalibrateAnyway;
    public static bool IsLoading;
    public static Level LevelToLoad;

    #endregion
   
    #region ooooooooooooooooooooooo MANAGED METHODS oooooooooooooooooooooooooooooooo

    public static void OnGui()
    {
        if (IsShowing)
        {
            DrawScreen();
        }
    }

    #endregion

    #region oooooooooooooooooooootoooo DRAWING METHODS ooooooooooooooooooooooooooooo

    private static void DrawBackground()
    {
        Texture backTexture = CommonGameObject.Instance.LoadingLevelTextures["GUI/Textures/Menu3/MenuLoadingBack"];

        // The scale factor is the larger of the two screen ratios against 1024x768, so the
        // background covers the whole screen and is centred. Any overflow falls off screen. For
        // example, at 1920x1080 the ratios are 1.875 and 1.40625, so 1.875 is used and the image
        // is cropped top and bottom.
        Rect rect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, 0, 0, 0, 0, leftFromNotScaleX: -1, topFromNotScaleY: -1);
        float multiplier = Mathf.Max(DeviceMultipliers.ScreenWidth / 1024f, DeviceMultipliers.ScreenHeight / 768f);
        rect.width = backTexture.width * multiplier;
        rect.height = backTexture.height * multiplier;
        rect.x = (DeviceMultipliers.ScreenWidth - rect.width) / 2;
        rect.y = (DeviceMultipliers.ScreenHeight - rect.height) / 2;

        GUI.DrawTexture(rect, backTexture);

        // GuiManager.Instance is checked here because the tap handler calls it directly. The same
        // three-part condition in DrawScreen decides whether the prompt replaces the progress
        // lights.
        if (NeedToCalibrate && GuiManager.Instance != null && !DontShowCalibrateAnyway)
        {
            rect = RectHelper.CreateScaledRect(ScaleType.ScalePositionAndSize, 0, 0, 960, 640, leftFromNotScaleX: -1, topFromNotScaleY: -1);
            ButtonHelper.Button(rect, OnTapToStartClickInSinglePlayer);

            if (Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.KeypadEnter))
            {
                OnTapToStartClickInSinglePlayer();
            }
        }
    }

    private static void DrawDescription()
    {
        if (!string.IsNullOrEmpty(Description))
        {
            FontHelper.SetFontSize(FontSize.Pt30);
            GUIStyle style = StyleHelper.LabelStyle;
            style.normal.textColor = ColorHelper.AlmostWhiteColor;
            style.alignment = TextAnchor.MiddleCenter;

            Rect descriptionRect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, 50, 0, 860, 270, 480, topFromNotScaleY: -1);

            LabelHelper.GuiLabel(descriptionRect, Description, style);
        }
    }

    private static void DrawLogo(int logoTop)
    {
        Texture logo = CommonGameObject.Instance.LoadingLevelTextures["GUI/Textures/Menu3/MenuLoadingLogo"];

        // Centres the logo on x 480. For example, a logo 400 wide starts at x 280.
        int left = 480 - logo.width / 2;
        Rect logoRect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, left, logoTop, logo.width, logo.height, 480, logoTop);
        GUI.DrawTexture(logoRect, logo);
    }

    private static void DrawBoosts()
    {
        // No upgrade icons are shown when the menu itself is loading.
        if (LevelToLoad != Level.Menu)
        {
            int counter = 0;
            foreach (UpgradeBonus bonus in Enum.GetValues(typeof (UpgradeBonus)))
            {
                if (UpgradeBonusHelper.IsUpgradeBonusInstalled(bonus))
                {
                    int cellSize = 90;

                    Texture icon = UpgradeBonusHelper.GetIconForUpgradeBonus(bonus);
                    // The row is centred using last pass's count. With 3 icons and cells of 90,
                    // the row starts at 480 - 135 = 345, and each icon is centred in its cell with
                    // its bottom at y 620.
                    Rect iconRect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, counter * cellSize + (480 - cellSize * upgradeBonusesInstalledCount / 2) + (cellSize - icon.width) / 2, 620 - icon.height, icon.width, icon.height, 480, 640);
                    GUI.DrawTexture(iconRect, icon);

                    counter++;
                }
            }

            // Saves this pass's count for centring on the next pass, so the row settles one frame
            // after the number of installed bonuses changes.
            upgradeBonusesInstalledCount = counter;
        }
    }

    private static void DrawProgress(int logoTop)
    {
        const int cellSize = 50;
        const int pulsarsCount = 5;
        // Five 50-wide cells centred on 480, so the first light starts at x 355.
        int left = 480 - cellSize * pulsarsCount / 2;
        int top = logoTop + 170;

        Texture greenTexture = CommonGameObject.Instance.LoadingLevelTextures["GUI/Textures/Menu3/MenuLoadingOn"];
        Texture redTexture = CommonGameObject.Instance.LoadingLevelTextures["GUI/Textures/Menu3/MenuLoadingOff"];

        for (int i = 0; i < pulsarsCount; i++)
        {
            Rect pulsarRect = RectHelper.CreateScaledRect(ScaleType.ScalePositionAndSize, left + i * cellSize, top, greenTexture.width, greenTexture.height, 480, logoTop);
            GUI.DrawTexture(pulsarRect, redTexture);

            // Each light's phase lags the one before it by 200 ms, then gets a boost of (5-i)*0.08
            // and is capped at 1. For example, at 500 ms light 0 gives 0.5+0.4 = 0.9 and light 1
            // gives 0.3+0.32 = 0.62. When the lag exceeds the milliseconds, the C# remainder is
            // negative, and at 100 ms light 2 comes out at -0.06.
            float pulsarOpacity = ((DateTime.Now.Millisecond - i * 200) % 1000) / 1000f;
            pulsarOpacity += (pulsarsCount - i) * 0.08f;
            if (pulsarOpacity > 1)
            {
                pulsarOpacity = 1;
            }

            // The green texture is drawn over the red one at that opacity, and the opacity is
            // reset so later drawing is not faded.
            ColorHelper.SetOpacity(pulsarOpacity);
            GUI.DrawTexture(pulsarRect, greenTexture);
            ColorHelper.ResetOpacity();
        }
    }

    private static void DrawScreen()
    {
        DrawBackground();

        // With no description, the logo and everything placed relative to it move up by 30, so
        // logoTop is 205 instead of 235.
        int additionalTop = string.IsNullOrEmpty(Description)
                                ? -30
                                : 0;
        const int logoTopOffset = 235;
        int logoTop = logoTopOffset + additionalTop;
        DrawLogo(logoTop);

        DrawBoosts();

        if (NeedToCalibrate && GuiManager.Instance != null && !DontShowCalibrateAnyway)
        {
            DrawTapToStartlabel(logoTop);
        }
        else
        {
            DrawProgress(logoTop);
        }

        DrawDescription();
    }

    private static void DrawTapToStartlabel(int logoTop)
    {
        GUIStyle style = StyleHelper.LabelStyle;
        style.normal.textColor = ColorHelper.AlmostWhiteColor;
        style.alignment = TextAnchor.UpperCenter;

        FontHelper.SetFontSize(FontSize.Pt24);
        // Mobile shows the calibration notice, other platforms the click-to-start text, both in
        // upper case.
        string text = Version.IsMobileOs
                          ? LocalizationManager.ToLocalizedString(LocalizationKey.CalibrationNotice).ToUpper()
                          : LocalizationManager.ToLocalizedString(LocalizationKey.ClickToStart).ToUpper();

        int textTopOffset = 200;
        int textTop = logoTop + textTopOffset;
        Rect textRect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, 0, textTop, 960, 500, 480, topFromNotScaleY: -1);

        LabelHelper.GuiLabel(textRect, text, style);
    }

    #endregion

    #region oooooooooooooooooooooo EVENT HANDLERS ooooooooooooooooooooooooooooooooo

    /// <summary>
    /// Calibrates, hides the GUI through GameContent, and then sets up the mission only if a
    /// MissionManager exists in the scene.
    /// </summary>
    private static void OnTapToStartClickInSinglePlayer()
    {
        GuiManager.Instance.Calibrate();
        GameContent.Instance.DeactivateGui();
        if (MissionManager.Instance != null)
        {
            MissionManager.Instance.InitMission();
        }
    }

    #endregion
}

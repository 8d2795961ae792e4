/*
 * Shows a blocking window when this build cannot run on the device or when the player must
 * download another version. Each OnGUI pass draws, in order, a centered background, a message and
 * one button. The message and the button text both depend on Version.IsUnsupported. Pressing the
 * button quits the application, and when the device is not unsupported, it first opens the version
 * download site.
 */
using Assets.Scripts.Device;
using Irrelevant.Assets.Scripts.Utils;
using UnityEngine;
using Assets.Scripts.Localization;
using Irrelevant.Assets.Scripts.GuiMenu;

/// <summary>
/// Implements window shown when the device is unsupported or a newer version must be downloaded
/// </summary>
public class GuiMenuNotSupportedDevice : UnityBehaviour, IGui
{
    /// <summary>
    /// Loads the alert window texture by its resource path; DrawBackground reads it back under the
    /// same key.
    /// </summary>
    public LazyObjects<Texture> MainMenuTextures = new LazyObjects<Texture>(new[] { "GUI/Textures/Menu3/MenuAlertWindow" });

    /// <summary>
    /// Applies the shared skin only when it differs from the current one. The three draw calls then
    /// run in order, so the label and button render on top of the background.
    /// </summary>
    public void OnGUI()
    {
        if (GUI.skin != CommonGameObject.Instance.Skin)
        {
            GUI.skin = CommonGameObject.Instance.Skin;
        }

        DrawBackground();
        DrawLabel();
        DrawButton();
    }

    #region Unity methods

    /// <summary>
    /// Records an analytics event named "NotSupportedDevice" when the component wakes.
    /// </summary>
    protected override void Awake()
    {
        StoreKitBinding.LogEvent("NotSupportedDevice");
    }

    protected override void Update()
    {
    }

    #endregion

    #region Private methods

    private static void DrawLabel()
    {
        FontHelper.SetFontSize(FontSize.Pt36);
        // On an unsupported device, a single message is shown. Otherwise, the download title and
        // its description are shown, separated by one blank line.
        string labelText = Version.IsUnsupported ? LocalizationManager.ToLocalizedString(LocalizationKey.DeviceUnsupported) :
            string.Format("{0}\n\n{1}", LocalizationManager.ToLocalizedString(LocalizationKey.DownloadBasicVersion), LocalizationManager.ToLocalizedString(LocalizationKey.DownloadBasicVersionDescription));
        GUIStyle labelStyle = StyleHelper.LabelStyle;
        labelStyle.normal.textColor = ColorHelper.AlmostWhiteColor;

        // The label area starts at 420, 250 in menu units and is 400 by 500, scaled to the screen.
        Rect button = RectHelper.CreateScaledRect(ScaleType.ScalePosition, 420, 250, 400, 500, -1, -1);
        LabelHelper.GuiLabel(button, labelText, labelStyle);
    }

    private void DrawBackground()
    {
        Texture texture = this.MainMenuTextures["GUI/Textures/Menu3/MenuAlertWindow"];
        Rect backgroundRect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, 0, 0, 0, 0);

        // Scales against a 1024-wide layout and centers the texture. For example, on a screen 2048
        // wide, a 512-wide texture is drawn 1024 wide at x = 512.
        float scale = DeviceMultipliers.ScreenWidth / 1024f;
        backgroundRect.width = texture.width * scale;
        backgroundRect.height = texture.height * scale;
        backgroundRect.x = (DeviceMultipliers.ScreenWidth - backgroundRect.width) / 2f;
        backgroundRect.y = (DeviceMultipliers.ScreenHeight - backgroundRect.height) / 2f;

        GUI.DrawTexture(backgroundRect, texture);
    }

    private void DrawButton()
    {
        string btnText = Version.IsUnsupported ?
            LocalizationManager.ToLocalizedString(LocalizationKey.Quit) : LocalizationManager.ToLocalizedString(LocalizationKey.Download);
        int z = 480;
        int zMax = 640;

        Texture btnMenuTexture = CommonGameObject.Instance.MenuAndGameTextures["GUI/Textures/Menu3/MenuCentralButton"];
        Texture tBtn = btnMenuTexture;

        // The button is centered on x = 480, and its bottom edge sits 5 units above 640. For
        // example, a 200 by 60 texture gives left 380 and top 575.
        int left = 480 - tBtn.width / 2;
        int top = 640 - tBtn.height - 5;
        // The click area extends 10 units above and below the drawn texture. With the 200 by 60
        // example, it spans 380, 565 at 200 by 80.
        Rect click = RectHelper.CreateScaledRect(ScaleType.ScalePosition, left, top - 10, tBtn.width, tBtn.height + 20, z, zMax);
        if (this.enabled)
        {
            // When the callback runs, it opens the download site only if the device is not marked
            // unsupported, and it quits the application in both cases.
            if (ButtonHelper.Button(click, () =>
            {
                if (!Version.IsUnsupported)
                    Application.OpenURL(Options.GetVersionSite(VersionType.Default));
                Application.Quit();
            }))
            {
                // While the button reports a press, the pushed texture replaces the normal one for
                // this pass only.
                btnMenuTexture = CommonGameObject.Instance.MenuAndGameTextures["GUI/Textures/Menu3/MenuCentralButtonPushed"];
                tBtn = btnMenuTexture;
            }
        }

        // Resets the rectangle to the texture's own bounds, without the padding, for drawing.
        click = RectHelper.CreateScaledRect(ScaleType.ScalePosition, left, top, tBtn.width, tBtn.height, z, zMax);
        GUI.DrawTexture(click, btnMenuTexture);

        GUIStyle labelStyleCentralButtonText = new GUIStyle("label");
        labelStyleCentralButtonText.normal.textColor = ColorHelper.AlmostWhiteColor;
        labelStyleCentralButtonText.alignment = TextAnchor.UpperCenter;
        int width = btnMenuTexture.width;
        int textLeft = left;
        // The caption is placed 9 units below the texture top, is as wide as the texture and is
        // centered horizontally.
        int textTop = top + 9;
        FontHelper.SetFontSize(FontSize.Pt30);
        click = RectHelper.CreateScaledRect(ScaleType.ScalePosition, textLeft, textTop, width, 100, z, zMax);
        LabelHelper.GuiLabel(click, btnText, labelStyleCentralButtonText);
    }
    #endregion
}

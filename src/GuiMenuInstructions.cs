/*
 * Shows the About, Credits and Help pages as one tabbed window in the menu GUI. OnGui runs each
 * GUI pass: it draws the back button, title, window, caption, the text for the current tab and the
 * tab buttons. A tab button calls OnTabClick, which changes the shared currentTab and resets the
 * description scroll. On the Help tab there is no plain description, so DrawHelp is passed in and
 * lays out text and images by moving a running top offset down the page. DrawHelp then records how
 * tall the page turned out to be, which sets the scroll height on later passes.
 */
using System;
using Assets.Scripts.Localization;
using Irrelevant.Assets.Scripts.GuiMenu;
using Draw = Irrelevant.Assets.Scripts.GuiMenu.GuiMenuCommon.Draw;
using Click = Irrelevant.Assets.Scripts.GuiMenu.GuiMenuCommon.Click;
using UnityEngine;

public static class GuiMenuInstructions
{
    /// <summary>
    /// The tab shown when the class is first used. It is changed only by OnTabClick.
    /// </summary>
    private static Tab currentTab = Tab.Help;
    /// <summary>
    /// Scroll content height given for the Help tab. It starts at 600, and DrawHelp raises it to
    /// the measured page height. It never shrinks, so the first pass uses 600 and later passes use
    /// the real height.
    /// </summary>
    private static int helpContentHeight = 600;

    #region oooooooooooooooooooooooo MANAGED oooooooooooooooooooooooooooooooooooooo

    public static void Awake()
    {
        Draw.ResetDescriptionScroll();
    }

    public static void Back()
    {
        Click.OnBackClick(null);
    }

    public static void OnGui()
    {
        string buttonText = LocalizationManager.ToLocalizedString(LocalizationKey.Back);
        Draw.DrawMainTopButton(buttonText, Back);

        string title = LocalizationManager.ToLocalizedString(LocalizationKey.About);
        Draw.DrawTitle(title);

        Draw.DrawMainWindow();
        Draw.DrawWindowCaption(GetCaption().ToUpper(), showBorder: false);

        // On the Help tab, GetDescription returns null and DrawHelp supplies the content, with
        // helpContentHeight as its height. On the other tabs, no delegate is passed and the height
        // is 0.
        Draw.DrawDescriptionAtWindowBig(GetDescription(),
                                        currentTab == Tab.Help
                                            ? new Delegates.DelegateWithoutParameters(DrawHelp)
                                            : null,
                                        currentTab == Tab.Help
                                            ? helpContentHeight
                                            : 0);

        DrawButtons();
    }

    public static void Update()
    {
        Draw.UpdateDescriptionSlider();
    }

    /// <summary>
    /// Each tab button is passed isEnabled false when it is the current tab, so the active tab
    /// cannot be clicked again. The tab value goes in the object array that OnTabClick unpacks.
    /// </summary>
    private static void DrawButtons()
    {
        string buttonText = LocalizationManager.ToLocalizedString(LocalizationKey.About);
        Draw.DrawRightButtonOnMainWindow(OnTabClick, new object[] { Tab.About }, buttonText, isEnabled: currentTab != Tab.About);

        buttonText = LocalizationManager.ToLocalizedString(LocalizationKey.Credits);
        Draw.DrawRightLeftButtonOnAnyWindow(OnTabClick, new object[] { Tab.Credits }, buttonText, 120, 63, Consts.MainWindowLeftNotScaleFrom, Consts.MainWindowTopNotScaleFrom, Consts.MainWindowRightLeftCentralButtonLeftOffset, Consts.MainWindowRightButtonTopOffset, TextAnchor.UpperCenter, false, true, currentTab != Tab.Credits);
        
        buttonText = LocalizationManager.ToLocalizedString(LocalizationKey.Help);
        Draw.DrawRightLeftButtonOnAnyWindow(OnTabClick, new object[] { Tab.Help }, buttonText, 120, 63, Consts.MainWindowLeftNotScaleFrom, Consts.MainWindowTopNotScaleFrom, Consts.MainWindowRightLeftLeftButtonLeftOffset, Consts.MainWindowRightButtonTopOffset, TextAnchor.UpperCenter, false, false, currentTab != Tab.Help);

        Draw.DrawFacebookButton(false);
        Draw.DrawSiteButton(false);
    }

    #endregion

    #region oooooooooooooooooooooo PRIVATE HELP METHODS oooooooooooooooooooooooooooo

    /// <summary>
    /// Lays out the Help page from the top down. Each DrawString or DrawImage call draws at top and
    /// then moves top down, so the order of the calls is the page order. Titles are bold, indented
    /// by 10, and get a leading newline for spacing. The mobile-only blocks add or leave out whole
    /// sections, which changes the final height.
    /// </summary>
    private static void DrawHelp()
    {
        int top = 0;
        string labelString;

        labelString = LocalizationManager.ToLocalizedString(LocalizationKey.HelpTitle1);
        DrawString(labelString, ref top, true, 10);

        labelString = LocalizationManager.ToLocalizedString(LocalizationKey.HelpText1);
        DrawString(labelString, ref top);

        labelString = "\n" + LocalizationManager.ToLocalizedString(LocalizationKey.HelpTitle2);
        DrawString(labelString, ref top, true, 10);

        labelString = LocalizationManager.ToLocalizedString(LocalizationKey.HelpText2);
        DrawString(labelString, ref top);

        labelString = "\n" + LocalizationManager.ToLocalizedString(LocalizationKey.Fuel);
        DrawString(labelString, ref top, true, 10);

        labelString = LocalizationManager.ToLocalizedString(LocalizationKey.HelpText2Fuel);
        DrawString(labelString, ref top);

        labelString = "\n" + LocalizationManager.ToLocalizedString(LocalizationKey.HelpTitle3);
        DrawString(labelString, ref top, true, 10);

        labelString = LocalizationManager.ToLocalizedString(LocalizationKey.HelpText31);
        DrawString(labelString, ref top);

        Texture texture;
        if (Version.IsMobileOs)
        {
            // When isMobile is set, this image and the outer movie-button image do not move top,
            // so the next image sits on the same row. Only the inner button adds its height plus
            // 25.
            texture = GuiMenuManager.Instance.MainMenuTextures["Objects/Missions/Textures/1 study"];
            DrawImage(texture, 20, ref top, false);

            int movieHelpButtonSize = 29;
            texture = GuiMenuManager.Instance.MainMenuTextures["Textures/ggui movie button outer"];
            DrawImage(texture, 400, ref top, false, movieHelpButtonSize);
            texture = GuiMenuManager.Instance.MainMenuTextures["Textures/ggui movie button inner"];
            DrawImage(texture, 400 + movieHelpButtonSize, ref top, verticalSpacing: 25);

            labelString = LocalizationManager.ToLocalizedString(LocalizationKey.HelpText32);
            DrawString(labelString, ref top);

            texture = GuiMenuManager.Instance.MainMenuTextures["Textures/ggui accelerometer"];
            DrawImage(texture, 20, ref top);

            labelString = "\n" + LocalizationManager.ToLocalizedString(LocalizationKey.HelpTitle4);
            DrawString(labelString, ref top, true, 10);

            labelString = LocalizationManager.ToLocalizedString(LocalizationKey.HelpText4);
            DrawString(labelString, ref top);

            int imageSize = 100;
            texture = GuiMenuManager.Instance.MainMenuTextures["Textures/ggui gun"];
            // The three weapon images are drawn at 100x100 on one row at x 20, 200 and 380. Only
            // the last one moves top, and it moves by that texture's own height, not by 100.
            DrawImage(texture, 20, ref top, false, 0, imageSize, imageSize);
            texture = GuiMenuManager.Instance.MainMenuTextures["Textures/ggui rocket v1 unsel"];
            DrawImage(texture, 20 + 180, ref top, false, 0, imageSize, imageSize);
            texture = GuiMenuManager.Instance.MainMenuTextures["Textures/ggui rocket v2 unsel"];
            DrawImage(texture, 20 + 360, ref top, true, 0, imageSize, imageSize);
        }

        labelString = "\n" + LocalizationManager.ToLocalizedString(LocalizationKey.HelpTitle5);
        DrawString(labelString, ref top, true, 10);

        // These values are for the icon-plus-text rows: text starts at x 120, rows are 30 apart,
        // and for some rows the text is pushed 15 below the image top.
        int left = 120;
        int textViewTopOffset = 30;
        int buttonHeight = 15;

        texture = GuiMenuManager.Instance.MainMenuTextures["Textures/ggui menu"];
        // Row pattern: drawing the image moves top to t+h, where t is the row top and h the image
        // height. Subtracting h-15 brings it back to t+15, and the text is drawn there without
        // moving top. Adding h+30 then sets the next row at t+h+45. For example, with h 60 a row
        // at 100 puts the text at 115 and the next row at 205.
        DrawImage(texture, 20, ref top, true);
        top -= texture.height - buttonHeight;
        labelString = LocalizationManager.ToLocalizedString(LocalizationKey.HelpText51);
        DrawString(labelString, ref top, false, left, false);
        top += texture.height + textViewTopOffset;


        if (Version.IsMobileOs)
        {
            texture = GuiMenuManager.Instance.MainMenuTextures["Textures/ggui camera"];
            DrawImage(texture, 20, ref top, true);
            top -= texture.height - buttonHeight;
            labelString = LocalizationManager.ToLocalizedString(LocalizationKey.HelpText52);
            DrawString(labelString, ref top, false, left, false);
            top += texture.height + textViewTopOffset;
        }

        texture = GuiMenuManager.Instance.MainMenuTextures["Textures/ggui parktronic"];
        DrawImage(texture, 20, ref top, true);
        // This row backs up by the full height instead, so the text lines up with the image top,
        // and the next row starts at t+h+30.
        top -= texture.height;
        labelString = LocalizationManager.ToLocalizedString(LocalizationKey.HelpText53);
        DrawString(labelString, ref top, false, left, false);
        top += texture.height + textViewTopOffset;

        texture = GuiMenuManager.Instance.MainMenuTextures["Textures/ggui alarm"];
        DrawImage(texture, 20, ref top, true);
        top -= texture.height;
        labelString = LocalizationManager.ToLocalizedString(LocalizationKey.HelpText54);
        DrawString(labelString, ref top, false, left, false);
        top += texture.height + textViewTopOffset;

        texture = GuiMenuManager.Instance.MainMenuTextures["Textures/ggui max height"];
        DrawImage(texture, 20, ref top, true);
        top -= texture.height;
        labelString = LocalizationManager.ToLocalizedString(LocalizationKey.HelpText55);
        DrawString(labelString, ref top, false, left, false);
        // The last row in this group adds no 30-pixel gap before the next title.
        top += texture.height;


        labelString = "\n" + LocalizationManager.ToLocalizedString(LocalizationKey.HelpTitle6);
        DrawString(labelString, ref top, true, 10);

        texture = GuiMenuManager.Instance.MainMenuTextures["Textures/ggui health"];
        DrawImage(texture, 20, ref top, true);
        top -= texture.height - buttonHeight;
        labelString = LocalizationManager.ToLocalizedString(LocalizationKey.HelpText61);
        DrawString(labelString, ref top, false, left, false);
        top += texture.height + textViewTopOffset;

        texture = GuiMenuManager.Instance.MainMenuTextures["Textures/ggui timer"];
        DrawImage(texture, 20, ref top, true);
        top -= texture.height - buttonHeight;
        labelString = LocalizationManager.ToLocalizedString(LocalizationKey.HelpText62);
        DrawString(labelString, ref top, false, left, false);
        top += texture.height + textViewTopOffset;

        texture = GuiMenuManager.Instance.MainMenuTextures["Textures/ggui shar"];
        DrawImage(texture, 20, ref top, true);
        top -= texture.height;
        labelString = LocalizationManager.ToLocalizedString(LocalizationKey.HelpText63);
        DrawString(labelString, ref top, false, left, false);
        top += texture.height + textViewTopOffset;

        texture = GuiMenuManager.Instance.MainMenuTextures["Textures/ggui player name on"];
        DrawImage(texture, 20, ref top, true);
        // Two images are stacked with a 10-pixel gap. The next line backs up by twice the second
        // texture's height plus 10. That returns to the first image's top only when both textures
        // are the same height.
        top += 10;
        texture = GuiMenuManager.Instance.MainMenuTextures["Textures/ggui player name"];
        DrawImage(texture, 20, ref top, true);
        top -= ((texture.height*2)+10);
        labelString = LocalizationManager.ToLocalizedString(LocalizationKey.HelpText64);
        DrawString(labelString, ref top, false, left+100, false);
        top += ((texture.height*2)+10) + textViewTopOffset;
        
        texture = GuiMenuManager.Instance.MainMenuTextures["Textures/ggui player name 1"];
        DrawImage(texture, 20, ref top, true);
        top -= texture.height;
        labelString = LocalizationManager.ToLocalizedString(LocalizationKey.HelpText65);
        DrawString(labelString, ref top, false, left+100, false);
        top += texture.height;

        labelString = "\n" + LocalizationManager.ToLocalizedString(LocalizationKey.HelpTitle7);
        DrawString(labelString, ref top, true, 10);
        labelString = LocalizationManager.ToLocalizedString(LocalizationKey.HelpText7);
        DrawString(labelString, ref top);

        texture = GuiMenuManager.Instance.MainMenuTextures["GUI/Textures/Menu3/MenuIconHangar"];

        // Stores the measured page height so that the next OnGui pass can scroll the whole page.
        if (top > helpContentHeight)
        {
            helpContentHeight = top;
        }
    }

    /// <summary>
    /// Draws a texture at left/top in the unscaled layout, scaled through CreateScaledRect. A width
    /// or height of 0 means the texture's own size is used. top moves down by the texture's own
    /// height (even when a smaller height was given) only if shouldIncreaceTopAsImageHeight is
    /// true, plus verticalSpacing in all cases.
    /// </summary>
    private static void DrawImage(Texture texture, int left, ref int top, bool shouldIncreaceTopAsImageHeight = true, int verticalSpacing = 0, int width = 0, int height = 0)
    {
        Rect rect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, left, top, width == 0
                                                                                        ? texture.width
                                                                                        : width, height == 0
                                                                                                     ? texture.height
                                                                                                     : height);
        GUI.DrawTexture(rect, texture);
        top += (shouldIncreaceTopAsImageHeight
                    ? texture.height
                    : 0) + verticalSpacing;
    }

    /// <summary>
    /// Draws a wrapped light-blue label: 24 pt when bold, otherwise 18 pt. Its width is 690 minus
    /// left. The height is measured at the scaled width and then divided back by SizeMultiplier, so
    /// it is in the same unscaled units as top. For example, at left 120 the width is 570. top
    /// moves by that height only when the flag is true.
    /// </summary>
    private static void DrawString(string label, ref int top, bool isBold = false, int left = 0, bool shouldIncreaceTopAsImageHeight = true, int verticalSpacing = 0)
    {
        FontHelper.SetFontSize(isBold
                                   ? FontSize.Pt24
                                   : FontSize.Pt18);
        GUIStyle style = StyleHelper.LabelStyle;
        style.normal.textColor = ColorHelper.LightBlueColor;
        int width = 690 - left;
        int height = (int)(style.CalcHeight(StyleHelper.GuiContent(label), width * DeviceMultipliers.SizeMultiplier) / DeviceMultipliers.SizeMultiplier);
        Rect descriptionRect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, left, top, width, height);
        LabelHelper.GuiLabel(descriptionRect, label, style);

        top += (shouldIncreaceTopAsImageHeight
                    ? height
                    : 0) + verticalSpacing;
    }

    #endregion

    #region ooooooooooooooooooooo PRIVATE PROPERTIES ooooooooooooooooooooooooooooooo

    /// <summary>
    /// Any tab value not listed falls back to the About caption. The Help tab is captioned with the
    /// Instructions string.
    /// </summary>
    private static string GetCaption()
    {
        switch (currentTab)
        {
            case Tab.About:
                return LocalizationManager.ToLocalizedString(LocalizationKey.About);
            case Tab.Credits:
                return LocalizationManager.ToLocalizedString(LocalizationKey.Credits);
            case Tab.Help:
                return LocalizationManager.ToLocalizedString(LocalizationKey.Instructions);
            default:
                return LocalizationManager.ToLocalizedString(LocalizationKey.About);
        }
    }

    /// <summary>
    /// The Help tab returns null because its content is drawn by DrawHelp instead. Unlisted values
    /// fall back to the About text.
    /// </summary>
    private static string GetDescription()
    {
        switch (currentTab)
        {
            case Tab.About:
                return LocalizationManager.ToLocalizedString(LocalizationKey.AboutGameDescription);
            case Tab.Credits:
                return LocalizationManager.ToLocalizedString(LocalizationKey.CreditsText);
            case Tab.Help:
                return null;
            default:
                return LocalizationManager.ToLocalizedString(LocalizationKey.AboutGameDescription);
        }
    }

    #endregion

    #region oooooooooooooooooooooo EVENTS HANDLERS oooooooooooooooooooooooooooooooooo

    /// <summary>
    /// objects[0] is the Tab value placed in the button's array in DrawButtons. Resetting the
    /// scroll means the newly chosen tab starts at its top.
    /// </summary>
    private static void OnTabClick(params object[] objects)
    {
        currentTab = (Tab)objects[0];
        Draw.ResetDescriptionScroll();
    }

    #endregion

    #region ooooooooooooooooooooooooo CLASSES oooooooooooooooooooooooooooooooooooooo

    private enum Tab
    {
        About,
        Credits,
        Help
    }

    #endregion
}

/*
 * Keeps one modal alert as static state. AddAlert and its two shorthands fill the fields and set
 * shouldDraw; OnGui then draws a dimmed full-screen backdrop with either a confirmation box or the
 * big window on each GUI pass, and Update reads the keyboard and runs the auto-hide countdown each
 * frame. A new AddAlert overwrites the texts, flags and callbacks of the previous alert. OK,
 * cancel, key releases and timeout all go through OnOkClick or OnCancelClick, which call the
 * stored callback with its stored parameters and then Hide. While IsActive is true, ButtonHelper
 * skips every other button unless it passes createButtonAnyway.
 */
using Assets.Scripts.GuiMenu;
using Assets.Scripts.Localization;
using Irrelevant.Assets.Scripts.GuiMenu;
using Irrelevant.Assets.Scripts.Utils;
using UnityEngine;
using GuiMenuCommon = Irrelevant.Assets.Scripts.GuiMenu.GuiMenuCommon;

public static class AlertHelper
{
    /// <summary>
    /// When set, the backdrop is drawn at opacity 0.1 instead of 0.8 or 0.9.
    /// </summary>
    private static bool dontFade;
    /// <summary>
    /// Enables the countdown in Update; it is cleared when the countdown runs out.
    /// </summary>
    private static bool isAutoHide;
    /// <summary>
    /// Chooses the two-button layout, and makes Escape and backdrop clicks cancel instead of
    /// confirm.
    /// </summary>
    private static bool isConfirmation;
    private static string message;
    /// <summary>
    /// Either callback may be null; the OnCancelClick and OnOkClick wrappers check before calling.
    /// </summary>
    private static Delegates.DelegateWithManyParameters onCancelClick;
    private static Delegates.DelegateWithManyParameters onOkClick;
    private static object[] parametersCancel;
    private static object[] parametersOk;
    /// <summary>
    /// The one visibility flag read by IsActive, OnGui, Update and ButtonHelper.
    /// </summary>
    private static bool shouldDraw;
    /// <summary>
    /// Seconds left before auto-hide; hiding sets it to 1000000 so the next AddAlert sees an
    /// expired timer.
    /// </summary>
    private static float timeToHidePositive;
    private static string title;
    /// <summary>
    /// One-shot flag: the next Hide call clears it and leaves the alert on screen.
    /// </summary>
    private static bool dontHideOnFirstClick;
    private static bool isBigWindow;
    private static bool hideOnClick = true;

    /// <summary>
    /// The setter changes only visibility; texts, callbacks and timer stay as they were, so setting
    /// it true shows the last alert again.
    /// </summary>
    public static bool IsActive
    {
        get { return shouldDraw; }
        set { shouldDraw = value; }
    }

    /// <summary>
    /// With null callbacks, OK and cancel only hide the alert; isBig picks the big window, which
    /// has an OK button and no cancel.
    /// </summary>
    public static void AddAlert(
        string titleParam,
        string messageParam,
        bool isConfirmationButNotNotification = false,
        Delegates.DelegateWithManyParameters onOkClickParam = null,
        object[] parametersOkParam = null,
        Delegates.DelegateWithManyParameters onCancelClickParam = null,
        object[] parametersCancelParam = null,
        bool autoHide = false,
        float hideAfter = 0,
        bool hideOnClickAnywhere = true,
        bool dontFadeBackground = false,
        bool isBig = false)
    {
        // The countdown is reset when the title or message differs and so does the delay (by more
        // than 0.2 s), so re-adding the same alert every frame does not restart its timer. A value
        // above 900000 marks an expired timer and always resets.
        if ((((titleParam != title) || (messageParam != message)) && (Mathf.Abs(timeToHidePositive - hideAfter) > 0.2)) ||
            (timeToHidePositive > 900000))
        {
            // Example: an old 3 s alert re-added with a 5 s delay and new texts restarts at 5; the
            // same texts and delay keep counting down from the old value.
            timeToHidePositive = hideAfter;
        }

        // The texts are stored only after the comparison above, which needs the previous ones.
        title = titleParam;
        message = messageParam;
        isConfirmation = isConfirmationButNotNotification;

        onOkClick = onOkClickParam;
        parametersOk = parametersOkParam;
        onCancelClick = onCancelClickParam;
        parametersCancel = parametersCancelParam;

        isAutoHide = autoHide;
        hideOnClick = hideOnClickAnywhere;
        dontFade = dontFadeBackground;
        isBigWindow = isBig;
        shouldDraw = true;
    }

    /// <summary>
    /// The OK callback is Hide itself, and OnOkClick calls Hide again afterwards, so one OK click
    /// calls Hide twice and a pending DontHideOnFirstClick is used up by the first call.
    /// </summary>
    public static void AddNotification(
        string messageParam,
        bool autoHide = false,
        float hideAfter = 0,
        bool hideOnClickAnywhere = true)
    {
        AddAlert(
            LocalizationManager.ToLocalizedString(LocalizationKey.Notification),
            messageParam,
            false,
            Hide,
            null,
            null,
            null,
            autoHide,
            hideAfter,
            hideOnClickAnywhere);
    }

    /// <summary>
    /// Shows the big window without auto-hide; hideOnClick is false and the big-window branch of
    /// OnGui draws no backdrop button, so only OK or a key closes it.
    /// </summary>
    public static void AddAlertWindow(string caption, string text)
    {
        AddAlert(
            caption,
            text, 
            false,
            Hide,
            null,
            null,
            null,
            false,
            0,
            false,
            false,
            true);
    }

    /// <summary>
    /// Must run inside a Unity OnGUI pass; nothing is drawn on an auto-loaded server.
    /// </summary>
    public static void OnGui()
    {
        if (shouldDraw && !AutoLoadedServer.IsAutoLoadedServer)
        {
            Texture texture = CommonGameObject.Instance.MenuAndGameTextures["GUI/Textures/Menu3/MenuUpgradeLineBack"];
            // Spans the whole default-size screen; the same rect serves as the backdrop image and
            // as the click-anywhere button.
            Rect blackScreenRect = RectHelper.CreateScaledRect(ScaleType.ScalePositionAndSize, 0, 0, DeviceMultipliers.DefaultWidth, DeviceMultipliers.DefaultHeight);

            // Чёрный экран создаётся "всегда" (как background)
            ColorHelper.SetOpacity(dontFade ? 0.1f : (isBigWindow ? 0.9f : 0.8f));
            // ResetOpacity brings alpha back to 1 but keeps whatever RGB ColorHelper last set.
            GUI.DrawTexture(blackScreenRect, texture);
            ColorHelper.ResetOpacity();

            if (isBigWindow)
            {
                DrawBigWindow();
            }
            else
            {
                if (isConfirmation)
                {
                    // The dialog's buttons are drawn before the full-screen backdrop button, so in
                    // Unity's immediate-mode GUI they get the click first.
                    GuiMenuCommon.Draw.DrawConfirmation(OnOkClick, null, OnCancelClick, null, title, message, true, true);

                    if (hideOnClick)
                    {
                        // createButtonAnyway is true because IsActive is true here, and
                        // ButtonHelper would skip the button otherwise; a click outside the dialog
                        // counts as cancel.
                        ButtonHelper.Button(blackScreenRect, OnCancelClick, null, null, null, true, true);
                    }
                }
                else
                {
                    GuiMenuCommon.Draw.DrawConfirmation(OnOkClick, null, onCancelClick, null, title, message, false, false);

                    if (hideOnClick)
                    {
                        // For a notification, a click anywhere on the backdrop counts as OK.
                        ButtonHelper.Button(blackScreenRect, OnOkClick, null, null, null, true, true);
                    }
                }
            }
        }
    }

    /// <summary>
    /// The OK button and the three link buttons are all shifted by documentLinkLabelOffset; the OK
    /// top becomes MainWindowRightButtonTopOffset - 123 = 515 - 123 = 392.
    /// </summary>
    private static void DrawBigWindow()
    {
        const int documentLinkLabelOffset = -123;

        DrawMainWindowMini(title);
        DrawWindowBackgroundAndText();

        GuiMenuCommon.Draw.DrawRightButtonOnAnyWindow(OnOkClick, null, "Ok", 120, 63, Consts.MainWindowLeftNotScaleFrom, Consts.MainWindowTopNotScaleFrom, Consts.MainWindowRightButtonLeftOffset, Consts.MainWindowRightButtonTopOffset + documentLinkLabelOffset, createButtonAnyway: true);
        GuiMenuCommon.Draw.DrawFacebookButton(true, documentLinkLabelOffset, true);
        GuiMenuCommon.Draw.DrawSiteButton(true, documentLinkLabelOffset);
        GuiMenuCommon.Draw.DrawFaqButton(true, documentLinkLabelOffset);
    }

    /// <summary>
    /// The window texture is drawn at its own width and height at left 120, top 140, and its
    /// position is scaled against the anchor given by MainWindowLeftNotScaleFrom and
    /// MainWindowTopNotScaleFrom.
    /// </summary>
    public static void DrawMainWindowMini(string label = null)
    {
        Texture texture = CommonGameObject.Instance.MenuAndGameTextures["GUI/Textures/Menu3/MenuMainWindowMini"];

        const int top = Consts.MainWindowMiniTop;
        const int left = Consts.MainWindowLeft;
        int texWidth = texture.width;
        int texHeight = texture.height;
        Rect windowRect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, left, top, texWidth, texHeight, Consts.MainWindowLeftNotScaleFrom, Consts.MainWindowTopNotScaleFrom);

        GUI.DrawTexture(windowRect, texture);

        int labelOffset = 77;
        // The caption is drawn only for a non-empty label, at offset 77 + 7 = 84.
        if (!string.IsNullOrEmpty(label))
        {
            GuiMenuCommon.Draw.DrawWindowCaption(label, false, false, labelOffset + 7, false, false);
        }
    }

    private static void DrawWindowBackgroundAndText()
    {
        Texture textureBackImage = CommonGameObject.Instance.MenuAndGameTextures["GUI/Textures/Menu3/MenuDescriptionBack"];

        // The panel starts at 135, 195 and is MainWindowWidth - 25 = 689 wide and 255 high.
        Rect equipBackImageRect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, 135, 195, (Consts.MainWindowWidth - 25), 255, Consts.MainWindowLeftNotScaleFrom, Consts.MainWindowTopNotScaleFrom);
        GUI.DrawTexture(equipBackImageRect, textureBackImage);

        FontHelper.SetFontSize(FontSize.Pt30);
        // GUIStyle is a reference type, so these settings change the object that LabelStyle
        // returned.
        GUIStyle equipDescriptionStyle = StyleHelper.LabelStyle;
        equipDescriptionStyle.alignment = TextAnchor.MiddleCenter;
        equipDescriptionStyle.normal.textColor = ColorHelper.AlmostWhiteColor;
        LabelHelper.GuiLabel(equipBackImageRect, message, equipDescriptionStyle);
    }

    /// <summary>
    /// Hides the alert without running any callback and marks the timer as expired.
    /// </summary>
    public static void RemoveAlert()
    {
        shouldDraw = false;
        timeToHidePositive = 1000000f;
    }

    /// <summary>
    /// Returns true while Escape, Return or KeypadEnter is held on PC. The actions themselves fire
    /// on key release, so each press runs them once.
    /// </summary>
    public static bool Update()
    {
        bool backButtonPressed = false;
        if (Version.IsPc &&
            shouldDraw &&
            !AutoLoadedServer.IsAutoLoadedServer &&
            !GuiMenuMain.IsEnterKeyPressed)
        {
            if (Input.GetKey(KeyCode.Escape) ||
                    Input.GetKey(KeyCode.Return) ||
                    Input.GetKey(KeyCode.KeypadEnter))
            {
                backButtonPressed = true;
            }

            // Escape follows the same rule as a backdrop click: cancel for a confirmation, OK
            // otherwise.
            if (Input.GetKeyUp(KeyCode.Escape))
            {
                if (isConfirmation)
                {
                    OnCancelClick(null);
                }
                else
                {
                    OnOkClick(null);
                }
            }

            // Enter always confirms, even on a confirmation.
            if (Input.GetKeyUp(KeyCode.Return) ||
                Input.GetKeyUp(KeyCode.KeypadEnter))
            {
                OnOkClick(null);
            }
        }
        
        if (isAutoHide && shouldDraw)
        {
            // Обновление таймерa производится только если атоматически hide и кнопки доступны (GameContent.Instance.GuiObject.active)
            if (!DialogsHelper.IsInGame || GameContent.Instance != null && GameContent.Instance.GuiObject != null && GameContent.Instance.GuiObject.active)
            {
                // Отлавливание скролла на баннерном экране
                if (isBigWindow)
                {
                    GuiMenuCommon.Draw.UpdateDescriptionSlider();
                }

                // Example: with hideAfter 3 at 60 frames per second, the countdown ends after
                // about 180 counted frames.
                timeToHidePositive -= Time.deltaTime;

                if (timeToHidePositive < 0)
                {
                    // Visibility and auto-hide are cleared before the cancel callback runs, so a
                    // timeout behaves like cancel.
                    shouldDraw = false;
                    timeToHidePositive = 1000000f;
                    isAutoHide = false;
                    OnCancelClick(null);
                }
            }
        }

        return backButtonPressed;
    }

    /// <summary>
    /// Lets a callback raise another alert: the Hide that follows the callback then keeps the new
    /// alert instead of closing it.
    /// </summary>
    public static void DontHideOnFirstClick()
    {
        dontHideOnFirstClick = true;
    }

    /// <summary>
    /// The argument is ignored; the signature matches DelegateWithManyParameters so Hide can itself
    /// be passed as a callback.
    /// </summary>
    private static void Hide(object[] objects)
    {
        if (!dontHideOnFirstClick)
        {
            shouldDraw = false;
            timeToHidePositive = 1000000f;
        }
        else
        {
            dontHideOnFirstClick = false;
        }
    }

    /// <summary>
    /// The callback runs before Hide, so an alert added inside the callback is closed right away
    /// unless DontHideOnFirstClick was called.
    /// </summary>
    private static void OnCancelClick(object[] objects)
    {
        if (onCancelClick != null)
        {
            onCancelClick(parametersCancel);
        }

        Hide(null);
    }

    private static void OnOkClick(object[] objects)
    {
        if (onOkClick != null)
        {
            onOkClick(parametersOk);
        }

        Hide(null);
    }
}

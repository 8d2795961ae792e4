/*
 * Shows a text-entry panel. OnGui draws a background, a caption, the text field, and cancel and
 * create buttons, then syncs the text from the iPhone keyboard, strips non-ASCII characters and
 * reacts to Enter and Escape on PC. The entered text lives in one field, which the PC TextField,
 * the on-screen keyboard and the cleanup step each rewrite in turn on every pass. Confirming by
 * button, keyboard Done or Enter hides the keyboard and calls onTextEntered; cancelling hides it
 * and calls onCanceled when one is set. Nothing is drawn while the text is null.
 */
using Assets.Scripts.Localization;
using Irrelevant.Assets.Scripts.GuiMenu;
using UnityEngine;

public class InputBox
{
	private readonly string caption;
    private readonly string hint;

    private readonly int maxTextLength;

	/// <summary>
	/// Invoked with onTextEnteredArgs on every confirm without a null check, so callers must pass a
	/// delegate.
	/// </summary>
	private readonly Delegates.DelegateWithManyParameters onTextEntered;
    private readonly object[] onTextEnteredArgs;

	/// <summary>
	/// Optional. When it is null the cancel button is not drawn, and Escape only hides the
	/// keyboard.
	/// </summary>
	private readonly Delegates.DelegateWithManyParameters onCanceled;
    private readonly object[] onCanceledArgs;

	private string text;

    /// <summary>
    /// isKeyboardBeingShowing keeps the keyboard text synced on each pass. needToOpenKeyboard asks
    /// for one Open call on the next pass and is then cleared.
    /// </summary>
    private bool isKeyboardBeingShowing;
    private bool needToOpenKeyboard;

    private iPhoneKeyboard keyboard;

	public InputBox(string text, string caption, string hint, int maxTextLength, Delegates.DelegateWithManyParameters onTextEntered, object[] onTextEnteredArgs, Delegates.DelegateWithManyParameters onCanceled, object[] onCanceledArgs, bool needToShowKeyboard)
	{
		this.text = text;
		this.caption = caption;
        this.hint = hint;
		this.maxTextLength = maxTextLength;
		this.onTextEntered = onTextEntered;
        this.onTextEnteredArgs = onTextEnteredArgs;
		this.onCanceled = onCanceled;
        this.onCanceledArgs = onCanceledArgs;

        // Passing true makes the first OnGui pass open the keyboard.
        this.isKeyboardBeingShowing = needToShowKeyboard;
        this.needToOpenKeyboard = needToShowKeyboard;
    }

    public string Text
	{
		get
		{
			// Returns the text run through ProcessString with the first flag true; OnGui stores
			// the version processed with false. The getter does not write back to the field.
			return StringHelper.ProcessString(text, true, maxTextLength);
		}
	}

    public void OnGui()
	{
		if (text != null)
		{
            FontHelper.SetFontSize(FontSize.Pt30);

            int left = 110;
            int top = 200;

            var texture = CommonGameObject.Instance.MenuAndGameTextures["GUI/Textures/Menu3/MenuProfileItem"];
            // The panel's centre column is the unscaled anchor, so the centre moves with the
            // horizontal multiplier while distances from it scale by the size factor.
            int leftNotScaleFrom = left + texture.width / 2;
            Rect rect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, left, top, texture.width, texture.height, leftNotScaleFrom, top);
            GUI.DrawTexture(rect, texture);

            DrawCaption(left, top, texture.width - 45, leftNotScaleFrom);
            DrawTextBox(left, top, leftNotScaleFrom);
            DrawButtons(left, top, leftNotScaleFrom);

            // Keyboard sync runs before ProcessString, so the cleanup sees the keyboard's latest
            // text and can write the cleaned text back to it.
            bool keyboardDone = DrawIphoneKeyboard();

            ProcessString(keyboardDone);

            HandlePcKeyboardEvents();
        }
	}

	public void Update()
	{
	}

    public void ShowKeyboard()
    {
        isKeyboardBeingShowing = true;
        needToOpenKeyboard = true;
    }

    public void HideKeyboard()
    {
        isKeyboardBeingShowing = false;
        needToOpenKeyboard = false;

        if (keyboard != null)
        {
            keyboard.active = false;
        }
    }

    private void DrawCaption(int left, int top, int width, int leftNotScaleFrom)
    {
        int topLabel = top + Irrelevant.Assets.Scripts.GuiMenu.Consts.ProfileItemFirstLineTopOffset;
        Rect rect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, left, topLabel, width, 100, leftNotScaleFrom, top);

        var style = GuiMenuManager.Instance.LabelStyle;
        style.normal.textColor = ColorHelper.OrangeColor;
        style.alignment = TextAnchor.UpperRight;
        if (caption != null)
        {
            LabelHelper.GuiLabel(rect, caption, style);
        }
    }

    private void DrawTextBox(int left, int top, int leftNotScaleFrom)
    {
        var styleTextField = StyleHelper.LabelStyle; ;
        styleTextField.normal.textColor = ColorHelper.AlmostWhiteColor;
        styleTextField.alignment = TextAnchor.UpperLeft;

        int leftLabel = left + 20;
        int topLabel = top + Irrelevant.Assets.Scripts.GuiMenu.Consts.ProfileItemSecondLineTopOffset - 2;
        int width = 550;

        Rect rect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, leftLabel, topLabel, width, 40, leftNotScaleFrom, top);

        // The hint is drawn only while the text is empty. The text label or field is then drawn in
        // the same rect on top of it.
        if (string.IsNullOrEmpty(text) && !string.IsNullOrEmpty(hint))
        {
            styleTextField.normal.textColor = ColorHelper.DarkBlueColor;
            LabelHelper.GuiLabel(rect, hint, styleTextField);
        }

        // On mobile the text is a plain label, and a button over the same rect calls ShowKeyboard
        // to reopen the on-screen keyboard.
        if (Version.IsMobileOs)
        {
            LabelHelper.GuiLabel(rect, text, styleTextField);
            ButtonHelper.Button(rect, ShowKeyboard, null, null, true, false);
        }
        else
        {
            // Naming the field and focusing it on every pass keeps keystrokes going to it, and
            // TextField itself enforces maxTextLength.
            GUI.SetNextControlName("TEXTBOX");
            text = GUI.TextField(rect, text, maxTextLength, styleTextField);
            GUI.FocusControl("TEXTBOX");
        }
    }

    private void DrawButtons(int left, int top, int leftNotScaleFrom)
    {
        DrawCancelButton(left, top, leftNotScaleFrom);
        DrawOkButton(left, top, leftNotScaleFrom);
    }

    private void DrawCancelButton(int left, int top, int leftNotScaleFrom)
    {
        if (onCanceled != null)
        {
            string textButton = LocalizationManager.ToLocalizedString(LocalizationKey.Cancel);

            GuiMenuCommon.Draw.DrawRightLeftButtonOnAnyWindow(OnCancelClick, null, textButton, left, top, leftNotScaleFrom, top, Irrelevant.Assets.Scripts.GuiMenu.Consts.ProfileItemRightLeftButtonLeftOffset, 105, TextAnchor.UpperCenter, false, false, true, false, false, false);
        }
    }

    private void DrawOkButton(int left, int top, int leftNotScaleFrom)
    {
        string textButton = LocalizationManager.ToLocalizedString(LocalizationKey.Create);

        GuiMenuCommon.Draw.DrawRightButtonOnAnyWindow(OnOkClick, null, textButton, left, top, leftNotScaleFrom, top, Irrelevant.Assets.Scripts.GuiMenu.Consts.ProfileItemRightButtonLeftOffset, 105, TextAnchor.UpperCenter, true, false, false, false);
    }

    /// <summary>
    /// Opens the keyboard once when asked, then on each pass trims the keyboard's text to
    /// maxTextLength and copies it into text. On Done it stops syncing and returns true only if the
    /// keyboard was not cancelled; a cancelled keyboard keeps the typed text but does not confirm.
    /// </summary>
    private bool DrawIphoneKeyboard()
    {
        bool keyboardDone = false;
        if (isKeyboardBeingShowing)
        {
            if (needToOpenKeyboard)
            {
                keyboard = iPhoneKeyboard.Open(text, iPhoneKeyboardType.ASCIICapable, true, false, false, false, hint);

                needToOpenKeyboard = false;
            }

            if (keyboard != null)
            {
                if (keyboard.text.Length > maxTextLength)
                {
                    keyboard.text = keyboard.text.Substring(0, maxTextLength);
                }

                text = keyboard.text;

                if (keyboard.done)
                {
                    isKeyboardBeingShowing = false;

                    keyboardDone = !keyboard.wasCanceled;
                }
            }
        }
        return keyboardDone;
    }

    private void ProcessString(bool keyboardDone)
    {
        text = StringHelper.ProcessString(text, false, maxTextLength);

        if (!string.IsNullOrEmpty(text))
        {
            bool wrongLanguage = false;
            int length = text.Length;
            // Walks from the end so that Remove never shifts characters that are still unchecked.
            // For "aéb" it checks b, then é, which is removed to give "ab", then a.
            for (int i = 0; i < length; ++i)
            {
                if (text[length - 1 - i] > 127)
                {
                    text = text.Remove(length - 1 - i, 1);
                    wrongLanguage = true;
                }
            }
            if (wrongLanguage)
            {
                AlertHelper.AddNotification(LocalizationManager.ToLocalizedString(LocalizationKey.UseEnglish), true, 5f, true);
                // Pushes the cleaned text back so the next copy from the keyboard does not bring
                // the removed characters back.
                if (keyboard != null)
                {
                    keyboard.text = text;
                }
                // A removed character cancels this Done, so the user sees the cleaned text before
                // confirming again.
                keyboardDone = false;
            }
        }

        if (keyboardDone)
        {
            OnOkClick();
        }
    }

    private void HandlePcKeyboardEvents()
    {
        if (Version.IsPc)
        {
            // Checked on every OnGui pass: Return or keypad Enter confirms and Escape cancels.
            if (Event.current.keyCode == KeyCode.KeypadEnter || Event.current.keyCode == KeyCode.Return)
            {
                OnOkClick();
            }
            if (Event.current.keyCode == KeyCode.Escape)
            {
                OnCancelClick();
            }
        }
    }

    private void OnOkClick()
    {
        HideKeyboard();

        onTextEntered(onTextEnteredArgs);
    }

    /// <summary>
    /// These overloads fit the button delegate signature and ignore the array.
    /// </summary>
    private void OnOkClick(object[] objects)
    {
        OnOkClick();
    }

    private void OnCancelClick()
    {
        HideKeyboard();

        if (onCanceled != null)
        {
            onCanceled(onCanceledArgs);
        }
    }

    private void OnCancelClick(object[] objects)
    {
        OnCancelClick();
    }
}

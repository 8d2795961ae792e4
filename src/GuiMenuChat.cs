/*
 * Draws the chat screen through Unity's immediate-mode GUI and throttles outgoing messages. When
 * chat is available, OnGui draws the title, back button, window, message list and input, and
 * handles PC keys; otherwise it navigates back. Update counts down the send cooldown and updates
 * the sliders. SendMessage sends non-empty text only when the cooldown is over, then starts a
 * 3-second cooldown, or 60 seconds if DirtyWordService flags the text. DrawMessages records the
 * list height, and when that height changes the description slider is scrolled to the bottom.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.Localization;
using Assets.Scripts.Utils;
using Assets.Scripts.World;
using Irrelevant.Assets.Scripts.GuiMenu;
using UnityEngine;

public static class GuiMenuChat
{
    #region Constants

    private const int MessageMaxLength = 100;
    private const float TimerToSendMessage = 3f;
    private const float TimerToSendMessageForBannedUser = 60f;

    #endregion

    #region Fields

    /// <summary>
    /// Height of the message list measured by the last DrawMessages pass; lastChatHeight holds the
    /// height at the last auto-scroll.
    /// </summary>
    private static int chatHeight;
    private static int lastChatHeight;
    private static float timeLeftToSendMessage;
    private static readonly GuiMenuSlider PlayersSlider = new GuiMenuSlider();
    private static string userMessage = String.Empty;

    #endregion

    #region Methods

    public static void Awake()
    {
        // Only a short remaining cooldown is cleared, so a longer penalty still above 3 seconds
        // survives reopening the chat.
        if (timeLeftToSendMessage <= TimerToSendMessage)
        {
            timeLeftToSendMessage = 0;
        }
    }

    public static void Back()
    {
        GuiMenuCommon.Click.OnBackClick(null);
    }

    public static void OnGui()
    {
        if (NetworkManager.IsChatAvailable)
        {
            DrawDialogName();
            DrawBackButton();

            DrawBox();

            DrawMessagesOnBox();
            DrawInput();
            HandlePcKeyboardEvents();
        }
        else
        {
            Back();
        }
    }

    public static void Update()
    {
        // Can drop slightly below zero; every check uses <= 0.
        if (timeLeftToSendMessage > 0)
        {
            timeLeftToSendMessage -= Time.deltaTime;
        }
        PlayersSlider.Update();
        GuiMenuCommon.Draw.UpdateDescriptionSlider();
    }

    private static void CheckIphoneKeyboard()
    {
        string textOnKeyboard = LocalizationManager.ToLocalizedString(LocalizationKey.KeyboardHintMessage);
        // When the keyboard helper reports the text as submitted, it is sent like a normal send.
        if (IphoneKeyboardHelper.DrawIphoneKeyboard(ref userMessage, textOnKeyboard, MessageMaxLength, false))
        {
            SendMessage(null);
        }
    }

    private static void DrawBackButton()
    {
        string back = LocalizationManager.ToLocalizedString(LocalizationKey.Back);
        GuiMenuCommon.Draw.DrawMainTopButton(back, Back);
    }

    private static void DrawBox()
    {
        string title = LocalizationManager.ToLocalizedString(LocalizationKey.Chat);
        GuiMenuCommon.Draw.DrawMainWindow(title);
    }

    private static void DrawDialogName()
    {
        string chat = LocalizationManager.ToLocalizedString(LocalizationKey.Chat);
        GuiMenuCommon.Draw.DrawTitle(chat);
    }

    private static void DrawInput()
    {
        userMessage = GuiMenuCommon.Draw.DrawMessageInputBox(ShowChatKeyBoard, SendMessage, null, userMessage, 0, 0, Consts.ProfileScrollLeft + 15, 500, 1.0f, timeLeftToSendMessage, MessageMaxLength);
        // Limits the typed text to MessageMaxLength on every frame; SendMessage processes it again
        // with the flag set to true before sending.
        userMessage = StringHelper.ProcessString(userMessage, false, MessageMaxLength);

        if (Version.IsMobileOs == false)
        {
            // Shows the remaining seconds rounded up, so 2.1 displays as 3; the button is enabled
            // only when the cooldown is over.
            string send = LocalizationManager.ToLocalizedString(LocalizationKey.Send) + (timeLeftToSendMessage <= 0 ? String.Empty : " " + Mathf.CeilToInt(timeLeftToSendMessage));
            GuiMenuCommon.Draw.DrawRightButtonOnMainWindow(SendMessage, null, send, timeLeftToSendMessage <= 0);
        }

        CheckIphoneKeyboard();
    }

    private static void DrawMessages()
    {
        int tabY = 10;
        int tabX = 10;

        GUIStyle style = StyleHelper.LabelStyle;
        List<ChatMessage> chatMessages = NetworkManager.GetChatMessages();

        foreach (ChatMessage chatMessage in chatMessages)
        {
            string userName = string.Format("{0}:", chatMessage.UserName); //name
            int maxTextWidth = 650 - tabX;
            // The shared label style is recolored for each label, orange for the name and then
            // near-white for the text.
            style.normal.textColor = ColorHelper.OrangeColor; //color          

            int nameWidth = StyleHelper.GetStringWidth(userName, style);

            Rect drawPosition = RectHelper.CreateScaledRect(ScaleType.ScalePosition, tabX, tabY, 500, MessageMaxLength, 0, 0);
            LabelHelper.GuiLabel(drawPosition, userName, style);

            style.normal.textColor = ColorHelper.AlmostWhiteColor;

            int textOffset = 10;
            // Width of the text column; for example, a name width of 80 gives 650 - 10 - 80 - 10 =
            // 550.
            int maxX = maxTextWidth - nameWidth - textOffset;
            int messageHeigh = StyleHelper.GetStringHeight(chatMessage.Message, maxX, style);

            drawPosition = RectHelper.CreateScaledRect(ScaleType.ScalePosition, tabX + nameWidth + textOffset, tabY, maxX, 1000, 0, 0);
            LabelHelper.GuiLabel(drawPosition, chatMessage.Message, style);
            // Rows advance by the message's measured height only; the name label's height is not
            // counted.
            tabY += messageHeigh;
        }

        chatHeight = tabY;
    }

    private static void DrawMessagesOnBox()
    {
        bool needScroll = false;

        // Compares the height measured in the previous frame, because DrawMessages only runs
        // inside the draw call below.
        if (lastChatHeight != chatHeight)
        {
            needScroll = true;
        }

        int left = Consts.MainWindowSmallLeft - 5;
        int top = 74;

        if (NetworkManager.GetChatMessages().Count > 0)
        {
            // Content height is at least 350, matching the 350 view height, so short lists fill
            // the box; nothing is drawn when there are no messages.
            GuiMenuCommon.Draw.DrawDescriptionAtSpecifiedPosition(null, left, top, false, false, DrawMessages, chatHeight > 350 ? chatHeight : 350, 0, 350, false);
        }

        if (needScroll)
        {
            ScrollChat();
        }
    }
    private static void HandlePcKeyboardEvents()
    {
        if (Version.IsPc)
        {
            // Enter sends the message and Escape clears the draft.
            if (Event.current.keyCode == KeyCode.KeypadEnter || Event.current.keyCode == KeyCode.Return)
            {
                SendMessage(null);
            }
            if (Event.current.keyCode == KeyCode.Escape)
            {
                userMessage = String.Empty;
            }
        }
    }

    private static void ScrollChat()
    {
        GuiMenuCommon.Draw.SlideDescriptionSliderToTheBottom();
        lastChatHeight = chatHeight;
    }

    private static void SendMessage(object[] objects)
    {
        userMessage = StringHelper.ProcessString(userMessage, true, MessageMaxLength);

        if (!string.IsNullOrEmpty(userMessage) && timeLeftToSendMessage <= 0)
        {
            NetworkManager.SendChatMessage(userMessage);
            // The cooldown and the cleared draft apply only after a send that actually goes out.
            timeLeftToSendMessage = DirtyWordService.IsDirty(userMessage) ? TimerToSendMessageForBannedUser : TimerToSendMessage;
            userMessage = string.Empty;
        }
    }


    /// <summary>
    /// Callback passed to the input box to open the on-screen keyboard.
    /// </summary>
    private static void ShowChatKeyBoard(object[] objects)
    {
        IphoneKeyboardHelper.ShowKeyboard();
    }

    #endregion
}

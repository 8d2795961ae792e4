/*
 * Draws the in-game multiplayer chat screen: a scrolling list of chat messages, an input box with
 * a Send button, and the row of pause-menu icons. OnGui draws the window, then the icons, then
 * reacts to PC Enter and Escape keys. Update advances the shared description slider, and
 * UpdateChatSendMessageTimer counts down the pause required between two sends. The static fields
 * keep state from frame to frame: the typed text, the remaining pause, and the message height from
 * the last draw, which is compared each frame to decide when to scroll to the bottom. Awake resets
 * the pause, opens the on-screen keyboard and scrolls down.
 */
using Assets.Scripts.Localization;
using Assets.Scripts.Utils;
using Irrelevant.Assets.Scripts.GuiMenu;
using Draw = Irrelevant.Assets.Scripts.GuiMenu.GuiMenuCommon.Draw;
using UnityEngine;

public static class GuiMenuInGameMultiplayerChat
{
  /// <summary>
  /// Length cap applied in three places: the input box, the per-frame text processing and the
  /// iPhone keyboard.
  /// </summary>
  private const int MessageMaxLength = 50;

  /// <summary>
  /// Total height of the drawn messages, written at the end of DrawMessages; lastChatHeight holds
  /// the value at the last automatic scroll.
  /// </summary>
  private static int chatHeight;

  private static int lastChatHeight;

  /// <summary>
  /// Seconds left before another message may be sent. SendMessage sets it to 3, and only
  /// UpdateChatSendMessageTimer lowers it. While it is positive, sends are refused and the Send
  /// button is disabled.
  /// </summary>
  private static float timeLeftToSendMessage;

  private static string userMessage = string.Empty;

  public static void Awake()
  {
    timeLeftToSendMessage = 0;
    IphoneKeyboardHelper.ShowKeyboard();
    SlideToTheBottom();
  }

  public static void HideKeyboard()
  {
    IphoneKeyboardHelper.HideKeyboard();
  }

  public static void OnGui()
  {
    DrawBox();
    DrawIcons();
    HandlePcKeyboardEvents();
  }

  public static void Update()
  {
    Draw.UpdateDescriptionSlider();
  }

  public static void UpdateChatSendMessageTimer()
  {
    // Counting stops at zero or below. The value can end slightly negative after the last frame,
    // which every <= 0 check treats as ready.
    if (timeLeftToSendMessage > 0)
    {
      timeLeftToSendMessage -= Time.deltaTime;
    }
  }

  private static void CheckIphoneKeyboard()
  {
    string watermarkText = LocalizationManager.ToLocalizedString(LocalizationKey.KeyboardHintMessage);

    // A true result sends through the same SendMessage path as the button, so the pause and text
    // processing still apply.
    if (IphoneKeyboardHelper.DrawIphoneKeyboard(ref userMessage, watermarkText, MessageMaxLength, false))
    {
      SendMessage(null);
    }
  }

  private static void DrawBox()
  {
    DrawChatBox();
  }

  private static void DrawChatBox()
  {
    // A change in message height means a message was added or removed, so the list scrolls down
    // once. chatHeight is set inside DrawMessages, so the change is seen on the frame after the
    // new message is first drawn.
    bool slideToTheBottom = false;
    if (lastChatHeight != chatHeight)
    {
      slideToTheBottom = true;
    }

    string title = LocalizationManager.ToLocalizedString(LocalizationKey.Chat);
    Draw.DrawMainWindowSmall(title, true);

    int left = Consts.MainWindowSmallLeft;
    int top = 89;

    // DrawMessages is handed over as the draw callback, and chatHeight is passed as the content
    // height measured on the previous frame.
    if (GameContent.Instance.ChatMessages.Count > 0)
    {
      Draw.DrawDescriptionAtSpecifiedPosition(null, left, top, true, true, DrawMessages, chatHeight, 0, 235, false);
    }

    if (slideToTheBottom)
    {
      // ScrollChat stores the current height, so the scroll happens once per change and not every
      // frame.
      ScrollChat();
    }

    DrawInput();
  }

  private static void DrawIcons()
  {
    int position = 0;
    // Only the chat icon gets the trailing true argument, which the other pause screens give to
    // their own icon.
    int iconsNumber = 5;

    Draw.DrawIcon(CommonGameObject.Instance.MenuAndGameTextures["GUI/Textures/Menu3/MenuIconResume"], 
      LocalizationManager.ToLocalizedString(LocalizationKey.Resume).ToUpper(), GuiMenuInGamePause.OnMultiplayerResumeClick, position, iconsNumber);
    position++;

    Draw.DrawIcon(CommonGameObject.Instance.MenuAndGameTextures["GUI/Textures/Menu3/MenuIconChat"], 
      LocalizationManager.ToLocalizedString(LocalizationKey.Chat).ToUpper(), GuiMenuInGamePause.OnMultiplayerChatClick, position, iconsNumber, true);
    position++;

    Draw.DrawIcon(CommonGameObject.Instance.MenuAndGameTextures["GUI/Textures/Menu3/MenuIconOptions"], 
      LocalizationManager.ToLocalizedString(LocalizationKey.Options).ToUpper(), GuiMenuInGamePause.OnMultiplayerOptionsClick, position, iconsNumber);
    position++;

    Draw.DrawIcon(CommonGameObject.Instance.MenuAndGameTextures["GUI/Textures/Menu3/MenuIconStatistics"], 
      LocalizationManager.ToLocalizedString(LocalizationKey.Statistics).ToUpper(), GuiMenuInGamePause.OnMultiplayerStatisticsClick, position, iconsNumber);
    position++;

    Draw.DrawIcon(CommonGameObject.Instance.MenuAndGameTextures["GUI/Textures/Menu3/MenuIconBack"], 
      LocalizationManager.ToLocalizedString(LocalizationKey.MainMenu).ToUpper(), GuiMenuInGamePause.OnMultiplayerMainMenuClick, position, iconsNumber);
  }

  private static void DrawInput()
  {
    userMessage = Draw.DrawMessageInputBox(ShowChatKeyBoard, SendMessage, null, userMessage, 0, 0, Consts.ProfileScrollLeft + 15, 400, 1, timeLeftToSendMessage, MessageMaxLength);

    // The text is processed with false every frame while typing. SendMessage processes it again
    // with true before sending.
    userMessage = StringHelper.ProcessString(userMessage, false, MessageMaxLength);

    if (!Version.IsMobileOs)
    {
      // The label shows the remaining pause rounded up: 2.3 seconds left gives the label followed
      // by " 3". The button is enabled only when the pause is over.
      string label = LocalizationManager.ToLocalizedString(LocalizationKey.Send) + (timeLeftToSendMessage <= 0 ? string.Empty : " " + Mathf.CeilToInt(timeLeftToSendMessage));
      Draw.DrawRightButtonOnAnyWindow(SendMessage, null, label, Consts.MainWindowSmallLeft, 59, Consts.MainWindowSmallLeftNotScaleFrom, Consts.MainWindowSmallTopInGameNotScaleFrom, Consts.MainWindowSmallRightButtonLeftOffset,
        Consts.MainWindowSmallRightButtonTopOffset, TextAnchor.UpperCenter, timeLeftToSendMessage <= 0);
    }

    // The on-screen keyboard is polled every frame after the input box, and it shares the same
    // userMessage text.
    CheckIphoneKeyboard();
  }

  private static void DrawMessages()
  {
    int top = 10;
    int verticalSpace = 10;

    var chatLabelStyle = StyleHelper.LabelStyle;

    for (int i = 0; i < GameContent.Instance.ChatMessages.Count; i++)
    {
      string message = GameContent.Instance.ChatMessages[i].Message;
      int senderUserId = GameContent.Instance.ChatMessages[i].UserId;

      // Sender ids -1 and 0 are drawn near-white. Every other id gets its colour from
      // GuiColorManager.
      chatLabelStyle.normal.textColor = senderUserId == -1 || senderUserId == 0
                                          ? ColorHelper.AlmostWhiteColor
                                          : Irrelevant.Assets.Scripts.GUI.GuiColorManager.GetColorById(senderUserId);
      int textWidth = 690 - verticalSpace;
      // The height is measured at device scale and divided back, so top stays in the same unscaled
      // units as the rectangles. The text width here is 680.
      int actualtextHeight = (int)(chatLabelStyle.CalcHeight(StyleHelper.GuiContent(message), textWidth * DeviceMultipliers.SizeMultiplier) / DeviceMultipliers.SizeMultiplier);
      // The rectangle is a fixed 1000 high. The next message starts at the measured text height,
      // not at the rectangle height.
      Rect rect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, verticalSpace, top, textWidth, 1000);
      LabelHelper.GuiLabel(rect, message, chatLabelStyle);

      top += actualtextHeight;
    }

    // Starts at 10 and adds each message height. For example, two messages measuring 20 and 40
    // give 70.
    chatHeight = top;
  }

  private static void HandlePcKeyboardEvents()
  {
    if (Version.IsPc)
    {
      // Enter goes through SendMessage, so empty text and the pause still block it. Escape only
      // clears the typed text.
      if (Event.current.keyCode == KeyCode.KeypadEnter || Event.current.keyCode == KeyCode.Return)
      {
        SendMessage(null);
      }

      if (Event.current.keyCode == KeyCode.Escape)
      {
        userMessage = string.Empty;
      }
    }
  }

  private static void ScrollChat()
  {
    SlideToTheBottom();
    lastChatHeight = chatHeight;
  }

  private static void SendMessage(object[] objects)
  {
    // The text is sent only if it is non-empty after processing and the pause is over. It goes out
    // as pilot name + ": " + the filtered text. The pause is then set to 3 seconds and the box is
    // cleared. A blocked send leaves the processed text in the box.
    userMessage = StringHelper.ProcessString(userMessage, true, MessageMaxLength);

    if (!string.IsNullOrEmpty(userMessage) && timeLeftToSendMessage <= 0)
    {
      PlayerFactory.SendChatMessage(Profile.Pilot.Name + ": " + DirtyWordService.ReplaceDirtyWords(userMessage));
      timeLeftToSendMessage = 3;
      userMessage = string.Empty;
    }
  }

  private static void ShowChatKeyBoard(object[] objects)
  {
    IphoneKeyboardHelper.ShowKeyboard();
  }

  private static void SlideToTheBottom()
  {
    Draw.SlideDescriptionSliderToTheBottom();
  }
}

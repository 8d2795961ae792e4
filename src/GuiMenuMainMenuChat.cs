/*
 * Draws the newest chat messages in a small block on the menu screen, but only when chat is
 * available and the profile does not hide it. DrawMessagesOnTheScreen draws a prompt label, up to
 * three messages and a button over the same area, then trims the cache. A message whose "name:
 * text" line is wider than 300 is shortened, given "..." and stored in a static dictionary keyed
 * by its full text, so later frames reuse it without measuring again. The dictionary is emptied
 * once it holds more than 50 entries.
 */
using System.Collections.Generic;
using Assets.Scripts.Localization;
using Assets.Scripts.World;
using Irrelevant.Assets.Scripts.GuiMenu;
using UnityEngine;

public static class GuiMenuMainMenuChat
{
    #region Fields

    /// <summary>
    /// Vertical step between message rows: with three rows the oldest shown sits at top, the next
    /// at top + 25 and the newest at top + 50.
    /// </summary>
    private const int MessageHeight = 25;
    private const int NumberOfMessagesToShow = 3;

    /// <summary>
    /// Maps a message's full text to its shortened form with "..." appended, keyed by the text
    /// alone, without the user name. Lives for the whole run and is shared by every draw.
    /// </summary>
    private static readonly Dictionary<string, string> CuttedMessages = new Dictionary<string, string>();

    #endregion

    #region Methods

    /// <summary>
    /// Called on each GUI pass; does nothing when chat is unavailable or hidden in the profile.
    /// </summary>
    public static void DrawMessagesOnTheScreen()
    {
        if (NetworkManager.IsChatAvailable && !Profile.ProfileData.HideChat)
        {
            FontHelper.SetFontSize(FontSize.Pt24);

            const int left = 10;
            const int top = 390;

            DrawChatLabel(left, top);
            DrawMessages(left, top, NetworkManager.GetChatMessages());
            // The button is made after the labels and spans top to top + 100, which covers the
            // three rows and the prompt at top + 75, so a click anywhere on the block opens the
            // chat dialog.
            CreateButton(left, top);
            ClearCuttedMessages();
        }
    }

    private static void ClearCuttedMessages()
    {
        // Drops every entry at once rather than the oldest ones; any message still on screen is
        // cut and cached again on the next draw.
        if (CuttedMessages.Count > 50)
        {
            CuttedMessages.Clear();
        }
    }

    private static void CreateButton(int left, int top)
    {
        Rect rect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, left, top, 300, 100);

        ButtonHelper.Button(rect, OnChatBoxClick);
    }

    private static void DrawChatLabel(int left, int top)
    {
        GUIStyle style = StyleHelper.LabelStyle;
        // Sits at top + 75, under the lowest message row at top + 50.
        Rect rect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, left, top + 75, 300, 50);

        style.normal.textColor = ColorHelper.LightGreyColor;

        LabelHelper.GuiLabel(rect, LocalizationManager.ToLocalizedString(LocalizationKey.EnterYourMessage), style);
    }

    private static void DrawMessages(int left, int top, List<ChatMessage> messages)
    {
        const int labelHeight = 33;
        GUIStyle style = StyleHelper.LabelStyle;

        // Walks back from the end of the list, so i = 0 is the newest message. With 5 messages it
        // draws indexes 4, 3 and 2; with 1 message only index 0; with none the loop does not run.
        for (int i = 0; i < NumberOfMessagesToShow && i < messages.Count; i++)
        {
            int index = messages.Count - 1 - i;
            // Newest goes lowest: i = 0 lands at top + 50 and i = 2 at top.
            int newTop = top + (NumberOfMessagesToShow - 1 - i)*MessageHeight;
            Rect rect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, left, newTop, 300, labelHeight);

            style.normal.textColor = ColorHelper.OrangeColor;

            string message = messages[index].Message;

            if (CuttedMessages.ContainsKey(message))
            {
                message = CuttedMessages[message];
            }
            else
            {
                // Only a message that was actually shortened gets "..." and a cache entry. A
                // message that already fits is measured again on every frame.
                bool wasCutted = false;
                float width;

                do
                {
                    string plainText = messages[index].UserName + ": " + message;

                    width = StyleHelper.GetStringWidth(plainText, style);

                    if (width > 300)
                    {
                        wasCutted = true;
                        // Shrinks in proportion to overflow, never below 3 chars: a 120-char
                        // message measuring 400 becomes 90 chars, then is cut back to the last
                        // space. Repeats until the name plus text fit in 300 or the text can get no
                        // shorter.
                        int oldLength = message.Length;
                        int newLength = Mathf.Min(message.Length, Mathf.Max(3, Mathf.FloorToInt(message.Length*(300f/width))));
                        message = message.Substring(0, newLength);

                        int lastSpace = message.LastIndexOf(' ');

                        if (lastSpace != -1)
                        {
                            message = message.Substring(0, lastSpace).TrimEnd();
                        }

                        // Ends the loop when a pass could not shorten the text, for example at 3
                        // characters with no space, so the loop ends even if the line is still
                        // wider than 300.
                        if (message.Length >= oldLength)
                        {
                            break;
                        }
                    }
                } while (width > 300);

                if (wasCutted)
                {
                    message += "...";
                    // The key is the original text, which the ContainsKey check above found
                    // missing, so Add gets no duplicate key.
                    CuttedMessages.Add(messages[index].Message, message);
                }
            }

            string userName = messages[index].UserName + ":";

            LabelHelper.GuiLabel(rect, userName, style);

            // The message label starts right after the measured width of "name:", so name and text
            // read as one line in two colours.
            rect = RectHelper.CreateScaledRect(ScaleType.ScalePosition, left + StyleHelper.GetStringWidth(userName, style), newTop, 500, 100);

            // The newest message text gets one colour and older ones another; the name label above
            // keeps the orange.
            style.normal.textColor = i == 0 ? ColorHelper.AlmostWhiteColor : ColorHelper.LightBlueColor;

            LabelHelper.GuiLabel(rect, " " + message, style);
        }
    }

    /// <summary>
    /// Button callback that moves to the chat dialog through the shared click handler.
    /// </summary>
    public static void OnChatBoxClick()
    {
        GuiMenuCommon.Click.OnNextDialogClick(GameDialog.Chat, 0.3f);
    }

    #endregion
}

/*
 * Shows a short queue of timed on-screen messages in one of two modes, chosen by the constructor.
 * The two-argument constructor sets wsRender to true, so AddMessage and Update work on
 * textMessages created through GuiTextManger. The one-argument constructor leaves wsRender false
 * and builds three foreground and three background labels, which UpdateLabels refills from the
 * messages and colors lists. In both modes, timers runs parallel to the message list, and Update
 * counts every timer down.
 */
using System.Collections.Generic;
using Irrelevant.Assets.Scripts.GUI;
using Irrelevant.Assets.Scripts.GUI.Elements;
using UnityEngine;
using Font = Irrelevant.Assets.Scripts.GUI.Font;

public class GuiMessages {
    private readonly List<Color> colors;
    private readonly GuiLabel[] labels;
    private readonly GuiLabel[] labelsBg;
    private readonly List<string> messages;
    private readonly float scale;
    private readonly List<float> timers;
    private readonly Vector2[] textMessagesPosition;
    private readonly bool wsRender;
    public readonly List<GuiText> textMessages;

    public GuiMessages(float guiScale, bool wsRender) {
        this.wsRender = true;
        scale = guiScale;
        timers = new List<float>();

        textMessages = new List<GuiText>(3);
        textMessagesPosition = new Vector2[4];
        for (int i = 0; i < textMessagesPosition.Length; i++) {
            // Slot i sits at half the screen width and 30 + 37 * i units up, times scale; with
            // scale 2, slot 1 is at height 134.
            var pos = new Vector2(0, 30 + 37 * i);
            var align = new Vector2(0.5f, 0);
            textMessagesPosition[i] = new Vector2(Screen.width * align.x + pos.x * scale, Screen.height * align.y + pos.y * scale);
        }
    }

    public GuiMessages(float guiScale) {
        scale = guiScale;
        labels = new GuiLabel[3];
        labelsBg = new GuiLabel[3];
        messages = new List<string>();
        timers = new List<float>();
        colors = new List<Color>();

        textMessagesPosition = new Vector2[3];
        for (int i = 0; i < labels.Length; i++) {
            var initParameters = new GuiElementInitParameters {
                TexturePath = "Textures/ggui health",
                TextuteColor = new Color(0, 0, 0, 0),
                Position = new Vector2(0, -30 - 37 * i),
                Align = new Vector2(0.5f, 1),
                FontPath = Font.Gost36,
                TextAnchor = TextAnchor.LowerCenter,
                TextPosition = new Vector2(0, -42 - 37 * i),
                TextColor = Color.white,
                ZPosition = 1
            };
            GuiLabel label;
            GuiManager.Instance.InitGuiElement(out label, initParameters);
            labels[i] = label;

            // The background copy has black text, sits one unit right and one unit lower, and uses
            // ZPosition 0 rather than 1.
            initParameters = new GuiElementInitParameters {
                TexturePath = "Textures/ggui health",
                TextuteColor = new Color(0, 0, 0, 0),
                Position = new Vector2(0, -30 - 37 * i),
                Align = new Vector2(0.5f, 1),
                FontPath = Font.Gost36,
                TextAnchor = TextAnchor.LowerCenter,
                TextPosition = new Vector2(1, -43 - 37 * i),
                TextColor = Color.black,
                ZPosition = 0
            };
            GuiManager.Instance.InitGuiElement(out label, initParameters);
            labelsBg[i] = label;
        }
    }

    public void AddMessage(string message, float timer, Color color) {
        if (wsRender) {
            timers.Add(timer);

            // The timer is appended before this check. So with four texts showing, the oldest text
            // and its timer are dropped together, and the rest shift 37 units lower in y. The new
            // text then takes the slot at the current count, which is at most index 3 of the four
            // positions.
            if (textMessages.Count > 3) {
                timers.RemoveAt(0);
                Object.Destroy(textMessages[0].gameObject);
                textMessages.RemoveAt(0);
                foreach (var m in textMessages) {
                    m.Position = new Vector2(m.Position.x, m.Position.y - 37);
                }
            }

            textMessages.Add(GuiTextManger.CreateText(message, textMessagesPosition[textMessages.Count], timer, true));
        }

        else {
            messages.Add(message);
            timers.Add(timer);
            colors.Add(color);

            // Only the three newest entries are kept, one per label.
            if (messages.Count > 3) {
                messages.RemoveAt(0);
                timers.RemoveAt(0);
                colors.RemoveAt(0);
            }

            UpdateLabels();
        }
    }

    public void Update(float deltaTime) {
        for (int i = 0; i < timers.Count; i++) {
            timers[i] -= deltaTime;
        }

        // At most one expired message is dropped per call, so several messages that expire
        // together leave over successive calls.
        if (timers.Count > 0 && timers[0] < 0) {
            if (wsRender) {
                timers.RemoveAt(0);
                textMessages.RemoveAt(0);
                foreach (var message in textMessages) {
                    message.Position = new Vector2(message.Position.x, message.Position.y - 37);
                }
            }

            else {
                messages.RemoveAt(0);
                timers.RemoveAt(0);
                colors.RemoveAt(0);
                UpdateLabels();
            }
        }
    }

    private void UpdateLabels() {
        for (int i = 0; i < labels.Length; i++) {
            // Every label is cleared first, so slots beyond the message count go blank. Only the
            // foreground label takes the message colour; the background keeps its creation colour.
            labels[i].Text = string.Empty;
            labelsBg[i].Text = string.Empty;
        }

        for (int i = 0; i < messages.Count; i++) {
            labels[i].Text = messages[i];
            labelsBg[i].Text = messages[i];
            labels[i].SetLabelColor(colors[i]);
        }
    }
}

/*
 * Keeps one floating health label per mission object and moves it to follow the object on screen.
 * Init must run first to create the dictionary. UpdateHealth creates a label on an object's first
 * update and sets its text. UpdateHealthPosition repositions every label each time it is called.
 */
using System.Collections.Generic;
using Irrelevant.Assets.Scripts.GUI.Elements;
using UnityEngine;
using Font = Irrelevant.Assets.Scripts.GUI.Font;

public class GuiMissionObjectHealth {
    private Dictionary<MissionObject, GuiLabel> labels;
    private float scale;

    public void Init(float guiScale) {
        scale = guiScale;

        labels = new Dictionary<MissionObject, GuiLabel>();
    }

    public void UpdateHealth(MissionObject missionObject, string text) {
        // Objects that do not ask to show health never get a label.
        if (!missionObject.NeedShowHealth) return;

        if (!labels.ContainsKey(missionObject)) {
            AddMissionObject(missionObject);
        }

        labels[missionObject].Text = text;
    }

    public void UpdateHealthPosition() {
        foreach (var label in labels) {
            if (label.Key != null) {
                // The anchor is projected 50 world units above the object. If it lands closer than
                // 50 pixels to the object's own screen point, it is pushed out to exactly 50
                // pixels along the same direction.
                var worldPosS = label.Key.Transform.position + Vector3.up * 50;
                var screenPosS = Camera.main.WorldToScreenPoint(worldPosS);
                var objectScreenPos = Camera.main.WorldToScreenPoint(label.Key.Transform.position);
                if (Vector3.Distance(screenPosS, objectScreenPos) < 50)
                    screenPosS = (screenPosS - objectScreenPos).normalized * 50 + objectScreenPos;
                // A non-positive z means the point is behind the camera, so the label is hidden.
                // Otherwise, the element is drawn 25 pixels below the text, both divided by scale.
                if (screenPosS.z > 0) {
                    label.Value.Visible = true;
                    label.Value.SetElementPosition((screenPosS - Vector3.up * 25) / scale, new Vector2(0, 0), scale);
                    label.Value.SetLabelPosition(screenPosS / scale, new Vector2(0, 0), scale);
                }
                else {
                    label.Value.Visible = false;
                }
            }
        }
    }

    private void AddMissionObject(MissionObject missionObject) {
        if (!labels.ContainsKey(missionObject)) {
            GuiLabel missionLabel;
            var initParameters = new GuiElementInitParameters {
                TexturePath = missionObject.IndicatorTexturePath,
                TextuteColor = new Color(1, 1, 1, 0.5f),
                TextAnchor = TextAnchor.MiddleCenter,
                FontPath = Font.Gost16,
                TextColor = new Color(1, 1, 1)
            };
            GuiManager.Instance.InitGuiElement(out missionLabel, initParameters);
            labels.Add(missionObject, missionLabel);
        }
    }
}

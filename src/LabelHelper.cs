/*
 * Draws a label moved down by the current font size divided by 7, about 4.3 for 30 pt, keeping its
 * height.
 */
using Assets.Scripts.Localization;
using UnityEngine;

public static class LabelHelper
{
    public static void GuiLabel(Rect rect, string label, GUIStyle style)
    {
        rect.yMin += FontHelper.CurrentFontSizeInPt / 7f;
        rect.yMax += FontHelper.CurrentFontSizeInPt / 7f;
        GUI.Label(rect, label, style);
    }
}

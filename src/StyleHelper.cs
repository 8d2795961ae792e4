/*
 * Measures text with a GUIStyle and converts between device-scaled GUI pixels and unscaled layout
 * units by dividing by DeviceMultipliers.SizeMultiplier.
 */
using UnityEngine;

public static class StyleHelper
{
    private static GUIContent guiContent;

    /// <summary>
    /// Each read builds a new style, so changing the returned object does not affect later reads.
    /// </summary>
    public static GUIStyle LabelStyle
    {
        get
        {
            return new GUIStyle("label")
                       {
                           alignment = TextAnchor.UpperLeft, 
                           normal = {textColor = ColorHelper.DarkBlueColor}
                       };
        }
    }

    /// <summary>
    /// Example: with multiplier 2 and width 100, the height is measured at width 200 and halved;
    /// the int cast truncates any fraction.
    /// </summary>
    public static int GetStringHeight(string text, int width, GUIStyle style)
    {
        return (int)(style.CalcHeight(GuiContent(text), width * DeviceMultipliers.SizeMultiplier) / DeviceMultipliers.SizeMultiplier);
    }

    public static int GetStringWidth(string text, GUIStyle style)
    {
        return (int)(style.CalcSize(GuiContent(text)).x / DeviceMultipliers.SizeMultiplier);
    }

    public static GUIContent GuiContent(string text)
    {
        return new GUIContent(text);
    }
}

/*
 * Holds a few named colors and one shared Color that every setter edits and then writes to
 * GUI.color. SetOpacity changes only alpha, so it keeps whatever RGB the last SetGuiColor or
 * SetDefaultGuiColor left, and ResetOpacity is SetOpacity(1).
 */
using UnityEngine;

public static class ColorHelper
{
    /// <summary>
    /// Public mutable fields set in the static constructor from byte values over 255, for example
    /// 232 / 255 ≈ 0.91.
    /// </summary>
    public static Color AlmostWhiteColor;
    public static Color DarkBlueColor;
    public static Color DarkGreyColor;
    public static Color LightBlueColor;
    public static Color LightGreyColor;
    public static Color OrangeColor;
    /// <summary>
    /// Color is a struct, so this field is its own copy, and each GUI.color assignment copies it
    /// again.
    /// </summary>
    private static Color opacityColor;

    static ColorHelper()
    {
        AlmostWhiteColor = new Color(232 / 255f, 233 / 255f, 233 / 255f);
        DarkBlueColor = new Color(95 / 255f, 108 / 255f, 119 / 255f);
        DarkGreyColor = new Color(83 / 255f, 93 / 255f, 98 / 255f);
        LightBlueColor = new Color(168 / 255f, 184 / 255f, 196 / 255f);
        LightGreyColor = new Color(186 / 255f, 184 / 255f, 184 / 255f);
        OrangeColor = new Color(1, 156 / 255f, 0);

        opacityColor = new Color(1, 1, 1, 1);
    }

    /// <summary>
    /// Sets RGB to white and alpha to 1, which also resets the base that later SetOpacity calls
    /// keep.
    /// </summary>
    public static void ResetColor()
    {
        SetGuiColor(Color.white);
    }

    public static void ResetOpacity()
    {
        SetOpacity(1);
    }

    public static void SetDefaultGuiColor(float opacity = 1)
    {
        opacityColor.r = 1;
        opacityColor.g = 1;
        opacityColor.b = 1;
        opacityColor.a = opacity;

        GUI.color = opacityColor;
    }

    public static void SetGuiColor(Color color, float opacity = 1)
    {
        opacityColor.r = color.r;
        opacityColor.g = color.g;
        opacityColor.b = color.b;
        opacityColor.a = opacity;

        GUI.color = opacityColor;
    }

    public static void SetOpacity(float opacity)
    {
        opacityColor.a = opacity;

        GUI.color = opacityColor;
    }
}

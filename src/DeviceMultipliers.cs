using UnityEngine;

/// <summary>
/// Scale factors of the screen against the size the menus are laid out for.
/// </summary>
public static class DeviceMultipliers
{
    /// <summary>
    /// Width of the layout; the main menu widens it while it draws its button row.
    /// </summary>
    public static int DefaultWidth = 960;

    public static int DefaultHeight = 640;

    public static float ScreenWidth
    {
        get { return Screen.width; }
    }

    public static float ScreenHeight
    {
        get { return Screen.height; }
    }

    public static float HorizontalMultiplier
    {
        get { return ScreenWidth / DefaultWidth; }
    }

    public static float VerticalMultiplier
    {
        get { return ScreenHeight / DefaultHeight; }
    }

    /// <summary>
    /// Sizes keep their proportions, so they follow the smaller of the two factors.
    /// </summary>
    public static float SizeMultiplier
    {
        get { return Mathf.Min(HorizontalMultiplier, VerticalMultiplier); }
    }
}

/// <summary>
/// Lists slider axes: horizontal, vertical, or both directions at once.
/// </summary>
public enum GuiMenuSliderType
{
    Horizontal,
    Vertical,
    HorizontalAndVertical,
}

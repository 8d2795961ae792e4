/// <summary>
/// Lists scaling modes: position only, or position together with size, width or height.
/// </summary>
public enum ScaleType
{
    ScalePosition,
    ScalePositionAndSize, 
    ScalePositionAndWidth,
    ScalePositionAndHeight,
}

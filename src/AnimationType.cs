/// <summary>
/// Lists the animated elements: the logo, lite, and texture and label parts of two UI items.
/// </summary>
public enum AnimationType
{
    Logo,
    Lite,

    HelicopterNameTexture,
    HelicopterNameLabel,

    BuyHelicopterButtonTexture,
    BuyHelicopterButtonLabel,
}

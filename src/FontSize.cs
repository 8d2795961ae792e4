/// <summary>
/// Lists seven font sizes from 18 to 72 points. Their values are indices 0 to 6, not point sizes.
/// </summary>
public enum FontSize
{
    Pt18,
    Pt24,
    Pt30,
    Pt36,
    Pt40,
    Pt48,
    Pt72,  
}

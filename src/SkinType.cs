/// <summary>
/// Lists skin categories, with Stock as value 0 followed by three paint styles.
/// </summary>
public enum SkinType
{
    Stock,
    Camouflage,
    Individuality,
    Chaos
}

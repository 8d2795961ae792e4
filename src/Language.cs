/// <summary>
/// Lists five interface languages, with English as value 0.
/// </summary>
public enum Language
{
    English,
    Russian,
    German,
    French,
    Spanish
}

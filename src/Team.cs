/// <summary>
/// Team ids with Undefined set to 0, so Team1 is 1 and Team2 is 2.
/// </summary>
public enum Team
{
    Undefined = 0,
    Team1,
    Team2
}

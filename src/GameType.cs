/// <summary>
/// DeathMatch is 0, the default.
/// </summary>
public enum GameType
{
    DeathMatch, //default for DeathMatch = 0
    TeamGame,
    Victim, //Not implemented
    Chat,

    //Not implemented
    NotImplemented = 999,
}

/// <summary>
/// Lists seventeen menu and game screens. Their values run from MainMenu 0 to UpgradeBonus 16 in
/// declaration order.
/// </summary>
public enum GameDialog
{
    MainMenu,
    Profile,
    Training,
    Multiplayer,
    Game,
    AboutMenu,
    Settings,
    Helicopter,
    Shop,
    NewServer,
    Map,
    LocalOnline,
    ChooseMission,
    Purchase,
    Chat,
    TopScores,
    UpgradeBonus,
}

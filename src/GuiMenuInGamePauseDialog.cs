/// <summary>
/// Lists in-game pause screens: two single-player panels and five multiplayer pause panels.
/// </summary>
public enum GuiMenuInGamePauseDialog
{
    SingleplayerOptions,
    SingleplayerComplete,
    MultiplayerPauseOptions,
    MultiplayerPauseStatistics,
    MultiplayerPauseChat,
    MultiplayerPauseRoundResult,
    MultiplayerPauseWaitForRound,
}

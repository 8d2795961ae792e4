using Assets.Scripts.Localization;
using UnityEngine;

/// <summary>
/// Implements menu for multiplayer
/// </summary>
public static class GuiMenuMultiplayer
{
    /// <summary>
    /// Both timeouts are in seconds of real time; 10 seconds each.
    /// </summary>
    private const float ReceiveServersTimeOutInSeconds = 10f;      // time to receive info about servers then show error if it is not so
    private const float RefreshServersTimeOutInSeconds = 10f;       // timeout after we should do refresh request
    public static bool NeedToOpenSubscriptionPage;

    public static int BoxLeft = 120;
    public static int BoxTop = 63;

    /// <summary>
    /// True means the local game list is shown; the map and new-server menus create a local game
    /// when true and an online game otherwise.
    /// </summary>
    public static bool IsShowingLocalButNotOnlineGames = true;
    /// <summary>
    /// Scroll and column positions are computed once from BoxLeft and BoxTop at type
    /// initialisation, so changing BoxLeft later does not move them.
    /// </summary>
    public static int ScrollLeft = BoxLeft + 10;
    public static int ScrollTop = BoxTop + 104;

    public static int ServerMapLeft = BoxLeft + 345;
    public static int ServerNameLeft = BoxLeft + 20;
    public static int ServerPlayersLeft = BoxLeft + 540;
    public static int ServerStakeLeft = BoxLeft + 210;
    public static int ServerTimeLeft = BoxLeft + 440;

    public static bool ShouldRequestListOfServers = true;

    public static void Awake()
    {
    }

    public static void OnGui()
    {
    }

    public static void Update()
    {
    }

    public static void Back()
    {
    }
}

/*
 * Runs the game's multiplayer networking through Unity's legacy Network and MasterServer APIs,
 * with all state static and owned by one persistent component. A background thread pings a web
 * service; the reply, matched by prefix against PingCommands, sets IsInternetAvailable and
 * UpdatePath and may apply prices, news or a profile restore, then asks the master server for the
 * host list. OnMasterServerEvent rebuilds OnlineServers from that list and sets the chat host
 * aside for Update to hand to chat. JoinGame picks a server through GetGameServer and connects,
 * while CreateServer hosts one and OnServerInitialized registers it. IsOnlineServerStarted is
 * false when idle, null while registration is pending and true once registered.
 */
using UnityEngine;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Assets.Resources.Objects.Helicopters.Scripts;
using Assets.Scripts.Localization;
using Assets.Scripts.Utils;
using Assets.Scripts.Utils.Network;
using Assets.Scripts.Utils.Network.Web;
using Assets.Scripts.Utils.Price;
using Assets.Scripts.World;
using Assets.Scripts.World.Players;
using Irrelevant.Assets.Scripts.Utils;
using Irrelevant.Assets.Scripts.Utils.Network;

public class NetworkManager : UnityBehaviour
{
    /// <summary>
    /// Random ports for created games are drawn from StartGamePort up to, but not including, this
    /// value.
    /// </summary>
    private const int EndGamePort = 50000;

    private const int MasterServerPort = 23466;

    /// <summary>
    /// GetGameServer tries this many server levels; a level is a port's parity, 0 or 1.
    /// </summary>
    private const byte MaxServerLevels = 2;

    private const string ServerAddress = "203.0.113.10";

    private const int StartGamePort = 20000;

    /// <summary>
    /// Keyed by reply prefix; CheckPingCommands runs the first key, in enumeration order, that the
    /// reply starts with.
    /// </summary>
    private static readonly Dictionary<string, Action<string>> PingCommands;

    private static readonly TimeSpan ReceiveLocalServersInterval;

    private static readonly TimeSpan SendBroadcastInterval;

    /// <summary>
    /// Calls RefreshOnlineServers with 13f as its interval, ticked by frame time from Update.
    /// </summary>
    private readonly ActionTimer<object> refreshOnlineServersTimer = new ActionTimer<object>(RefreshOnlineServers, 13f);

    private static ChatManager chatManager;

    /// <summary>
    /// Set in OnMasterServerEvent when the host list holds a Chat-type host; Update passes it to
    /// the private InitializeChat, which clears it.
    /// </summary>
    private static OnlineServerInformation chatToInit;

    private static ServerInformation connectedToServer;

    private static ServerInformation createdServer;

    /// <summary>
    /// Set by ClientDisconnect(true) so that the real disconnect runs later in Update.
    /// </summary>
    private static bool isNeedToClientDisconnect;

    /// <summary>
    /// Stops a second host-list request while one is out; cleared when the list arrives or the
    /// master server can't be reached.
    /// </summary>
    private static bool isRefreshingOnlineServers;

    private static string lastNews;

    /// <summary>
    /// Set by JoinGame when asked to run on the main thread; Update clears it and calls JoinGame.
    /// </summary>
    private static bool needToJoinGameInMainThread;

    /// <summary>
    /// Non-null while a check runs, so CheckInternetAvailability starts at most one at a time; the
    /// thread sets it back to null at its end.
    /// </summary>
    private static Thread threadCheckInternetAvailability;

    private float timer;

    public static bool CanCreateOnlineGame { get; private set; }

    public static bool CanJoinMultiplayer
    {
        get
        {
            // When UpdatePath is set, multiplayer is offered even with no servers listed, and
            // JoinGame then opens that path instead of joining.
            return NetworkManager.IsInternetAvailable && (NetworkManager.OnlineServers.Count > 0 || !string.IsNullOrEmpty(NetworkManager.UpdatePath));
        }
    }

    public static bool IsChatAvailable
    {
        get
        {
            return NetworkManager.chatManager != null;
        }
    }

    public static bool IsCreatingOnlineServer
    {
        get
        {
            // Null only between CreateServer for an online game and the master server's
            // registration reply.
            return !NetworkManager.IsOnlineServerStarted.HasValue;
        }
    }

    public static bool IsInternetAvailable
    {
        get;
        private set;
    }

    public static bool IsJoinedChat
    {
        get
        {
            return NetworkManager.chatManager != null && NetworkManager.chatManager.IsJoined;
        }
    }

    public static bool IsNetworkAvailable
    {
        get
        {
            return UnityEngine.iPhoneSettings.internetReachability != UnityEngine.iPhoneNetworkReachability.NotReachable;
        }
    }

    public static bool? IsOnlineServerStarted { get; private set; }

    public static bool IsServerStarted
    {
        get
        {
            // True for a hosted server, local or online, except while online registration is
            // pending.
            return UnityEngine.Network.isServer && NetworkManager.IsOnlineServerStarted.HasValue;
        }
    }

    public static string LastClientIpAddress
    {
        get;
        private set;
    }

    public static Stack<string> LastErrors
    {
        get;
        private set;
    }

    /// <summary>
    /// Locked while it is cleared or rebuilt, since ClearServerList can run on the ping thread
    /// through RefreshOnlineServers.
    /// </summary>
    public static List<OnlineServerInformation> OnlineServers { get; private set; }

    /// <summary>
    /// Total slots of all listed servers; GetServersToSkip divides the user count by it to get the
    /// load.
    /// </summary>
    public static int OnlineServersCapacity
    {
        get
        {
            int capacity = 0;
            for (int i = 0; i < NetworkManager.OnlineServers.Count; i++)
            {
                capacity += NetworkManager.OnlineServers[i].MaxConnections;
            }
            return capacity;
        }
    }

    public static int OnlineUsersCount
    {
        get
        {
            int usersCount = 0;
            for (int i = 0; i < NetworkManager.OnlineServers.Count; i++)
            {
                usersCount += NetworkManager.OnlineServers[i].ConnectedPlayers;
            }
            return usersCount;
        }
    }

    public static string UpdatePath
    {
        get;
        private set;
    }

    /// <summary>
    /// Each reply handler marks the internet available; all but UPDATEPATH clear UpdatePath, so a
    /// later ordinary reply stops JoinGame from opening a stale path. IsOnlineServerStarted starts
    /// at false, the idle state.
    /// </summary>
    static NetworkManager()
    {
        Dictionary<string, Action<string>> pingCommands = new Dictionary<string, Action<string>>();
        pingCommands.Add("SUCCESS", (string pingResult) => {
            NetworkManager.IsInternetAvailable = true;
            NetworkManager.UpdatePath = string.Empty;
        });
        pingCommands.Add("UPDATEPATH", (string pingResult) => {
            NetworkManager.IsInternetAvailable = true;
            // The rest of the reply after the prefix is kept as the path JoinGame opens.
            NetworkManager.UpdatePath = pingResult.Replace("UPDATEPATH:", string.Empty);
        });
        pingCommands.Add("NEEDTORESTORE", (string pingResult) => {
            NetworkManager.IsInternetAvailable = true;
            NetworkManager.UpdatePath = string.Empty;
            PlayerProfileHelper.RestoreProfile(false);
        });
        pingCommands.Add("NEWS", (string pingResult) => {
            NetworkManager.IsInternetAvailable = true;
            NetworkManager.UpdatePath = string.Empty;
            string news = pingResult.Replace("NEWS:", string.Empty);
            // Only news that differs from the last shown raises a notification, so repeated pings
            // with the same text show it once.
            if (NetworkManager.lastNews != news)
            {
                NetworkManager.lastNews = news;
                AlertHelper.AddNotification(news, false, 0f, true);
            }
        });
        pingCommands.Add("PRICES", (string pingResult) => {
            NetworkManager.IsInternetAvailable = true;
            NetworkManager.UpdatePath = string.Empty;
            string prices = pingResult.Replace("PRICES:", string.Empty);
            PriceManager.SetPrices(prices);
        });
        NetworkManager.PingCommands = pingCommands;
        NetworkManager.ReceiveLocalServersInterval = TimeSpan.FromSeconds(0.2);
        NetworkManager.SendBroadcastInterval = TimeSpan.FromSeconds(1);
        NetworkManager.lastNews = string.Empty;
        NetworkManager.OnlineServers = new List<OnlineServerInformation>();
        NetworkManager.IsOnlineServerStarted = false;
    }

    /// <summary>
    /// Returns at once, since the check runs on its own thread, and does nothing while an earlier
    /// check thread is still running. An auto-loaded server skips the ping and may always create
    /// online games.
    /// </summary>
    public static void CheckInternetAvailability(int timeoutSeconds)
    {
        if (!AutoLoadedServer.IsAutoLoadedServer)
        {
            if (NetworkManager.threadCheckInternetAvailability == null)
            {
                NetworkManager.threadCheckInternetAvailability = new Thread(new ParameterizedThreadStart(NetworkManager.DoCheckInternetAvailability));
                // The argument is the least time the thread lives: DoCheckInternetAvailability
                // sleeps out the rest, which spaces out checks. Performance testing uses 10
                // seconds.
                NetworkManager.threadCheckInternetAvailability.Start((Options.PerformanceTesting ? 10 : timeoutSeconds));
                return;
            }
        }
        else
        {
            NetworkManager.IsInternetAvailable = NetworkManager.CanCreateOnlineGame = true;
        }
    }

    public static void ClearErrors()
    {
        NetworkManager.LastErrors.Clear();
    }

    public static void ClearServerList()
    {
        lock (NetworkManager.OnlineServers)
        {
            NetworkManager.OnlineServers.Clear();
            NetworkManager.chatManager = null;
        }
    }

    /// <summary>
    /// Pass true from a thread other than the main one; the work then happens in Update. It only
    /// acts for a client that isn't in chat, and after dropping the game connection it rejoins
    /// chat.
    /// </summary>
    public static void ClientDisconnect(bool needToDisconnectInMainThread = false)
    {
        if (!needToDisconnectInMainThread)
        {
            if (UnityEngine.Network.isClient && !NetworkManager.IsJoinedChat)
            {
                // An empty externalIP keeps the address recorded earlier.
                if (!string.IsNullOrEmpty(UnityEngine.Network.player.externalIP))
                {
                    NetworkManager.LastClientIpAddress = UnityEngine.Network.player.externalIP;
                }
                NetworkManager.connectedToServer = null;
                UnityEngine.Network.Disconnect();
                NetworkManager.JoinChat();
                return;
            }
        }
        else
        {
            NetworkManager.isNeedToClientDisconnect = true;
        }
    }

    public static void Connect(ServerInformation serverInformation)
    {
        // Whatever this instance was hosting is stopped before the new connection is made.
        NetworkManager.StopServer();
        NetworkManager.connectedToServer = serverInformation;
        // Local servers are reached by address, port and password; online servers through the
        // master server's HostData.
        if (!(serverInformation is OnlineServerInformation))
        {
            UnityEngine.Network.Connect(serverInformation.IpAddress, serverInformation.Port, serverInformation.Password);
            return;
        }
        OnlineServerInformation onlineServerInformation = (OnlineServerInformation)serverInformation;
        UnityEngine.Network.Connect(onlineServerInformation.HostData, onlineServerInformation.Password);
    }

    public static void CreateServer(ServerInformation serverInformation)
    {
        NetworkManager.StopServer();
        // Online games are refused, with an error pushed, unless CanCreateOnlineGame; otherwise
        // registration becomes pending (null) until the master server answers.
        if (serverInformation is OnlineServerInformation)
        {
            if (!NetworkManager.CanCreateOnlineGame)
            {
                NetworkManager.LastErrors.Push("You cannot create online server!");
                return;
            }
            NetworkManager.IsOnlineServerStarted = null;
        }
        // createdServer is a new LocalServerInformation or OnlineServerInformation built from the
        // argument; its port is then set here and later replaced by the bound one in
        // OnServerInitialized.
        NetworkManager.createdServer = (!(serverInformation is OnlineServerInformation) ? new LocalServerInformation(serverInformation) : new OnlineServerInformation(serverInformation));
        NetworkManager.createdServer.Port = NetworkManager.GetAvailablePort();
        UnityEngine.Network.incomingPassword = NetworkManager.createdServer.Password;
        UnityEngine.Network.InitializeServer(NetworkManager.createdServer.MaxConnections, NetworkManager.createdServer.Port, NetworkManager.createdServer.UseNat);
    }

    /// <summary>
    /// Resetting IsInternetAvailable and the thread handle means the next CheckInternetAvailability
    /// sends a fresh ping; called when the application pauses.
    /// </summary>
    public static void DisconnectFromChat()
    {
        NetworkManager.LeaveChat();
        NetworkManager.chatManager = null;
        NetworkManager.IsInternetAvailable = false;
        NetworkManager.threadCheckInternetAvailability = null;
    }

    public static List<ChatMessage> GetChatMessages()
    {
        if (!NetworkManager.IsChatAvailable)
        {
            return new List<ChatMessage>();
        }
        List<ChatMessage> chatMessages = ChatManager.ChatMessages;
        lock (chatMessages)
        {
            // Trims the shared list to its newest 500 messages under its own lock, then returns
            // that shared list itself.
            if (chatMessages.Count > 500)
            {
                chatMessages.RemoveRange(0, chatMessages.Count - 500);
            }
        }
        return chatMessages;
    }

    public static void IncomingChatMessage(string userName, string message)
    {
        if (NetworkManager.IsChatAvailable)
        {
            NetworkManager.chatManager.IncomingMessage(userName, message);
        }
    }

    public static void InitializeChat(OnlineServerInformation server)
    {
        if (!NetworkManager.IsChatAvailable)
        {
            NetworkManager.chatManager = new ChatManager(server);
            NetworkManager.JoinChat();
            return;
        }
        // When chat is joined, or a game or training is running, the current manager only takes
        // the new server; otherwise a fresh manager replaces it and joins.
        if (NetworkManager.chatManager.IsJoined || UnityEngine.Network.isClient || UnityEngine.Network.isServer || PlayerFactory.IsTrainingLoaded)
        {
            NetworkManager.chatManager.UpdateChat(server);
            return;
        }
        NetworkManager.chatManager = new ChatManager(server);
        NetworkManager.JoinChat();
    }

    public static bool IsMineGame(ServerInformation serverInformation)
    {
        // False for a null argument or when nothing is hosted or joined; otherwise it compares
        // with Equals against both.
        if (serverInformation != null && (NetworkManager.createdServer != null || NetworkManager.connectedToServer != null))
        {
            return serverInformation.Equals(NetworkManager.createdServer) || serverInformation.Equals(NetworkManager.connectedToServer);
        }
        return false;
    }

    public static void JoinChat()
    {
        if (NetworkManager.IsChatAvailable)
        {
            NetworkManager.chatManager.Join();
        }
    }

    /// <summary>
    /// With needToInvokeInMainThread set, only a flag is raised and Update calls JoinGame(true,
    /// false) on the next frame.
    /// </summary>
    public static void JoinGame(bool selectServer = true, bool needToInvokeInMainThread = false)
    {
        if (needToInvokeInMainThread)
        {
            NetworkManager.needToJoinGameInMainThread = true;
            return;
        }
        if (!string.IsNullOrEmpty(NetworkManager.UpdatePath))
        {
            UnityEngine.Application.OpenURL(NetworkManager.UpdatePath);
            return;
        }
        ServerInformation gameServer = (selectServer ? NetworkManager.GetGameServer() : GameContent.ActiveServer);
        if (gameServer == null)
        {
            AlertHelper.AddNotification(LocalizationManager.ToLocalizedString(LocalizationKey.NoServersAvailable), false, 0f, true);
            return;
        }
        // Not enough fuel for the server's game time: the player is told, and outside the main
        // menu is sent back to it; from the main menu nothing more happens.
        if (Profile.Pilot.FuelLevel < gameServer.GameTime)
        {
            AlertHelper.AddNotification(LocalizationManager.ToLocalizedString(LocalizationKey.LowFuel), false, 0f, true);
            if (DialogsHelper.CurrentDialog != GameDialog.MainMenu)
            {
                PlayerFactory.Instance.GoToMenu();
                return;
            }
        }
        else
        {
            // LeaveChat clears connectedToServer, so it must run before Connect sets it again.
            NetworkManager.LeaveChat();
            GameContent.ActiveServer = gameServer;
            GuiMenuLoadingLevel.LevelToLoad = GameContent.ActiveServer.Map;
            GuiMenuLoadingLevel.Description = null;
            CommonGameObject.Instance.ActivateGui();
            NetworkManager.Connect(GameContent.ActiveServer);
        }
    }

    public static void LeaveChat()
    {
        if (NetworkManager.IsChatAvailable)
        {
            NetworkManager.connectedToServer = null;
            NetworkManager.chatManager.Leave();
        }
    }

    public static void RefreshOnlineServers(object o = null)
    {
        // No refresh without a pilot or while game content exists.
        if (Profile.NoPilots || GameContent.Instance != null)
        {
            return;
        }
        if (!NetworkManager.IsInternetAvailable)
        {
            NetworkManager.ClearServerList();
            return;
        }
        // The reply comes back as a HostListReceived event in OnMasterServerEvent.
        if (!NetworkManager.isRefreshingOnlineServers)
        {
            NetworkManager.isRefreshingOnlineServers = true;
            UnityEngine.MasterServer.ClearHostList();
            UnityEngine.MasterServer.RequestHostList(Options.HostName);
        }
    }

    public static void SendChatMessage(string message)
    {
        if (NetworkManager.IsChatAvailable)
        {
            NetworkManager.chatManager.SendMessage(message);
        }
    }

    public static void StopServer()
    {
        // Acts when registration is pending (null) or done (true); from false nothing happens.
        // Only a registered host is unregistered, then the connection is dropped and the state
        // returns to false.
        if (!NetworkManager.IsOnlineServerStarted.HasValue || NetworkManager.IsOnlineServerStarted.Value)
        {
            if (NetworkManager.IsOnlineServerStarted.HasValue && NetworkManager.IsOnlineServerStarted.Value)
            {
                UnityEngine.MasterServer.UnregisterHost();
            }
            UnityEngine.Network.Disconnect();
            NetworkManager.IsOnlineServerStarted = false;
            NetworkManager.createdServer = null;
        }
    }

    protected override void Awake()
    {
        // The component and its static state live across scene loads.
        UnityEngine.Object.DontDestroyOnLoad(this);
        NetworkManager.Init();
    }

    protected override void OnApplicationPause()
    {
        NetworkManager.DisconnectFromChat();
    }

    protected override void OnApplicationQuit()
    {
        NetworkManager.Destroy();
    }

    protected override void OnFailedToConnect(UnityEngine.NetworkConnectionError error)
    {
        // A failed connection is recorded, then any hosting, game connection and chat are all
        // dropped.
        NetworkManager.LastErrors.Push(error.ToString());
        NetworkManager.StopServer();
        NetworkManager.ClientDisconnect(false);
        NetworkManager.LeaveChat();
    }

    protected override void OnFailedToConnectToMasterServer(UnityEngine.NetworkConnectionError info)
    {
        NetworkManager.isRefreshingOnlineServers = false;
        NetworkManager.LastErrors.Push(info.ToString());
        NetworkManager.StopServer();
    }

    protected override void OnMasterServerEvent(UnityEngine.MasterServerEvent masterServerEvent)
    {
        switch (masterServerEvent)
        {
            case UnityEngine.MasterServerEvent.RegistrationSucceeded:
            {
                // Only a pending registration moves to true; the event is ignored in any other
                // state.
                if (!NetworkManager.IsOnlineServerStarted.HasValue)
                {
                    NetworkManager.IsOnlineServerStarted = true;
                    return;
                }
                break;
            }
            case UnityEngine.MasterServerEvent.RegistrationFailedNoServer:
            case UnityEngine.MasterServerEvent.RegistrationFailedGameName:
            case UnityEngine.MasterServerEvent.RegistrationFailedGameType:
            {
                // A failure while pending returns to idle, drops the server and records the
                // reason.
                if (!NetworkManager.IsOnlineServerStarted.HasValue)
                {
                    NetworkManager.IsOnlineServerStarted = false;
                    UnityEngine.Network.Disconnect();
                    NetworkManager.LastErrors.Push(string.Concat("Failed to create server:", masterServerEvent));
                    return;
                }
                break;
            }
            case UnityEngine.MasterServerEvent.HostListReceived:
            {
                UnityEngine.HostData[] hostList = UnityEngine.MasterServer.PollHostList();
                // Rebuilt under the lock. Each host is read in its own try, so one that can't be
                // read is reported and skipped without losing the rest.
                lock (NetworkManager.OnlineServers)
                {
                    NetworkManager.OnlineServers.Clear();
                    for (int i = 0; i < hostList.Length; i++)
                    {
                        UnityEngine.HostData hostData = hostList[i];
                        try
                        {
                            OnlineServerInformation onlineServerInformation = new OnlineServerInformation(hostData);
                            // A Chat-type host goes to chat instead of the list; if there are
                            // several, the last one wins.
                            if (onlineServerInformation.GameType != GameType.Chat)
                            {
                                NetworkManager.OnlineServers.Add(onlineServerInformation);
                            }
                            else
                            {
                                NetworkManager.chatToInit = onlineServerInformation;
                            }
                        }
                        catch (Exception caught)
                        {
                            Exception exception = caught.GetBaseException();
                            UnityBehaviour.ProcessException(exception.Message, exception.StackTrace);
                        }
                    }
                }
                NetworkManager.isRefreshingOnlineServers = false;
                break;
            }
            default:
            {
                return;
            }
        }
    }

    protected override void OnServerInitialized(UnityEngine.NetworkPlayer player)
    {
        // The address and port Unity actually bound replace those in createdServer before
        // registration.
        NetworkManager.createdServer.IpAddress = player.ipAddress;
        NetworkManager.createdServer.Port = player.port;
        if (NetworkManager.createdServer is OnlineServerInformation)
        {
            // The host is flagged dedicated only for an auto-loaded server;
            // GenerateInformationString supplies the registered comment.
            UnityEngine.MasterServer.dedicatedServer = AutoLoadedServer.IsAutoLoadedServer;
            UnityEngine.MasterServer.RegisterHost(Options.HostName, NetworkManager.createdServer.Name, NetworkManager.createdServer.GenerateInformationString());
        }
    }

    protected override void Update()
    {
        // Auto-loaded servers, and builds where Version.CanRunGame is false, skip all of this
        // client-side work.
        if (!AutoLoadedServer.IsAutoLoadedServer && Version.CanRunGame)
        {
            this.refreshOnlineServersTimer.Tick(null, UnityEngine.Time.deltaTime);
            WebRequestManager.Update();
            if (NetworkManager.chatToInit != null)
            {
                NetworkManager.InitializeChat();
                if (Options.PerformanceTesting)
                {
                    NetworkManager.JoinGame(true, false);
                }
            }
            if (NetworkManager.isNeedToClientDisconnect)
            {
                NetworkManager.isNeedToClientDisconnect = false;
                NetworkManager.ClientDisconnect(false);
                if (Options.PerformanceTesting)
                {
                    NetworkManager.JoinGame(true, false);
                }
            }
            if (NetworkManager.needToJoinGameInMainThread)
            {
                NetworkManager.needToJoinGameInMainThread = false;
                NetworkManager.JoinGame(true, false);
            }
            // In performance testing, Init runs again whenever the master server address no longer
            // equals ServerAddress.
            if (Options.PerformanceTesting && UnityEngine.MasterServer.ipAddress != ServerAddress)
            {
                NetworkManager.Init();
            }
        }
    }

    private static bool CheckPingCommands(string pingResult)
    {
        if (!string.IsNullOrEmpty(pingResult))
        {
            foreach (KeyValuePair<string, Action<string>> pingCommand in NetworkManager.PingCommands)
            {
                // Case-insensitive prefix match; a reply matching no key, or an empty one, returns
                // false and OnEndPingHandler marks the internet unavailable.
                if (!pingResult.StartsWith(pingCommand.Key, StringComparison.InvariantCultureIgnoreCase))
                {
                    continue;
                }
                pingCommand.Value(pingResult);
                return true;
            }
        }
        return false;
    }

    private static void Destroy()
    {
        NetworkManager.StopServer();
    }

    /// <summary>
    /// Runs on the check thread: performance testing skips the ping, no network marks the internet
    /// unavailable, and otherwise a web request is queued whose reply goes to OnEndPingHandler.
    /// Prices are asked for only until they are set up.
    /// </summary>
    private static void DoCheckInternetAvailability(object timeoutSeconds)
    {
        DateTime now = DateTime.Now;
        if (Options.PerformanceTesting)
        {
            NetworkManager.IsInternetAvailable = true;
            NetworkManager.RefreshOnlineServers(null);
        }
        else if (!NetworkManager.IsNetworkAvailable)
        {
            NetworkManager.IsInternetAvailable = false;
        }
        else
        {
            try
            {
                WebRequestManager.AddWebRequest(string.Format("https://updates.example/LastVersion.ashx{0}", (!PriceManager.IsPricesSettedUp ? "?GetPrices=1" : string.Empty)), string.Format("{0}|{1}|{2}", (int)Options.GameVersionTypeByBundle, "4.3", Options.DeviceUniqueId), 5, new EndWwwRequestHandler(NetworkManager.OnEndPingHandler));
            }
            catch
            {
                NetworkManager.IsInternetAvailable = false;
            }
        }
        // Example: timeout 10 and queuing took 0.1 s, so the thread sleeps 9.9 s; the handle is
        // cleared only afterwards, so no new check starts sooner.
        double totalSeconds = (DateTime.Now - now).TotalSeconds;
        if ((int)timeoutSeconds > totalSeconds)
        {
            Thread.Sleep(TimeSpan.FromSeconds((int)timeoutSeconds - totalSeconds));
        }
        NetworkManager.threadCheckInternetAvailability = null;
    }

    private static int GetAvailablePort()
    {
        // An auto-loaded server uses its configured port; others draw at random between 20000 and
        // 49999.
        return (!AutoLoadedServer.IsAutoLoadedServer ? UnityEngine.Random.Range(StartGamePort, EndGamePort) : AutoLoadedServer.ServerPort);
    }

    /// <summary>
    /// Tries the starting level, then the other; within a level it wants a partly filled server,
    /// then an empty one, then any that isn't nearly full. Servers from GetServersToSkip are left
    /// out, and the list is locked while searching.
    /// </summary>
    private static ServerInformation GetGameServer()
    {
        ServerInformation serverInformation;
        lock (NetworkManager.OnlineServers)
        {
            List<OnlineServerInformation> serversToSkip = NetworkManager.GetServersToSkip();
            ServerInformation foundServer = null;
            int currentServerLevel = NetworkManager.GetStartServerLevel();
            for (int i = 0; i < MaxServerLevels; i++)
            {
                // Level is port parity: level 0 takes even ports and level 1 odd ports.
                List<OnlineServerInformation> list = (
                    from s in NetworkManager.OnlineServers
                    where (serversToSkip.Contains(s) ? false : s.Port % 2 == currentServerLevel)
                    select s).ToList<OnlineServerInformation>();
                // First choice: servers with players but under 40% full, fewest players first,
                // ties by port. With MaxConnections 10 the cut is (int)4.0 = 4, so 1 to 3 players
                // qualify.
                foundServer = NetworkManager.RandomFirstOrDefault(from s in (
                        from s in list
                        where (s.ConnectedPlayers >= (int)(s.MaxConnections * 0.4f) ? false : s.ConnectedPlayers > 0)
                        orderby s.Port
                        select s).OrderBy<OnlineServerInformation, int>((OnlineServerInformation s) => s.ConnectedPlayers)
                    select s);
                if (foundServer == null)
                {
                    // Next an empty server; every candidate has 0 players, so RandomFirstOrDefault
                    // picks among all of them.
                    foundServer = NetworkManager.RandomFirstOrDefault(from s in list
                        where s.ConnectedPlayers == 0
                        orderby s.Port
                        select s);
                }
                if (foundServer == null)
                {
                    // Last, any server under 80% full, fewest players first: with MaxConnections
                    // 10 that is up to 7 players.
                    foundServer = NetworkManager.RandomFirstOrDefault(from s in (
                            from s in list
                            where s.ConnectedPlayers < (int)(s.MaxConnections * 0.8f)
                            orderby s.Port
                            select s).OrderBy<OnlineServerInformation, int>((OnlineServerInformation s) => s.ConnectedPlayers)
                        select s);
                }
                if (foundServer == null)
                {
                    // With MaxServerLevels 2, each level is tried once; null comes back when both
                    // fail.
                    currentServerLevel = NetworkManager.GetNextServerLevel(currentServerLevel);
                }
                else
                {
                    break;
                }
            }
            serverInformation = foundServer;
        }
        return serverInformation;
    }

    private static int GetNextServerLevel(int currentServerLevel)
    {
        return (currentServerLevel != 0 ? 0 : 1);
    }

    /// <summary>
    /// While users over capacity stay below 0.3, servers whose name contains "dynamic" are skipped,
    /// emptiest first. Example: 20 users over 100 slots is 0.2; skipping one with 0 of 20 gives
    /// 20/80 = 0.25, and one with 2 of 20 gives 18/60 = 0.3, which stops. With no capacity, 0/0 is
    /// NaN, the test fails and nothing is skipped.
    /// </summary>
    private static List<OnlineServerInformation> GetServersToSkip()
    {
        List<OnlineServerInformation> onlineServerInformations = new List<OnlineServerInformation>();
        int onlineUsersCount = NetworkManager.OnlineUsersCount;
        int onlineServersCapacity = NetworkManager.OnlineServersCapacity;
        if ((float)onlineUsersCount / onlineServersCapacity < 0.3f)
        {
            List<OnlineServerInformation> list = (
                from s in NetworkManager.OnlineServers
                where s.Name.ToLower().Contains("dynamic")
                orderby s.Port
                select s).OrderBy<OnlineServerInformation, int>((OnlineServerInformation s) => s.ConnectedPlayers).ToList<OnlineServerInformation>();
            for (int i = 0; i < list.Count && (float)onlineUsersCount / onlineServersCapacity < 0.3f; i++)
            {
                OnlineServerInformation item = list[i];
                onlineUsersCount -= item.ConnectedPlayers;
                onlineServersCapacity -= item.MaxConnections;
                onlineServerInformations.Add(item);
            }
        }
        return onlineServerInformations;
    }

    private static int GetStartServerLevel()
    {
        // Pilots at SecondLieutenant or above start on level 1 (odd ports), others on level 0.
        return (Profile.Pilot.Rank >= Rank.SecondLieutenant ? 1 : 0);
    }

    private static void Init()
    {
        NetworkManager.LastErrors = new Stack<string>();
        UnityEngine.MasterServer.ipAddress = ServerAddress;
        UnityEngine.MasterServer.port = 23466;
        NetworkManager.LastClientIpAddress = string.Empty;
        // Performance testing without a pilot makes one and buys it a helicopter, so JoinGame has
        // a profile to play with.
        if (Options.PerformanceTesting && Profile.Pilot == null)
        {
            PilotHelper.CreateNewPilot("AutoPilot");
            ProfileHelicopterHelper.BuyHelicopter(HelicopterModelType.Md500, false);
        }
    }

    private static void InitializeChat()
    {
        lock (NetworkManager.chatToInit)
        {
            if (NetworkManager.chatToInit != null)
            {
                NetworkManager.InitializeChat(NetworkManager.chatToInit);
                NetworkManager.chatToInit = null;
            }
        }
    }

    /// <summary>
    /// After a known reply, the server list is refreshed and the profile is stored automatically
    /// once per run.
    /// </summary>
    private static void OnEndPingHandler(WwwRequest sender, string pingResult)
    {
        if (!NetworkManager.CheckPingCommands(pingResult))
        {
            NetworkManager.IsInternetAvailable = false;
            return;
        }
        NetworkManager.RefreshOnlineServers(null);
        if (!PlayerProfileHelper.IsProfileWasStoredThisRun)
        {
            PlayerProfileHelper.AutoStoreProfile();
        }
    }

    /// <summary>
    /// Takes the first server in the given order, then picks at random among all servers with the
    /// same player count. Ordered counts 0, 0, 0, 3 give one of the three empty servers; null input
    /// order gives null.
    /// </summary>
    private static OnlineServerInformation RandomFirstOrDefault(IEnumerable<OnlineServerInformation> servers)
    {
        OnlineServerInformation onlineServerInformation = servers.FirstOrDefault<OnlineServerInformation>();
        if (onlineServerInformation != null)
        {
            List<OnlineServerInformation> list = (
                from s in servers
                where s.ConnectedPlayers == onlineServerInformation.ConnectedPlayers
                select s).ToList<OnlineServerInformation>();
            if (list.Count > 1)
            {
                onlineServerInformation = list[UnityEngine.Random.Range(0, list.Count)];
            }
        }
        return onlineServerInformation;
    }
}

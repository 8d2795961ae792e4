/*
 * Reads startup arguments to decide whether the process runs as an unattended game server, then
 * drives that server each frame. Initialize fills the static settings from the arguments and must
 * run before Update. Update creates the online server once the network reports an explicit
 * not-started state and creation is possible, and once it reports started, it loads the game a
 * single time. RestartAutoServer returns to the menu and clears the loaded flag, so the next
 * started-server update loads the game again.
 */
using System;
using Irrelevant.Assets.Scripts.Utils;
using Irrelevant.Assets.Scripts.Utils.Network;
using UnityEngine;
using ComplexityDegree = Irrelevant.Assets.Scripts.Menu.ComplexityDegree;
using HelicopterModelType = Assets.Resources.Objects.Helicopters.Scripts.HelicopterModelType;

namespace Irrelevant.Assets.Scripts.Utils
{
    public static class AutoLoadedServer
    {
        private const int ServerStartPort = 10000;

        /// <summary>
        /// Set when the game has been loaded for the running server; it stops the game from being
        /// loaded again on every frame.
        /// </summary>
        private static bool isAutoGameLoaded;

        private static Level map;

        public static ComplexityDegree BotComplexityDegree { get; private set; }

        public static bool IsAutoLoadedServer { get; private set; }

        public static Level Map
        {
            get { return map; }
        }

        public static int ServerPort { get; private set; }

        public static Rank ServerRank { get; private set; }

        public static void ChangeMap()
        {
            map = LevelHelper.GetNewMap(map);
        }

        public static void Initialize()
        {
            // Only PC builds read arguments. Index 0 of GetCommandLineArgs is the executable
            // itself, so real values start at index 1.
            var commandLine = Version.IsPc ? Environment.GetCommandLineArgs() : new string[0];

            // Four or more entries mean server mode: server name, player limit and round stake
            // come from indexes 1 to 3. Convert.ToInt32 throws on text that is not a number.
            if (commandLine.Length >= 4)
            {
                Options.NewServerName = commandLine[1];
                Options.MaxPlayersWithoutServer = Convert.ToInt32(commandLine[2]);
                Options.RoundStake = Convert.ToInt32(commandLine[3]);

                IsAutoLoadedServer = true;
            }
            else if (commandLine.Length >= 2)
            {
                // Two or three entries on a Windows standalone player turn on performance testing
                // instead of server mode.
                if (Application.platform == RuntimePlatform.WindowsPlayer)
                {
                    Options.PerformanceTesting = true;
                }
            }

            if (!Options.PerformanceTesting)
            {
                // Optional arguments fall back to defaults when absent: complexity at index 4,
                // rank at 5, map at 7, port at 8 and game type at 9, and index 6 is not read. For
                // example, with 8 entries the map comes from index 7, while the port falls back to
                // 10000 and the game type to 0.
                BotComplexityDegree = (ComplexityDegree)(commandLine.Length >= 5 ? Convert.ToInt32(commandLine[4]) : 100);
                ServerRank = (Rank)(commandLine.Length >= 6 ? Convert.ToInt32(commandLine[5]) : 1);
                map = (Level)(commandLine.Length >= 8 ? Convert.ToInt32(commandLine[7]) : 1);
                ServerPort = commandLine.Length >= 9 ? Convert.ToInt32(commandLine[8]) : ServerStartPort;
                Options.GameType = (GameType)(commandLine.Length >= 10 ? Convert.ToInt32(commandLine[9]) : 0);

                if (IsAutoLoadedServer)
                {
                    // A profile without a pilot gets one, with a starter helicopter, so a pilot
                    // exists before the server is created.
                    if (Profile.Pilot == null)
                    {
                        PilotHelper.CreateNewPilot("AutoPilot");
                        ProfileHelicopterHelper.BuyHelicopter(HelicopterModelType.Md500, false);
                    }
                }
            }
            else
            {
                // Under performance testing, map, port and game type are not read from the
                // arguments, and bot difficulty and rank take fixed values.
                BotComplexityDegree = ComplexityDegree.Hard;
                ServerRank = Rank.BrigadierGeneral;
            }
        }

        public static void RestartAutoServer()
        {
            if (isAutoGameLoaded)
            {
                PlayerFactory.Instance.GoToMenu();
                isAutoGameLoaded = false;
            }
        }

        public static void Update()
        {
            if (IsAutoLoadedServer)
            {
                bool? isOnlineServerStarted = NetworkManager.IsOnlineServerStarted;

                // The nullable status is checked for an explicit false; a null value takes neither
                // branch.
                if (((isOnlineServerStarted.GetValueOrDefault() == false) & isOnlineServerStarted.HasValue))
                {
                    if (NetworkManager.CanCreateOnlineGame)
                    {
                        StartAutoServer();
                    }
                    else
                    {
                        // When creation is not possible, the availability check is requested, and
                        // Update repeats this on later frames until creation becomes possible.
                        NetworkManager.CheckInternetAvailability(15);
                    }
                }

                // Read again, so a status changed by the calls above is acted on in the same call.
                isOnlineServerStarted = NetworkManager.IsOnlineServerStarted;

                if (((isOnlineServerStarted.GetValueOrDefault() == true) & isOnlineServerStarted.HasValue))
                {
                    UpdateStartedAutoServer();
                }
            }
        }

        private static void DisableSound()
        {
            Profile.ProfileData.SoundVolume = 0;
        }

        private static void StartAutoGame()
        {
            if (Options.GameType != GameType.Chat)
            {
                PlayerFactory.Instance.LoadGame();
            }
            else
            {
                NetworkManager.InitializeChat(null);
            }
        }

        private static void StartAutoServer()
        {
            DisableSound();

            // The map comes from Options.SelectedLevel, which returns this class's Map in server
            // mode, so the map chosen by argument reaches the host data. Owner experience is the
            // minimum for ServerRank.
            var hostData = new ServerInformation
            {
                Name = Options.NewServerName,
                Map = Options.SelectedLevel,
                GameType = Options.GameType,
                RoundStake = Options.RoundStake,
                MaxConnections = Options.MaxPlayersWithoutServer,
                Password = Options.Password,
                OwnerExperience = RankHelper.GetMinExperienceForRank(ServerRank),
                GameTime = Options.GameTime
            };

            ServerInformation serverInformation = new OnlineServerInformation(hostData);
            NetworkManager.CreateServer(serverInformation);
        }

        private static void UpdateAutoGame()
        {
        }

        private static void UpdateStartedAutoServer()
        {
            if (!isAutoGameLoaded)
            {
                // The flag is set before loading, so later frames take the else branch instead of
                // loading again.
                isAutoGameLoaded = true;
                StartAutoGame();
            }
            else if (GameContent.Instance != null)
            {
                UpdateAutoGame();
            }
        }
    }
}

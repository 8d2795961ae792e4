using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using Assets.Scripts.World.Players.PilotData;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Online play between processes of the game on the loopback: the server stand-in (web and
    /// master server), dedicated servers started with their arguments, and clients started as a
    /// user starts the game. (In the Game collection: the low-fuel case changes a kept profile
    /// through the game's own code in this process.)
    /// </summary>
    [Collection("Game")]
    public class MultiplayerTests
    {
        /// <summary>From the main menu, once online: Multiplayer, Online (the quick match).</summary>
        private static readonly string[] QuickMatch = {"click MULTIPLAYER", "wait 5", "click Online"};

        [Fact]
        public void DedicatedServersRegisterUnderTheGamesNameAndTheGameServerLoadsAMapWithItsOwnHelicopterDrawingNothing()
        {
            using (var game = new PlayRun())
            using (var lobby = new PlayRun())
            using (var stand = new WebServerTests.GameServerRun(game))
            {
                stand.Point(lobby);
                using (var arena = game.Start(Dedicated("Arena", Port(0), GameType.DeathMatch)))
                using (var chat = lobby.Start(Dedicated("Lobby", Port(0), GameType.Chat)))
                {
                    arena.Do("wait 10");
                    chat.Do("wait 10");
                    stand.WaitFor(" host 'Arena' at 127.0.0.1:");
                    stand.WaitFor(" host 'Lobby' at 127.0.0.1:");
                    var arenaScreen = arena.Screen("wait 60", "where HelicopterAiBase(Clone)");
                    var chatScreen = chat.Screen("wait 60", "where GameContent");

                    Assert.NotEmpty(LevelTests.Places(arena.Output, "HelicopterAiBase(Clone)"));
                    Assert.Contains("guitexture", arenaScreen);
                    Assert.All(arenaScreen.Split('\n').Skip(1).Where(l => l.Length > 0), l => Assert.StartsWith("gui", l));
                    Assert.Empty(LevelTests.Places(chat.Output, "GameContent"));
                    Assert.Equal(1, chatScreen.Split('\n').Count(l => l.Length > 0));
                }
            }
        }

        [Fact]
        public void MenuChatJoinsTheChatHostShowsASentMessageOnTwoClientsMasksRudeWordsAndSendsNoEmptyMessage()
        {
            using (var host = new PlayRun())
            using (var a = new PlayRun())
            using (var b = new PlayRun())
            using (var stand = new WebServerTests.GameServerRun(host))
            {
                stand.Point(a);
                stand.Point(b);
                a.Run(NewPilot("Ace"));
                b.Run(NewPilot("Bob"));
                using (var chat = host.Start(Dedicated("Lobby", Port(0), GameType.Chat)))
                using (var first = a.Start())
                using (var second = b.Start())
                {
                    chat.Do("wait 10");
                    stand.WaitFor(" host 'Lobby'");
                    Until(second, "Tap to type");
                    second.Screen("click Tap to type", "wait 30");
                    Until(first, "Tap to type");
                    var empty = first.Screen("click Tap to type", "wait 30", "click Send", "wait 3");
                    var sent = first.Screen("type Hello pilots", "click Send", "wait 3");
                    var rude = first.Screen("wait 100", "type Hello hell", "click Send", "wait 3");
                    var shown = second.Screen("wait 30");

                    Assert.Contains("] Send\n", empty);
                    Assert.Contains("] Hello pilots\n", sent);
                    Assert.Contains("] Send 3\n", sent);
                    Assert.Contains("] Hello ****\n", rude);
                    Assert.Contains("] Send 60\n", rude);
                    Assert.Contains("] Hello pilots\n", shown);
                    Assert.Contains("] Hello ****\n", shown);
                    Assert.Equal(2, shown.Split('\n').Count(l => l.EndsWith("] Ace:")));
                }
            }
        }

        [Fact]
        public void QuickMatchSaysNoServerJoinsOneOfThePilotsRankLevelPreferringOneWithPlayersAndRefusesLowFuel()
        {
            using (var a = new PlayRun())
            using (var b = new PlayRun())
            using (var arena = new PlayRun())
            using (var dock = new PlayRun())
            using (var tower = new PlayRun())
            using (var stand = new WebServerTests.GameServerRun(a))
            {
                foreach (var run in new[] {b, arena, dock, tower})
                {
                    stand.Point(run);
                }
                a.Run(NewPilot("Ace"));
                b.Run(NewPilot("Bob"));
                // No server is listed: Online is greyed out, and the keyboard's choice of it says so.
                var none = a.Run("wait 100", "click MULTIPLAYER", "wait 5", "key UpArrow", "wait 5", "key RightArrow", "wait 5", "key Return", "wait 3", "screen");

                using (var arenaServer = arena.Start(Dedicated("Arena", Port(0), GameType.DeathMatch)))
                using (var dockServer = dock.Start(Dedicated("Dock", Port(0), GameType.DeathMatch)))
                using (var towerServer = tower.Start(Dedicated("Tower", Port(1), GameType.DeathMatch)))
                {
                    foreach (var server in new[] {arenaServer, dockServer, towerServer})
                    {
                        server.Do("wait 10");
                    }
                    foreach (var name in new[] {"Arena", "Dock", "Tower"})
                    {
                        stand.WaitFor(" host '" + name + "'");
                    }
                    string joined;
                    using (var first = a.Start())
                    {
                        var hud = Join(first, "Ace");
                        stand.WaitFor(" has 1 players");
                        joined = Regex.Match(stand.Output, "host '(\\w+)' has 1 players").Groups[1].Value;
                        var server = joined == "Arena" ? arenaServer : dockServer;
                        using (var second = b.Start())
                        {
                            Join(second, "Ace", "Bob");
                            stand.WaitFor("host '" + joined + "' has 2 players");
                            server.Screen("where HelicopterBase(Clone)");
                        }

                        Assert.Matches("(?m)^guitext \\[50,74 [^\\]]*\\] 0[0-5]:[0-5]\\d$", hud);
                        Assert.Equal(2, LevelTests.Places(server.Output, "HelicopterBase(Clone)").Count);
                    }
                    MenuTests.ChangePilot(a, delegate(PilotData pilot)
                        {
                            pilot.FuelLevel = 100;
                            pilot.LastFuelUpdateTime = DateTime.UtcNow;
                        });
                    var low = a.Run(Online(QuickMatch, "wait 3", "screen"));

                    Assert.Contains("Sorry. No servers available.", PlayRun.LastScreen(none));
                    Assert.NotEqual("Tower", joined);
                    Assert.Contains("You're out of fuel.", PlayRun.LastScreen(low));
                    Assert.DoesNotContain("ggui health", PlayRun.LastScreen(low));
                }
            }
        }

        [Fact]
        public void ARoundBringsHitsFragsChatAndStatisticsToEveryPeerAndEndsWithItsMoneyAndExperienceKept()
        {
            using (var host = new PlayRun())
            using (var a = new PlayRun())
            using (var b = new PlayRun())
            using (var stand = new WebServerTests.GameServerRun(host))
            {
                stand.Point(a);
                stand.Point(b);
                a.Run(NewPilot("Ace"));
                b.Run(NewPilot("Bob"));
                string statsA, statsB, chatB, resultA, resultB;
                // Bot level 0: the server's bot hardly moves (its arguments' bot level).
                var arguments = Dedicated("Arena", Port(0), GameType.DeathMatch);
                arguments[3] = "0";
                using (var server = host.Start(arguments))
                using (var first = a.Start())
                using (var second = b.Start())
                {
                    server.Do("wait 10");
                    stand.WaitFor(" host 'Arena'");
                    Join(first, "Ace");
                    Join(second, "Ace", "Bob");
                    // Bob flies to the middle of the map, away from the corners where the helicopters
                    // (the server's bot too) start; Ace flies up behind Bob and fires until Bob goes
                    // down; Bob's game goes on meanwhile.
                    second.Screen("place HelicopterBase(Clone) 0 200 50 0");
                    second.Do("wait 600");
                    first.Screen("place HelicopterBase(Clone) 0 200 0 0", "wait 60", "axis Bullet 1", "axis Rocket 1", "wait 200", "axis Bullet 0", "axis Rocket 0");
                    statsA = first.Screen("key Escape", "wait 3", "click STATISTICS", "wait 3");
                    first.Screen("click CHAT", "wait 3", "type Good fight", "click Send", "wait 3");
                    statsB = second.Screen("key Escape", "wait 3", "click STATISTICS", "wait 3");
                    // Send again once the wait after a message is over: the field is empty, so nothing is sent.
                    first.Screen("wait 100", "click Send", "wait 3");
                    chatB = second.Screen("click CHAT", "wait 3");
                    // The round runs to its end (the server's round time, 240 to 360 seconds).
                    first.Do("wait 12000");
                    resultB = second.Screen("wait 12000");
                    resultA = first.Screen("wait 1");
                    first.Do("click MAIN MENU", "wait 60");
                    first.Finish();
                }
                var menu = PlayRun.LastScreen(a.Run("wait 100", "screen"));

                foreach (var stats in new[] {statsA, statsB})
                {
                    Assert.Equal("1 0", Row(stats, "Ace"));
                    Assert.Equal("0 1", Row(stats, "Bob"));
                }
                Assert.Single(Regex.Matches(chatB, "^label .*\\] Ace: Good fight$", RegexOptions.Multiline));
                Assert.Equal(Row(resultA, "Bob"), Row(resultB, "Bob"));
                foreach (var result in new[] {resultA, resultB})
                {
                    Assert.Contains("] PLAY AGAIN\n", result);
                    Assert.Matches("\\] Experience\nlabel [^\n]*\\] [1-9][0-9,]*\n", result);
                }
                var silver = int.Parse(Regex.Match(resultA, "\\] Silver\nlabel [^\n]*\\] ([0-9,]+)\n").Groups[1].Value, NumberStyles.AllowThousands, CultureInfo.InvariantCulture);
                Assert.True(silver > 0, resultA);
                Assert.Contains(string.Format(CultureInfo.InvariantCulture, "] {0:N0}\n", 5000 + silver), menu);
            }
        }

        /// <summary>
        /// A client whose server says nothing for more than ten seconds pings it once a second: the
        /// ping goes to the server (not back into the client, which threw on it), and the client
        /// plays on once the server is back. (What the server answers is not told apart from its
        /// other traffic here.)
        /// </summary>
        [Fact]
        public void AClientPingsAQuietServerWithoutErrorAndPlaysOnWhenItIsBack()
        {
            using (var host = new PlayRun())
            using (var a = new PlayRun())
            using (var stand = new WebServerTests.GameServerRun(host))
            {
                stand.Point(a);
                a.Run(NewPilot("Ace"));
                using (var server = host.Start(Dedicated("Arena", Port(0), GameType.DeathMatch)))
                using (var first = a.Start())
                {
                    server.Do("wait 10");
                    stand.WaitFor(" host 'Arena'");
                    Join(first, "Ace");
                    // Fifteen seconds of the client's game while the server is held still.
                    server.Freeze(first, "wait 450");
                    var after = first.Screen("wait 300");

                    Assert.Contains("Textures/ggui web gun", after);
                    Assert.DoesNotContain("Exception", first.Output);
                }
            }
        }

        /// <summary>
        /// A client that asked for the server list while the master server was down asks again
        /// later: once the master server is up with a server on it, the quick match joins that server.
        /// </summary>
        [Fact]
        public void AfterTheMasterServerWasDownTheServerListRefreshesAndTheQuickMatchJoins()
        {
            int masterPort = Port(0);
            using (var host = new PlayRun())
            using (var a = new PlayRun())
            using (new WebServerTests.GameServerRun(a))
            {
                a.Settings["MASTER_SERVER"] = "127.0.0.1:" + masterPort;
                a.Run(NewPilot("Ace"));
                using (var first = a.Start())
                {
                    first.Screen("wait 3000");
                    using (var stand = new WebServerTests.GameServerRun(host, masterPort))
                    using (var server = host.Start(Dedicated("Arena", Port(0), GameType.DeathMatch)))
                    {
                        server.Do("wait 10");
                        stand.WaitFor(" host 'Arena'");
                        first.Screen("wait 450");
                        Join(first, "Ace");

                        stand.WaitFor("host 'Arena' has 1 players");
                    }
                }
            }
        }

        /// <summary>A first start that creates a pilot of that name and buys the first helicopter.</summary>
        private static string[] NewPilot(string name)
        {
            return StartTests.NewPilotWithHelicopter.Select(a => a == "type Ace" ? "type " + name : a).ToArray();
        }

        /// <summary>The actions once the game is online (its ping answered), then these.</summary>
        private static string[] Online(string[] actions, params string[] more)
        {
            return new[] {"wait 3000"}.Concat(actions).Concat(more).ToArray();
        }

        /// <summary>Goes online, takes the quick match and waits until the round's scores list the pilots.</summary>
        private static string Join(PlayRun.Running run, params string[] pilots)
        {
            Until(run, "players online");
            run.Screen(QuickMatch);
            return Until(run, pilots.Select(p => "^guitext .*\\] " + p + "$").ToArray());
        }

        /// <summary>Lets frames run until the screen matches each pattern (a line of it, for ^ and $).</summary>
        private static string Until(PlayRun.Running run, params string[] patterns)
        {
            for (int i = 0; i < 100; i++)
            {
                var screen = run.Screen("wait 30");
                if (patterns.All(p => Regex.IsMatch(screen, p, RegexOptions.Multiline)))
                {
                    return screen;
                }
            }
            throw new TimeoutException("the screen never matched " + string.Join(", ", patterns) + ": " + run.Output);
        }

        /// <summary>A pilot's frags and deaths in the statistics or the round's results.</summary>
        private static string Row(string screen, string pilot)
        {
            var row = Regex.Match(screen, "\\] " + pilot + "\nlabel [^\n]*\\] Frags\nlabel [^\n]*\\] (\\d+)\nlabel [^\n]*\\] Deaths\nlabel [^\n]*\\] (\\d+)\n");
            return row.Groups[1].Value + " " + row.Groups[2].Value;
        }

        /// <summary>A free loopback port of that parity (the quick match tells a server's rank level by it).</summary>
        private static int Port(int parity)
        {
            while (true)
            {
                int port = WebServerTests.GameServerRun.FreePort();
                port -= (port - parity) % 2;
                try
                {
                    var probe = new TcpListener(IPAddress.Loopback, port);
                    probe.Start();
                    probe.Stop();
                    return port;
                }
                catch (SocketException)
                {
                }
            }
        }

        /// <summary>
        /// A dedicated server's arguments (AutoLoadedServer): name, max players, stake, bot level,
        /// rank, -, map, port, game type.
        /// </summary>
        private static string[] Dedicated(string name, int port, GameType type)
        {
            return new[] {name, "7", "1000", "100", "1", "-", "1", port.ToString(CultureInfo.InvariantCulture), ((int) type).ToString(CultureInfo.InvariantCulture)};
        }
    }
}

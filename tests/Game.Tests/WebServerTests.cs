/*
 * Runs the game against a separate server process on free loopback ports and checks what the
 * screens show online and offline. GameServerRun picks the ports and writes them into the
 * PlayRun's settings before any Run. It then starts the server and blocks until the server reports
 * its master server listening; disposing it kills the process. The tests wait long enough for the
 * ping, then read screens as the start tests do, and Rows reduces the top-score table to its
 * places and names.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

namespace Game.Tests
{
    /// <summary>The game with its web server stand-in (stubs/GameServer): the ping, the profile store and restore, the top scores.</summary>
    public class WebServerTests
    {
        /// <summary>Long enough for the game's ping thread to send its ping.</summary>
        private const string WaitForPing = "wait 3000";

        [Fact]
        public void ThePingMakesTheGameOnlineAndTheTopScoresButtonOpensItsScreenOnlyThen()
        {
            using (var play = new PlayRun())
            {
                string online;
                // Only the first two runs have the server; the settings still point at its address
                // afterwards, so the third run finds nothing listening and stays offline.
                using (new GameServerRun(play))
                {
                    play.Run(StartTests.NewPilotWithHelicopter);
                    online = play.Run(WaitForPing, "click STATISTICS", "wait 30", "screen");
                }

                var offline = play.Run(WaitForPing, "click STATISTICS", "wait 30", "screen");

                // The marker text must appear in the online output and be missing from the offline
                // one.
                Assert.Contains("StoreKitBinding.StartSysMes", online);
                Assert.Contains("] Name\n", PlayRun.LastScreen(online));
                Assert.DoesNotContain("StoreKitBinding.StartSysMes", offline);
                Assert.DoesNotContain("] Name\n", PlayRun.LastScreen(offline));
                // Offline, STATISTICS must leave the main menu in place.
                Assert.Contains("] PROFILE\n", PlayRun.LastScreen(offline));
            }
        }

        [Fact]
        public void AStoredProfileIsRestoredOnTheSameDeviceAtOnceWithoutPilotsAndThroughItsButton()
        {
            // The usings dispose in reverse order, so the server process is killed before the
            // PlayRun folder is deleted.
            using (var play = new PlayRun())
            using (new GameServerRun(play))
            {
                play.Run(StartTests.NewPilotWithHelicopter);
                var stored = play.Run(WaitForPing, "click PROFILE", "wait 30", "click Save", "click Yes", "wait 30", "screen");
                // A new, empty prefs file in the same folder makes the next run a first start on
                // the same device.
                play.Settings["PLAYER_PREFS"] = Path.Combine(Path.GetDirectoryName(play.PrefsFile), "new.txt");

                var output = play.Run(
                    WaitForPing, "screen", "click BACK", "wait 30", "click PROFILE", "wait 30", "click Load", "screen", "click Yes", "wait 30", "screen");

                Assert.Contains("Saved successfully.", PlayRun.LastScreen(stored));
                var screens = output.Split(new[] {"--- screen"}, StringSplitOptions.None);
                // The restored pilot and its values are on the first screen right after boot,
                // before any pilot was created.
                Assert.Contains("] Ace\n", screens[1]);
                Assert.Contains("] 5,000\n", screens[1]);
                Assert.Contains("Would you like to restore profiles?", screens[2]);
                Assert.Contains("] Done.\n", screens[3]);
                Assert.Contains("] Ace\n", screens[3]);
            }
        }

        [Fact]
        public void TopScoresListThePilotsOfTwoDevicesInTheOrderOfTheChosenKeyWithTheOwnRow()
        {
            using (var play = new PlayRun())
            using (var server = new GameServerRun(play))
            {
                // Pilots who have flown, as the other device stores them (no flight can be made here yet).
                server.Post(
                    "UpdateProfile.ashx?id=phone-b&device=IPhone4",
                    "<profile><pilots><pilot name=\"Bee\" fsec=\"7200\" fob=\"2\" /><pilot name=\"Cid\" fsec=\"3600\" fob=\"30\" /></pilots></profile>");
                play.Settings["PLATFORM"] = "IPhonePlayer";
                play.Settings["DEVICE_ID"] = "phone-a";
                // DEVICE_ID gives this run a device other than the posted one, so the table mixes
                // both devices.
                play.Run("wait 100", "click Enter pilot", "type Ace", "click Create", "wait 30", "click BUY", "click Yes", "wait 30", "click No", "wait 10");

                var output = play.Run(WaitForPing, "click STATISTICS", "wait 30", "screen", "click Offline", "wait 30", "screen");

                var screens = output.Split(new[] {"--- screen"}, StringSplitOptions.None);
                // Ace has flown nothing and comes third; its own row repeats "3. Ace" below the
                // table.
                Assert.Equal("1. Bee 2. Cid 3. Ace 3. Ace", Rows(screens[1]));
                // Fewer than ten rows: the first stands at the top of the list, under the header.
                Assert.Matches(@"label \[\d+,136 \d+x\d+\] 1\.\n", screens[1]);
                Assert.Equal("1. Cid 2. Bee 3. Ace 3. Ace", Rows(screens[2]));
            }
        }

        /// <summary>The places and names of the table's rows, then of the own row under it.</summary>
        private static string Rows(string screen)
        {
            // IndexOf gives -1 when the header is missing, and Substring then throws, so a screen
            // without the table fails here.
            var table = screen.Substring(screen.IndexOf("] Name\n", StringComparison.Ordinal));
            // Multiline anchors keep only labels whose whole text is a place such as "1." or one
            // of the three names, taken in the order they were printed.
            return string.Join(" ", Regex.Matches(table, @"^label \[[^\]]*\] (\d+\.|Ace|Bee|Cid)$", RegexOptions.Multiline).Cast<Match>().Select(m => m.Groups[1].Value));
        }

        /// <summary>The server stand-in (web and master server), started on free loopback ports that the game is pointed at.</summary>
        internal sealed class GameServerRun : IDisposable
        {
            private readonly Process process;

            private readonly string address;

            private readonly int masterPort;

            private readonly StringBuilder output = new StringBuilder();

            public GameServerRun(PlayRun play, int masterPort = 0)
            {
                // A caller's master port is kept, and 0 or a negative value draws a free one; the
                // web port is always drawn fresh.
                this.masterPort = masterPort > 0 ? masterPort : FreePort();
                int port = FreePort();
                address = "http://127.0.0.1:" + port + "/";
                // The play settings are written before the server starts, so any later Run of that
                // PlayRun reaches this server.
                Point(play);

                var info = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "GameServer.dll"))
                    {
                        RedirectStandardOutput = true,
                        UseShellExecute = false
                    };
                info.Environment["WEB_PORT"] = port.ToString();
                info.Environment["MASTER_PORT"] = this.masterPort.ToString();
                process = new Process {StartInfo = info};
                // At the end of the stream e.Data is null, and AppendLine then adds an empty line.
                process.OutputDataReceived += delegate(object sender, DataReceivedEventArgs e)
                    {
                        lock (output)
                        {
                            output.AppendLine(e.Data);
                        }
                    };
                process.Start();
                // Asynchronous reading can only begin once the process has started.
                process.BeginOutputReadLine();
                // The constructor returns only after the server has printed its ready text, and it
                // fails after 60 seconds otherwise.
                WaitFor("master server listening");
            }

            /// <summary>What the server has printed so far.</summary>
            public string Output
            {
                get
                {
                    lock (output)
                    {
                        return output.ToString();
                    }
                }
            }

            /// <summary>Points another run of the game at this server.</summary>
            public void Point(PlayRun play)
            {
                play.Settings["GAME_WEB_SERVER"] = address;
                play.Settings["MASTER_SERVER"] = "127.0.0.1:" + masterPort;
            }

            /// <summary>Waits until the server has printed the text.</summary>
            public void WaitFor(string text)
            {
                var until = DateTime.UtcNow.AddSeconds(60);
                while (true)
                {
                    if (Output.Contains(text))
                    {
                        return;
                    }
                    // The failure message carries the server's output so far, and polling goes on
                    // every 50 ms until the deadline.
                    Assert.True(DateTime.UtcNow < until, "the server stand-in did not print " + text + ": " + Output);
                    Thread.Sleep(50);
                }
            }

            public static int FreePort()
            {
                // Port 0 lets the system assign an unused port, which is read back and then
                // released for the server to bind.
                var probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                int port = ((IPEndPoint) probe.LocalEndpoint).Port;
                probe.Stop();
                return port;
            }

            public void Post(string path, string body)
            {
                using (var client = new HttpClient())
                {
                    // The reply body must be exactly SUCCESS, and .Result blocks until it arrives.
                    Assert.Equal("SUCCESS", client.PostAsync(address + path, new StringContent(body, Encoding.UTF8)).Result.Content.ReadAsStringAsync().Result);
                }
            }

            public void Dispose()
            {
                // The server is killed and waited for before the Process object is released.
                process.Kill();
                process.WaitForExit();
                process.Dispose();
            }
        }
    }
}

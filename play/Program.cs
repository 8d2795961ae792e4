using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Threading;
using UnityEngine;
using UnityEngine.Hosting;

namespace Play
{
    /// <summary>
    /// The start: builds the boot scene, runs frames (paced to real time unless PACED=0, when they run
    /// only as the actions need them, except in a network game, which goes on with its peers) and
    /// takes the user's actions from standard input, one a line:
    ///   click TEXT | click X Y | drag X1 Y1 X2 Y2 [FRAMES] | type TEXT | key KEYCODE | hold KEYCODE FRAMES
    ///   axis NAME VALUE | tilt X Y Z | wait FRAMES | screen | where NAME | place[all] NAME X Y Z [HEADING] | quit
    /// The game's own command-line arguments pass through to it.
    /// </summary>
    public static class Program
    {
        private const double FrameSeconds = 1.0 / 30;

        public static int Main(string[] args)
        {
            bool paced = Environment.GetEnvironmentVariable("PACED") != "0";
            var lines = new BlockingCollection<string>();
            var reader = new Thread(delegate()
                {
                    string line;
                    while ((line = Console.ReadLine()) != null)
                    {
                        lines.Add(line);
                    }
                    lines.CompleteAdding();
                });
            reader.IsBackground = true;
            reader.Start();

            Scenes.Start();
            var clock = Stopwatch.StartNew();
            long frames = 0;
            int waiting = 0;
            while (!Host.QuitRequested)
            {
                string line = null;
                if (waiting == 0 && (paced || NetworkTraffic.Connected ? lines.TryTake(out line) : lines.TryTake(out line, Timeout.Infinite)))
                {
                    waiting = Perform(line);
                    continue;
                }
                if (waiting == 0 && lines.IsCompleted)
                {
                    break;
                }
                if (!paced)
                {
                    // Unpaced frames take no real time: a web request's answer is awaited before the
                    // next, and a network game's peers are kept in step (a frame waits for theirs).
                    WebTraffic.WaitForReplies(TimeSpan.FromSeconds(20));
                    NetworkTraffic.WaitForPeers(TimeSpan.FromSeconds(FrameSeconds));
                }
                Host.Frame();
                if (waiting > 0)
                {
                    waiting--;
                }
                if (paced)
                {
                    frames++;
                    var ahead = TimeSpan.FromSeconds(frames * FrameSeconds) - clock.Elapsed;
                    if (ahead > TimeSpan.Zero)
                    {
                        Thread.Sleep(ahead);
                    }
                }
            }
            if (!Host.QuitRequested)
            {
                Application.Quit();
                Host.Frame();
            }
            // As the engine's player does at quit, threads the game started end with it.
            Environment.Exit(0);
            return 0;
        }

        /// <summary>Carries out one action; returns the number of frames to wait before the next.</summary>
        public static int Perform(string line)
        {
            var parts = line.Trim().Split(new[] {' '}, 2);
            string verb = parts[0].ToLowerInvariant();
            string rest = parts.Length > 1 ? parts[1] : string.Empty;
            var numbers = rest.Split(new[] {' '}, StringSplitOptions.RemoveEmptyEntries);
            switch (verb)
            {
                case "":
                    return 0;
                case "click":
                    float x, y;
                    if (numbers.Length == 2 && Number(numbers[0], out x) && Number(numbers[1], out y))
                    {
                        Actions.ClickAt(x, y);
                    }
                    else
                    {
                        Actions.Click(rest);
                    }
                    return 0;
                case "drag":
                    Actions.Drag(Float(numbers[0]), Float(numbers[1]), Float(numbers[2]), Float(numbers[3]), numbers.Length > 4 ? int.Parse(numbers[4]) : 10);
                    return 0;
                case "type":
                    Actions.Type(rest);
                    return 0;
                case "key":
                    Actions.Key(Actions.ParseKey(rest));
                    return 0;
                case "hold":
                    Actions.HoldKey(Actions.ParseKey(numbers[0]), int.Parse(numbers[1]));
                    return 0;
                case "axis":
                    Actions.Axis(numbers[0], Float(numbers[1]));
                    return 0;
                case "tilt":
                    Actions.Tilt(Float(numbers[0]), Float(numbers[1]), Float(numbers[2]));
                    return 0;
                case "wait":
                    return int.Parse(rest);
                case "where":
                    foreach (var transform in Named(rest))
                    {
                        var p = transform.position;
                        Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "where {0}: position {1:0.0} {2:0.0} {3:0.0}, heading {4:0}", rest, p.x, p.y, p.z, transform.eulerAngles.y));
                    }
                    return 0;
                case "place":
                case "placeall":
                    // Moves (and turns) the first object of that name, or all of them, as a player's hands would.
                    var at = numbers.Skip(1).Select(Float).ToArray();
                    foreach (var placed in Named(numbers[0]).Take(verb == "place" ? 1 : int.MaxValue))
                    {
                        placed.position = new Vector3(at[0], at[1], at[2]);
                        if (at.Length > 3)
                        {
                            placed.rotation = Quaternion.Euler(0, at[3], 0);
                        }
                    }
                    Host.Frame();
                    return 0;
                case "screen":
                    Console.WriteLine("--- screen, frame " + Host.FrameCount);
                    Console.Write(Screenshot.Text());
                    Console.WriteLine("--- end");
                    return 0;
                case "quit":
                    Application.Quit();
                    Host.Frame();
                    return 0;
                default:
                    Console.WriteLine("unknown action: " + line);
                    return 0;
            }
        }

        /// <summary>The objects of that name; in a network game the player's own before other peers' copies.</summary>
        private static IEnumerable<Transform> Named(string name)
        {
            return UnityEngine.Object.FindObjectsOfType(typeof (Transform)).Cast<Transform>()
                .Where(t => t.name == name)
                .OrderBy(t => t.networkView != null && !t.networkView.isMine);
        }

        private static bool Number(string text, out float value)
        {
            return float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
        }

        private static float Float(string text)
        {
            return float.Parse(text, CultureInfo.InvariantCulture);
        }
    }
}

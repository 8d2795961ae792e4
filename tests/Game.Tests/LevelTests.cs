/*
 * Drives the game through PlayRun scripts of text actions and checks the text it writes back:
 * screen dumps that follow "--- screen" markers, and `where` lines giving an object's position and
 * heading. Menu paths are kept as action arrays and joined by Play; Places turns `where` lines
 * into numbers. Each test first runs StartTests.NewPilotWithHelicopter in its own PlayRun, then
 * one or more level scripts in that same run, and reads the output of each with string and regex
 * checks.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Game.Tests
{
    /// <summary>Levels: free fly, flying, fighting, the pause menu, the statistics kept after a flight.</summary>
    public class LevelTests
    {
        /// <summary>From the main menu: Multiplayer, Offline (free fly), past the loading screen.</summary>
        public static readonly string[] FreeFly =
            {
                "wait 100", "click MULTIPLAYER", "wait 5", "click Offline", "wait 30", "click TO CONTINUE", "wait 10"
            };

        /// <summary>From the main menu: the Dogfight mission at its easy level, past the loading screen.</summary>
        public static readonly string[] DogFight =
            {
                "wait 100", "click MISSIONS", "wait 30", "click DOGFIGHT", "wait 5", "click Easy", "wait 5", "click PLAY", "wait 40", "click TO CONTINUE", "wait 10"
            };

        /// <summary>From the main menu: the Firing (targets) mission at its easy level, past the loading screen.</summary>
        public static readonly string[] Firing =
            {
                "wait 100", "click MISSIONS", "wait 30", "click FIRING", "wait 5", "click Easy", "wait 5", "click PLAY", "wait 40", "click TO CONTINUE", "wait 10"
            };

        /// <summary>
        /// Flattens the parts, in order, into one script; no parts gives an empty script.
        /// </summary>
        private static string[] Play(params string[][] parts)
        {
            return parts.SelectMany(p => p).ToArray();
        }

        /// <summary>The x, y, z and heading of each `where` line for that object, in order.</summary>
        internal static List<float[]> Places(string output, string name)
        {
            // The name is escaped because object names such as "heli_md500(Clone)" contain
            // parentheses. Invariant culture reads "1900.5" the same on any machine, and a value
            // that is not a float throws. For example, "where X: position 1 2 3, heading 90" gives
            // [1, 2, 3, 90].
            return Regex.Matches(output, "where " + Regex.Escape(name) + @": position (\S+) (\S+) (\S+), heading (\S+)")
                .Cast<Match>()
                .Select(m => Enumerable.Range(1, 4).Select(i => float.Parse(m.Groups[i].Value, CultureInfo.InvariantCulture)).ToArray())
                .ToList();
        }

        [Fact]
        public void FreeFlyPutsThePilotsHelicopterInTheLevelWithItsHud()
        {
            using (var play = new PlayRun())
            {
                play.Run(StartTests.NewPilotWithHelicopter);

                // Take(5) stops after "wait 30", before the continue click, so the first screen
                // shows the loading screen and the second shows the level.
                var output = play.Run(Play(FreeFly.Take(5).ToArray(), new[] {"screen", "click CLICK TO CONTINUE", "wait 10", "screen", "where heli_md500(Clone)"}));

                // IndexOf finds the first "--- end", so only the loading screen's dump is
                // searched; without that marker, Substring throws.
                Assert.Contains("CLICK TO CONTINUE", output.Substring(0, output.IndexOf("--- end")));
                var hud = PlayRun.LastScreen(output);
                Assert.Contains("] 190\n", hud);
                Assert.Contains("] Ace\n", hud);
                // At least one `where` line means the helicopter was found in the level.
                Assert.NotEmpty(Places(output, "heli_md500(Clone)"));
            }
        }

        [Fact]
        public void AxesFlyAndTurnTheHelicopterWithinTheMapLimitsAndTheStickFliesItOnAnIPhone()
        {
            using (var play = new PlayRun())
            {
                play.Run(StartTests.NewPilotWithHelicopter);

                // Starts at x 1900 with heading 90 and holds Forward for 150 frames, then turns
                // for 30; Places indexes 0, 1 and 2 are the positions before, after the move and
                // after the turn.
                var output = play.Run(Play(FreeFly, new[]
                    {
                        "place HelicopterBase(Clone) 1900 200 0 90", "where HelicopterBase(Clone)", "axis Forward 1", "wait 150", "where HelicopterBase(Clone)",
                        "axis Forward 0", "axis Rotation 1", "wait 30", "where HelicopterBase(Clone)"
                    }));

                var places = Places(output, "HelicopterBase(Clone)");
                // More than 50 units of travel, yet x stays at 2000 or below, the map's limit.
                Assert.True(places[1][0] > 1950 && places[1][0] <= 2000, output);
                // Index 3 is the heading, so the Rotation axis must change it.
                Assert.NotEqual(places[1][3], places[2][3]);

                play.Settings["PLATFORM"] = "IPhonePlayer";
                // Skip(1) drops FreeFly's "wait 100" for a shorter "wait 30"; the drag from (160,
                // 487) to (160, 420) works the on-screen stick.
                output = play.Run(Play(new[] {"wait 30"}, FreeFly.Skip(1).ToArray(), new[]
                    {
                        "place HelicopterBase(Clone) 0 200 0 0", "where HelicopterBase(Clone)", "drag 160 487 160 420 60", "where HelicopterBase(Clone)"
                    }));

                places = Places(output, "HelicopterBase(Clone)");
                // Index 1 is y, so the stick must have raised the helicopter by more than 5.
                Assert.True(places[1][1] > places[0][1] + 5, output);
            }
        }

        [Fact]
        public void AFlightOnAnIPhoneDrainsTheFuelByItsSeconds()
        {
            using (var play = new PlayRun())
            {
                play.Run(StartTests.NewPilotWithHelicopter);
                play.Settings["PLATFORM"] = "IPhonePlayer";

                // Twenty seconds of flight (the helicopter counts them ten at a time).
                play.Run(Play(new[] {"wait 30"}, FreeFly.Skip(1).ToArray(), new[] {"wait 620", "quit"}));
                // The wait lets the menu come up after quit before the screen is taken.
                var menu = play.Run("wait 30", "screen");

                Assert.Contains("] 0h 19m\n", PlayRun.LastScreen(menu));
                // The fuel is read back from the kept pilot, not from the screen.
                Assert.Equal(1180, MenuTests.Pilot(play).FuelLevel);
            }
        }

        [Fact]
        public void ShotsCostAmmoAndHitALockedTargetTakesTheGuidedMissileFlaresFlyAndPickupsRefill()
        {
            using (var play = new PlayRun())
            {
                play.Run(StartTests.NewPilotWithHelicopter);
                var aim = new List<string> {"place HelicopterBase(Clone) 0 200 0 0"};
                // Moving the AI helicopter to 150 units ahead every 10 frames, 14 times, keeps it
                // in front long enough for a lock.
                for (int i = 0; i < 14; i++)
                {
                    aim.Add("place HelicopterAiBase(Clone) 0 200 150 0");
                    aim.Add("wait 10");
                }

                var output = play.Run(Play(DogFight, aim.ToArray(), new[]
                    {
                        "axis AutoRocket 1", "wait 5", "axis AutoRocket 0", "axis Bullet 1", "axis Rocket 1", "wait 30", "axis Bullet 0", "axis Rocket 0", "screen",
                        "hold X 3", "where IRCM(Clone)", "place HelicopterBase(Clone) 0 120 200", "wait 5", "screen"
                    }));

                // LastIndexOf cuts off the final screen (after the pickup), so these checks see
                // the counters just after firing.
                var fired = output.Substring(0, output.LastIndexOf("--- screen"));
                Assert.Contains("[903,480 21x17] 174\n", fired);
                Assert.Contains("[903,540 14x17] 33\n", fired);
                Assert.Contains("[903,600 7x17] 2\n", fired);
                Assert.NotEmpty(Places(output, "IRCM(Clone)"));
                // The row at 903,480 that fell to 174 reads 190 again after flying to 0 120 200.
                Assert.Contains("[903,480 21x17] 190\n", PlayRun.LastScreen(output));
            }
        }

        [Fact]
        public void EscapePausesResumeGoesOnRestartReloadsTheMissionAndMainMenuGoesBack()
        {
            using (var play = new PlayRun())
            {
                play.Run(StartTests.NewPilotWithHelicopter);

                // This DogFight path has no "click Easy", unlike the DogFight array.
                var output = play.Run(
                    "wait 100", "click MISSIONS", "wait 30", "click DOGFIGHT", "wait 5", "click PLAY", "wait 40", "click CLICK TO CONTINUE", "wait 30",
                    "key Escape", "wait 5", "screen", "click RESUME", "wait 5", "screen",
                    "key Escape", "wait 5", "click RESTART", "wait 40", "screen", "click CLICK TO CONTINUE", "wait 10",
                    "key Escape", "wait 5", "click MAIN MENU", "wait 60", "screen");

                // Index 0 is the output before the first screen, so 1 is the pause menu, 2 after
                // RESUME, 3 after RESTART and 4 the main menu.
                var screens = output.Split(new[] {"--- screen"}, System.StringSplitOptions.None);
                Assert.Contains("] RESUME\n", screens[1]);
                Assert.Contains("] Horizontal sensitivity\n", screens[1]);
                Assert.DoesNotContain("] RESUME\n", screens[2]);
                Assert.Contains("CLICK TO CONTINUE", screens[3]);
                Assert.Contains("] MULTIPLAYER\n", screens[4]);
            }
        }

        [Fact]
        public void FlightTimeShotsAndHitsAreKeptInTheProfile()
        {
            using (var play = new PlayRun())
            {
                play.Run(StartTests.NewPilotWithHelicopter);
                // Fires for 20 frames from a set place and flies on for 1800 frames before leaving
                // through the pause menu, so the profile gets flight time and shots.
                play.Run(Play(Firing, new[]
                    {
                        "place HelicopterBase(Clone) -250 150 640 0", "wait 30", "axis Bullet 1", "wait 20", "axis Bullet 0", "wait 1800",
                        "key Escape", "wait 5", "click MAIN MENU", "wait 60"
                    }));

                var profile = PlayRun.LastScreen(play.Run("wait 100", "click PROFILE", "wait 30", "screen"));

                Assert.Contains("] 0:01\n", profile);
                // Matching from the "Bullet accuracy" label takes the first percentage after it; a
                // leading digit of 1 to 9 means at least one hit.
                Assert.Matches(@"\] [1-9][0-9.]*%\n", profile.Substring(profile.IndexOf("Bullet accuracy")));
            }
        }
    }
}

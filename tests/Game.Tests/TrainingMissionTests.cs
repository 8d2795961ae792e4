/*
 * Plays the tutorial and training missions with scripted action lines and checks the printed
 * screens, log texts in order, and the pilot profile that is saved. Most tests run play in child
 * processes through PlayRun.Run. Those tests first run StartTests.NewPilotWithHelicopter in the
 * same PlayRun, whose shared prefs file carries that pilot into the mission run, and
 * MenuTests.Pilot then reads the profile back. Helpers build the action lists: Mission opens a
 * mission from the main menu, Hold presses an axis for some frames, and Through flies through a
 * ring. FireAtBot and FiveKills repeat "place" lines to keep the bot fixed in front while firing.
 * One test boots a second game in this process inside its own AssemblyLoadContext and drives it by
 * reflection.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Loader;
using System.Text.RegularExpressions;
using Assets.Scripts.World.Players.PilotData;
using Irrelevant.Assets.Scripts.Menu;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The tutorial and the training missions from the start: each played to its win (and a loss),
    /// the result screen, its buttons, and what the profile keeps. Where flying there by keys would
    /// take too long, the run places the helicopters as a player's hands would.
    /// </summary>
    [Collection("Game")]
    public class TrainingMissionTests
    {
        /// <summary>
        /// These are the scene names of the player's and the bot's helicopter instances, which
        /// "place" actions use to pick the object to move.
        /// </summary>
        private const string Me = "HelicopterBase(Clone)";

        private const string Bot = "HelicopterAiBase(Clone)";

        /// <summary>From the main menu: the campaign screen, that mission at its easy level, past the loading screen.</summary>
        private static string[] Mission(string name)
        {
            // Opens a mission by its button label at the Easy level. The waits let each screen
            // appear, and TO CONTINUE dismisses the loading screen.
            return new[] {"wait 100", "click MISSIONS", "wait 30", "click " + name, "wait 5", "click Easy", "wait 5", "click PLAY", "wait 40", "click TO CONTINUE", "wait 10"};
        }

        /// <summary>Holds an axis for a number of frames.</summary>
        private static string[] Hold(string axis, int value, int frames)
        {
            // The axis is set back to 0 at the end so the next actions start with it released. For
            // example, Hold("Vertical", 1, 60) gives "axis Vertical 1", "wait 60", "axis Vertical
            // 0".
            return new[] {"axis " + axis + " " + value, "wait " + frames, "axis " + axis + " 0"};
        }

        /// <summary>Places the helicopter 40 units before a ring, facing through it, and flies on through.</summary>
        private static string[] Through(float x, float y, float z, float heading)
        {
            // The start point is 40 units back along the heading, with 0 pointing to +z and 90 to
            // +x. For example, Through(-290, 150, 1000, -10) places the helicopter at x = -290 +
            // 40·sin 10° = -283.1 and z = 1000 - 40·cos 10° = 960.6. InvariantCulture keeps the
            // decimal point a dot on any machine.
            double turn = heading * Math.PI / 180;
            return new[]
                {
                    string.Format(CultureInfo.InvariantCulture, "place {0} {1:0.0} {2} {3:0.0} {4}", Me, x - 40 * Math.Sin(turn), y, z - 40 * Math.Cos(turn), heading),
                    "axis Forward 1", "wait 60", "axis Forward 0"
                };
        }

        /// <summary>
        /// Keeps the bot 60 units ahead, side on, for 40 frames (the camera settles), then fires that
        /// weapon for 80 more: the game scatters each shot within 5 units of the aim, so that only
        /// about half the rockets strike even the bot's long side.
        /// </summary>
        private static IEnumerable<string> FireAtBot(string weapon)
        {
            // The player sits at z -380 with heading 180, facing -z, and the bot sits at z -440
            // with heading 90. That puts the bot 60 units ahead and side on. Re-placing both at
            // every step keeps them still: 20 pairs before firing and 40 pairs while firing.
            var hands = new[] {"place " + Me + " -340 150 -380 180", "place " + Bot + " -340 150 -440 90"};
            var aimed = Enumerable.Repeat(hands, 20).SelectMany(h => h);
            return aimed.Concat(new[] {"axis " + weapon + " 1"}).Concat(Enumerable.Repeat(hands, 40).SelectMany(h => h)).Concat(new[] {"axis " + weapon + " 0", "screen"});
        }

        /// <summary>
        /// Each search starts at the index where the previous text was found, so the texts must
        /// appear in this order. A text listed twice back to back can match the same place.
        /// </summary>
        private static void InOrder(string output, params string[] texts)
        {
            int at = 0;
            foreach (var text in texts)
            {
                at = output.IndexOf(text, at, StringComparison.Ordinal);
                Assert.True(at >= 0, text + " missing in order:\n" + output);
            }
        }

        /// <summary>
        /// Counts a completion at the given level or at any higher value of the enum. It is false
        /// when the pilot has no completed missions.
        /// </summary>
        private static bool Completed(PilotData pilot, string key, ComplexityDegree level)
        {
            return pilot.CompletedMissions.Any(m => m.MissionKey == key && m.CompletedAtComplexityLevel >= level);
        }

        [Fact]
        public void TheTutorialOfferedAtTheFirstStartTeachesEachStepThenPaysItsReward()
        {
            using (var play = new PlayRun())
            {
                // A fresh PlayRun has no saved pilot, so this is a first start: create Ace, buy
                // the helicopter, and answer Yes to the tutorial offer.
                var actions = new List<string> {"wait 100", "type Ace", "click Create", "wait 30", "click BUY", "click Yes", "wait 30", "click Yes", "wait 40", "click TO CONTINUE", "wait 10", "screen"};
                foreach (var axis in new[] {"Vertical", "Horizontal", "Forward", "Rotation"})
                {
                    // Each axis is held one way for 60 frames, then the other way for 60 frames.
                    // Rotation starts at -1; the other axes start at 1.
                    int first = axis == "Rotation" ? -1 : 1;
                    actions.AddRange(Hold(axis, first, 60).Concat(Hold(axis, -first, 60)).Concat(new[] {"wait 5", "screen"}));
                }
                // The key holds and presses answer the tutorial's next steps, and each group ends
                // with a screen.
                actions.AddRange(new[] {"hold N 3", "wait 5", "screen", "key C", "wait 5", "key C", "wait 5", "hold Q 45", "wait 5", "screen"});
                foreach (var pack in new[] {300, 50})
                {
                    // Starts at z 300 and then at z 50, facing -z, and flies 40 frames each time.
                    // These are the bullet pack and missile pack steps that the expected texts
                    // name.
                    actions.AddRange(new[] {"place " + Me + " -340 150 " + pack + " 180", "axis Forward 1", "wait 40", "axis Forward 0", "screen"});
                }
                actions.AddRange(FireAtBot("Bullet").Concat(FireAtBot("Rocket")).Concat(FireAtBot("AutoRocket")));
                // N, then X held for 5 frames, and a 200-frame wait cover the heat-trap step. The
                // last placement flies from z -700 for the repair kit, then waits for the result.
                actions.AddRange(new[] {"hold N 3", "wait 5", "hold X 5", "wait 200", "screen"});
                actions.AddRange(new[] {"place " + Me + " -340 150 -700 180", "axis Forward 1", "wait 40", "axis Forward 0", "wait 100", "screen"});

                var output = play.Run(actions.ToArray());

                InOrder(output, "To move up, scroll the mouse wheel", "To fly forward, use", "Now practice to control helicopter on your own", "switch to first person view",
                        "Collect chain gun bullet pack", "Collect missile pack", "Fire at enemy helicopter from chain gun", "] Fire rockets.", "self-guided missile auto-aims",
                        "Use heat traps for protection", "collect the repair kit", "] MISSION COMPLETED\n", "] 5,000 silver   XP 2,000\n");
                // This reads the profile the run saved. Money of 10,000 is the 5,000 left after
                // the helicopter plus the 5,000 reward, and 2,000 is the tutorial's XP.
                var pilot = MenuTests.Pilot(play);
                Assert.Equal(10000, pilot.Money);
                Assert.Equal(2000, pilot.Experience);
                Assert.True(Completed(pilot, "Tutorial", ComplexityDegree.Easy));
            }
        }

        [Fact]
        public void FlyingThroughEveryRingInTimeWinsTheFlightWithATimeBonus()
        {
            // Eight rings given as x, y, z and heading. Together with the ring flown before the
            // loop, that makes the nine rings the counter shows.
            var rings = new[] {-250, 150, 700, 20, -450, 140, 450, 45, -575, 130, 300, 0, -550, 120, 190, 135, -445, 110, 150, 90, -175, 80, 150, 90, 106, 110, 150, 90, 550, 120, 150, 90};
            using (var play = new PlayRun())
            {
                // Both runs share this PlayRun's prefs file, so the pilot created here is the one
                // the mission run flies.
                play.Run(StartTests.NewPilotWithHelicopter);
                var actions = Mission("FLIGHT").Concat(Through(-290, 150, 1000, -10)).ToList();
                for (int i = 0; i < rings.Length; i += 4)
                {
                    actions.AddRange(Through(rings[i], rings[i + 1], rings[i + 2], rings[i + 3]));
                    actions.Add("screen");
                }
                actions.AddRange(new[] {"wait 100", "screen"});

                var output = play.Run(actions.ToArray());

                // The counter reads as text like "2\9". Checking 2, 5 and 8 in order shows that
                // the rings were counted one after another.
                InOrder(output, "] 2\\9\n", "] 5\\9\n", "] 8\\9\n", "] MISSION COMPLETED\n", "] 5,000 silver\n", "] Time bonus:\n");
                Assert.Contains("silver   XP 10,000\n", PlayRun.LastScreen(output));
                var pilot = MenuTests.Pilot(play);
                // Money is above 10,000: the 5,000 starting silver, the 5,000 reward and a time
                // bonus above zero.
                Assert.True(pilot.Money > 10000);
                Assert.Equal(10000, pilot.Experience);
                Assert.True(Completed(pilot, "Flying", ComplexityDegree.Easy));
            }
        }
        [Fact]
        public void ShootingEveryTargetWinsFiringAndARepeatPaysHalfTheMoneyAndATenthOfTheXp()
        {
            // Nine targets given as x, y, z triples. Each is approached from 60 units on the -z
            // side with heading 0, waits 30 frames, then holds the gun for 20.
            var targets = new[] {-250, 150, 700, -450, 140, 450, -575, 130, 300, -550, 120, 190, -445, 210, 150, -175, 80, 150, 106, 210, 150, 550, 120, 150, -45, 220, -920};
            using (var play = new PlayRun())
            {
                play.Run(StartTests.NewPilotWithHelicopter);
                var actions = Mission("FIRING").ToList();
                for (int i = 0; i < targets.Length; i += 3)
                {
                    actions.AddRange(new[] {"place " + Me + " " + targets[i] + " " + targets[i + 1] + " " + (targets[i + 2] - 60) + " 0", "wait 30"});
                    actions.AddRange(Hold("Bullet", 1, 20).Concat(new[] {"wait 5", "screen"}));
                }
                actions.AddRange(new[] {"wait 100", "screen"});

                var first = play.Run(actions.ToArray());
                // The same actions in a second run repeat the mission on the saved profile. The
                // repeat pays half the money (2,500) and a tenth of the XP (1,000), so 10,000 +
                // 1,000 = 11,000 XP in all.
                var again = play.Run(actions.ToArray());

                InOrder(first, "] 1\\9\n", "] 9\\9\n", "] MISSION COMPLETED\n", "] 5,000 silver\n", "] Time bonus:\n");
                Assert.Contains("silver   XP 10,000\n", PlayRun.LastScreen(first));
                Assert.Contains("] 2,500 silver\n", PlayRun.LastScreen(again));
                Assert.Contains("silver   XP 1,000\n", PlayRun.LastScreen(again));
                Assert.Equal(11000, MenuTests.Pilot(play).Experience);
            }
        }

        /// <summary>The dogfight's five bots shot down, with the bot held 60 ahead, and the pickups taken between.</summary>
        private static List<string> FiveKills()
        {
            // The player is placed at (0, 200, 0) with heading 0, and the bot 60 units ahead on
            // +z. Each of the 12 rounds re-places both for 20 steps, fires rockets and gun for 15
            // more, releases both, and waits 40 frames.
            var hands = new[] {"place " + Me + " 0 200 0 0", "place " + Bot + " 0 200 60 0"};
            var actions = new List<string>();
            for (int i = 0; i < 12; i++)
            {
                // Rounds 2, 5, 8 and 11 first wait, then pass over the two pickup points before
                // firing.
                if (i % 3 == 2)
                {
                    // The pickups come back a minute after they were taken.
                    actions.AddRange(new[] {"wait 1800", "place " + Me + " 0 120 200", "wait 5", "place " + Me + " 200 120 0", "wait 5"});
                }
                actions.AddRange(Enumerable.Repeat(hands, 20).SelectMany(h => h).Concat(new[] {"axis Rocket 1", "axis Bullet 1"}));
                actions.AddRange(Enumerable.Repeat(hands, 15).SelectMany(h => h).Concat(new[] {"axis Rocket 0", "axis Bullet 0", "wait 40"}));
            }
            actions.AddRange(new[] {"wait 100", "screen"});
            return actions;
        }

        [Fact]
        public void FiveKillsWinTheDogfightWithItsLivesBonusTheNextRankAndDefenseUnlocked()
        {
            using (var play = new PlayRun())
            {
                play.Run(StartTests.NewPilotWithHelicopter);
                // XP is set to 30,000 before the mission, so the 15,000 reward brings it to 45,000
                // and the result screen shows the next rank.
                MenuTests.ChangePilot(play, delegate(PilotData pilot) { pilot.Experience = 30000; });
                var actions = Mission("DOGFIGHT").Concat(new[] {"screen"}).Concat(FiveKills()).ToList();
                actions.AddRange(new[] {"click MISSIONS", "wait 60", "screen"});

                var output = play.Run(actions.ToArray());

                // The screens come in print order: index 2 is the result after the kills, and
                // index 3 is the campaign screen opened from it.
                var screens = MenuTests.Screens(output);
                Assert.Contains("] MISSION COMPLETED\n", screens[2]);
                Assert.Contains("] 10,000 silver\n", screens[2]);
                Assert.Contains("] Lives bonus:\n", screens[2]);
                Assert.Contains("silver   XP 15,000\n", screens[2]);
                Assert.Contains("] Defense\n", screens[2]);
                Assert.Contains("] Second Lt.\n", screens[2]);
                // After Defense unlocks, exactly four missions on the campaign screen still show a
                // lock.
                Assert.Equal(4, Regex.Matches(screens[3], "MenuMissionLock").Count);
                var pilot = MenuTests.Pilot(play);
                Assert.Equal(45000, pilot.Experience);
                Assert.True(Completed(pilot, "Combat", ComplexityDegree.Easy));
            }
        }

        /// <summary>
        /// The medal is shown on the result screen and kept in the profile (the profile's tabs list
        /// only the rewards numbered 17 and up, the degree medals).
        /// </summary>
        [Fact]
        public void The200thKillPresentsTheOrderForSpecialServicesOnceAndKeepsIt()
        {
            using (var play = new PlayRun())
            {
                play.Run(StartTests.NewPilotWithHelicopter);
                // Starting at 199 frags makes the first kill of the run the 200th. Two dogfights
                // of five kills each end at 209.
                MenuTests.ChangePilot(play, delegate(PilotData pilot) { pilot.Frags = 199; });
                // Leaves the first result with NEXT and then RESTART, and passes the loading
                // screen to fly the dogfight again.
                var again = new[] {"click NEXT", "wait 200", "click RESTART", "wait 40", "click TO CONTINUE", "wait 10"};

                var output = play.Run(Mission("DOGFIGHT").Concat(FiveKills()).Concat(again).Concat(FiveKills()).ToArray());

                var screens = MenuTests.Screens(output);
                Assert.Contains("] GUI/Textures/Menu3/MenuRewardOrderForSpecialServices\n", screens[1]);
                Assert.Contains("] MISSION COMPLETED\n", screens[2]);
                Assert.DoesNotContain("MenuReward", screens[2]);
                var pilot = MenuTests.Pilot(play);
                Assert.Equal(209, pilot.Frags);
                // The medal is stored only once, keyed by the enum's number written as text.
                Assert.Single(pilot.Rewards, r => r.RewardKey == ((int) Reward.OrderForSpecialServices).ToString());
                // A third run on the same prefs opens the profile's Rewards tab.
                var rewardsTab = PlayRun.LastScreen(play.Run("wait 100", "click PROFILE", "wait 30", "click Rewards", "wait 5", "screen"));
                Assert.Contains("] Order for Special Services\n", rewardsTab);
                Assert.Contains("] Issued to the player who destroyed 200 helicopters.\n", rewardsTab);
            }
        }

        [Fact]
        public void AFailedFlightPaysATenthAndItsScreenRestartsOpensTheMissionsOrGoesToTheMenu()
        {
            using (var play = new PlayRun())
            {
                play.Run(StartTests.NewPilotWithHelicopter);
                // Flies only through the first ring, then waits 450 frames so the time runs out.
                // The sequence is reused three times, left by RESTART, then by MISSIONS and PLAY,
                // and last by MAIN MENU.
                var timeOut = Through(-290, 150, 1000, -10).Concat(new[] {"wait 450", "screen"}).ToArray();
                var actions = Mission("FLIGHT").Concat(timeOut).Concat(new[] {"click RESTART", "wait 40", "screen", "click TO CONTINUE", "wait 10"}).Concat(timeOut)
                    .Concat(new[] {"click MISSIONS", "wait 60", "screen", "click PLAY", "wait 40", "click TO CONTINUE", "wait 10"}).Concat(timeOut)
                    .Concat(new[] {"click MAIN MENU", "wait 100", "screen"});

                var output = play.Run(actions.ToArray());

                var screens = MenuTests.Screens(output);
                Assert.Contains("] MISSION FAILED\n", screens[1]);
                Assert.Contains("] 500 silver   XP 0\n", screens[1]);
                Assert.Contains("CLICK TO CONTINUE", screens[2]);
                Assert.Contains("] MISSION FAILED\n", screens[3]);
                Assert.Contains("] PILOTING TRAINING AND MANEUVERING\n", screens[4]);
                Assert.Contains("] MISSION FAILED\n", screens[5]);
                Assert.Contains("] MULTIPLAYER\n", screens[6]);
                var pilot = MenuTests.Pilot(play);
                // Each of the three failures pays 500 silver: 5,000 + 3 × 500 = 6,500. No XP is
                // earned and the mission is not completed.
                Assert.Equal(6500, pilot.Money);
                Assert.Equal(0, pilot.Experience);
                Assert.False(Completed(pilot, "Flying", ComplexityDegree.Easy));
            }
        }
        /// <summary>
        /// The older Learning mission: nothing in the game builds its description any more (the
        /// tutorial took its place), so the test hands it to PlayerFactory.LoadTraining, as the
        /// campaign screen does with each mission, in a game booted in a load context of its own
        /// (its statics kept apart from the other in-process tests).
        /// </summary>
        [Fact]
        public void TheOlderLearningMissionRunsItsStepsToItsWinWhenLoadedAsMissionsAreLoaded()
        {
            // The game's assemblies load again into OwnGame. Everything below is reached by
            // reflection because these types are not the ones the test was compiled against.
            var context = new OwnGame();
            var game = context.LoadFromAssemblyName(new AssemblyName("Game"));
            var host = context.LoadFromAssemblyName(new AssemblyName("UnityEngine")).GetType("UnityEngine.Hosting.Host");
            // Play.Program.Perform turns one action line into the argument Host.RunFrames takes,
            // as run does below for each line.
            var perform = context.LoadFromAssemblyName(new AssemblyName("play")).GetType("Play.Program").GetMethod("Perform");
            var output = new StringWriter();
            var console = Console.Out;
            string prefs = Path.Combine(Path.GetTempPath(), "learning-" + Guid.NewGuid().ToString("N") + ".txt");
            // The console and the environment are process-wide. The prefs variable is set before
            // this game boots, and the console is swapped so that the printed screens land in
            // output. The finally puts both back and deletes the prefs file.
            Environment.SetEnvironmentVariable("PLAYER_PREFS", prefs);
            Console.SetOut(output);
            try
            {
                Action<IEnumerable<string>> run = delegate(IEnumerable<string> actions)
                    {
                        foreach (var action in actions)
                        {
                            // The targets are null because Perform and RunFrames are static. Each
                            // action is performed first, and the frames it calls for run after it.
                            host.GetMethod("RunFrames").Invoke(null, new[] {perform.Invoke(null, new object[] {action})});
                        }
                    };
                // Boots the second game inside the new context, then creates the pilot with a
                // helicopter there.
                context.LoadFromAssemblyName(new AssemblyName("play")).GetType("Play.Scenes").GetMethod("Start").Invoke(null, null);
                run(StartTests.NewPilotWithHelicopter);
                var factory = game.GetType("PlayerFactory");
                // LoadTraining is called on the factory's static Instance with a new description
                // built by its parameterless constructor.
                factory.GetMethod("LoadTraining").Invoke(factory.GetProperty("Instance").GetValue(null), new[] {Activator.CreateInstance(game.GetType("MissionDescriptionLearning"))});
                // The steps follow in order: forward and turn, then up and sideways, then the two
                // packs, both guns together, the bot with each weapon, and finally the repair kit.
                run(new[] {"wait 40", "click TO CONTINUE", "wait 10", "axis Forward 1", "axis Rotation 1", "wait 20", "axis Forward 0", "axis Rotation 0", "wait 5", "screen"});
                run(new[] {"axis Vertical 1", "axis Horizontal 1", "wait 20", "axis Vertical 0", "axis Horizontal 0", "wait 5", "screen"});
                foreach (var pack in new[] {300, 50})
                {
                    run(new[] {"place " + Me + " -340 150 " + pack + " 180", "axis Forward 1", "wait 40", "axis Forward 0", "screen"});
                }
                run(new[] {"axis Bullet 1", "axis Rocket 1", "wait 20", "axis Bullet 0", "axis Rocket 0", "wait 5", "screen"});
                run(FireAtBot("Bullet").Concat(FireAtBot("Rocket")).Concat(FireAtBot("AutoRocket")));
                run(new[] {"place " + Me + " -340 150 -700 180", "axis Forward 1", "wait 40", "axis Forward 0", "wait 100", "screen"});
            }
            finally
            {
                Console.SetOut(console);
                Environment.SetEnvironmentVariable("PLAYER_PREFS", null);
                File.Delete(prefs);
            }

            // The texts are checked after the finally, against everything the second game printed
            // while the console was captured.
            InOrder(output.ToString(), "fly up and down", "Collect chain gun bullet pack", "Collect missile pack", "Use buttons to fire", "Fire at enemy helicopter",
                    "self-guided missile auto-aims", "Collect repair kit", "] MISSION COMPLETED\n", "] 5,000 silver   XP 2,000\n");
        }

        /// <summary>The game's own assemblies loaded afresh, so that a second game can boot in this process.</summary>
        private sealed class OwnGame : AssemblyLoadContext
        {
            protected override Assembly Load(AssemblyName name)
            {
                // Only these five names load from the test output folder into this context.
                // Returning null for any other name sends it to the default context, so framework
                // and test assemblies stay shared.
                var own = new[] {"Game", "UnityEngine", "play", "Plugins", "GameServer"};
                return own.Contains(name.Name) ? LoadFromAssemblyPath(Path.Combine(AppContext.BaseDirectory, name.Name + ".dll")) : null;
            }
        }
    }
}

using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Assets.Scripts.World.Players.PilotData;
using Assets.Scripts.World.Players.Rewards;
using Irrelevant.Assets.Scripts.Menu;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The campaign's later missions from the start (play), each played to its win at the easy level:
    /// the pilot is set up between two starts as one who has completed the mission before it. Bots
    /// are shot down by real hits, placed in front of the player; elsewhere the player's helicopter
    /// is placed as its pilot would fly it (to the pickups, the fire, the hospital, away from the
    /// bots). A projectile's impact strikes no one; a helicopter's own blast as it crashes does.
    /// </summary>
    [Collection("Game")]
    public class CampaignMissionTests
    {
        private const string Player = "place HelicopterBase(Clone) ";

        private const string Bot = "place HelicopterAiBase(Clone) ";

        /// <summary>Flying through the ammunition pickups of the levels play builds.</summary>
        private static readonly string[] Pickups = {Player + "0 120 200", Player + "200 120 0"};

        /// <summary>The repair kit's place.</summary>
        private const string Repair = Player + "-200 120 0";

        /// <summary>
        /// Full speed into the building's wall from 100 away: a crash costs more than half a full
        /// health (0.6 of the speed), so that two in a row kill the pilot, who comes back at a
        /// respawn point before the next.
        /// </summary>
        private static readonly string[] Crash = {Player + "300 40 450 0", "axis Forward 1", "wait 80", "axis Forward 0", "wait 60"};

        [Fact]
        public void DefenceIsWonByShootingDownThreeWavesAndPaysARankAndUnlocksTheAttack()
        {
            using (var play = new PlayRun())
            {
                Pilot(play, "Combat", delegate(PilotData pilot) { pilot.Experience = 25000; });
                var campaign = new[] {"wait 100", "click MISSIONS", "wait 30", "screen"};
                var before = play.Run(campaign);
                // The three waves of three bots, one after the other.
                var output = Play(play, "DEFENSE", ShootDown(84));
                var after = play.Run(campaign);

                var screen = Completed(play, output, "Defense", "10,000", "15,000");
                Assert.Contains("] Base hit points bonus:\n", screen);
                Assert.Contains("] New mission available:\n", screen);
                Assert.Contains("] Attack\n", screen);
                Assert.Contains("] New rank achieved:\n", screen);
                Assert.Contains("] Second Lt.\n", screen);
                Assert.Equal(40000, MenuTests.Pilot(play).Experience);
                // Attack, Border, Combat and SOS were locked; Attack is not any more.
                Assert.Equal(4, Locks(before));
                Assert.Equal(3, Locks(after));
            }
        }

        [Fact]
        public void AttackIsWonByDestroyingTheEnemyBaseBetweenFlightsThatDrawTheBotsAway()
        {
            using (var play = new PlayRun())
            {
                var actions = new List<string>();
                Action<int, int> away = delegate(int x, int z) { actions.AddRange(new[] {Player + x + " 300 " + z + " 0", "wait 449"}); };
                Action fire = delegate
                    {
                        actions.AddRange(new[] {"axis Bullet 1", "axis Rocket 1"});
                        for (int i = 0; i < 16; i++)
                        {
                            // Four places 60 apart facing the base, so that none is in a blast of the one before.
                            int x = 300 + i % 4 * 60;
                            double heading = Math.Atan2(390 - x, 215) * 180 / Math.PI;
                            actions.AddRange(new[] {Player + x + " 85 -250 " + ((heading + 360) % 360).ToString("0.0", CultureInfo.InvariantCulture), "wait 19"});
                        }
                        actions.AddRange(new[] {"axis Bullet 0", "axis Rocket 0"});
                    };
                // The pickups come back a minute after they were taken.
                away(1900, 1900); fire(); actions.AddRange(Pickups); away(-1900, -1900); fire();
                away(1900, 1900); away(-1900, -1900); away(1900, 1900); away(-1900, -1900);
                actions.AddRange(Pickups); fire(); away(1900, 1900); fire();
                away(-1900, -1900); away(1900, 1900); away(-1900, -1900);
                actions.AddRange(Pickups); fire(); away(1900, 1900); fire();
                Pilot(play, "Defense", null);
                var output = Play(play, "ATTACK", actions);

                var screen = Completed(play, output, "Attack", "10,000", "15,000");
                Assert.Contains("] Lives bonus:\n", screen);
                Assert.Contains("] Frag bonus:\n", screen);
                Assert.Contains("] Border\n", screen);
            }
        }

        [Fact]
        public void ShipIsSunkAfterItsGuardsAreShotDownChasingItOnItsCourse()
        {
            using (var play = new PlayRun())
            {
                var chase = new ShipChase();
                chase.Place(Player + "0 200 0 0");
                chase.Wait(30);
                chase.Add("axis Bullet 1", "axis Rocket 1");
                for (int i = 0; i < 20; i++)
                {
                    chase.Place(Bot + "0 200 150 0");
                    chase.Wait(10);
                }
                chase.Add("axis Bullet 0", "axis Rocket 0");
                chase.Place(Pickups[0]);
                chase.Place(Pickups[1]);
                chase.Follow(16);
                // Waits for the pickups to come back.
                chase.Wait(1500);
                chase.Place(Pickups[0]);
                chase.Place(Pickups[1]);
                chase.Follow(16);
                Pilot(play, "Attack", null);
                var output = Play(play, "BORDER", chase.Actions);

                var screen = Completed(play, output, "Chase", "15,000", "20,000");
                Assert.Contains("] Frag bonus:\n", screen);
                Assert.Contains("] Combat\n", screen);
            }
        }

        [Fact]
        public void SurvivalIsWonWithTenKillsAtTheThirdDeathAndPresentsTheFlightMedal()
        {
            using (var play = new PlayRun())
            {
                // Ten bots or more shot down (each one shot down is replaced), then three deaths or more in six crashes.
                var actions = ShootDown(84);
                for (int i = 0; i < 6; i++)
                {
                    actions.AddRange(Crash);
                }
                // The medal is shown before the money is counted.
                actions.AddRange(new[] {"wait 30", "screen", "click NEXT"});
                // Five seconds short of five hours of flight.
                Pilot(play, "Chase", delegate(PilotData pilot) { pilot.FlightSeconds = 17995; });
                var output = Play(play, "COMBAT", actions);

                Assert.Contains("] Pilot Medal of 4 Degree\n", output);
                var screen = Completed(play, output, "Survival", "15,000", "30,000");
                Assert.Contains("] Frag bonus:\n", screen);
                Assert.Contains("] SOS\n", screen);
                var medal = ((int) Reward.RewardExperienced).ToString();
                Assert.Contains(MenuTests.Pilot(play).Rewards, r => r.RewardKey == medal && r.RewardDegree == RewardDegree.Fourth);
            }
        }

        [Fact]
        public void RescueIsWonCarryingThePeopleFromTheFireToTheHospital()
        {
            using (var play = new PlayRun())
            {
                var actions = new List<string>();
                for (int i = 0; i < 12; i++)
                {
                    actions.AddRange(new[] {Player + "1075 40 -2200 0", "wait 20"});
                }
                actions.Add("axis Bullet 1");
                for (int i = 0; i < 45; i++)
                {
                    actions.AddRange(i == 20 ? Pickups : new string[0]);
                    // Down into the hospital's circle to let people off, then up to fight, rockets only up there.
                    actions.AddRange(new[] {Player + "-190 15 -405 0", "wait 2", Player + "-190 250 -405 0", "axis Rocket 1"});
                    actions.AddRange(new[] {Bot + "-190 250 -255 0", "wait 14", Bot + "-190 250 -255 0", "wait 14", "axis Rocket 0", "wait 2"});
                }
                Pilot(play, "Survival", null);
                var output = Play(play, "SOS", actions);

                // Once the fire is empty the mission is won: with all ten saved, or, should the pilot be
                // shot down first, with those saved until then (the penalty counts the ones short of ten).
                var screen = Completed(play, output, "SOS", "30,000", "30,000");
                Assert.Contains("] Lives penalty:\n", screen);
                Assert.DoesNotContain("New mission available", screen);
            }
        }

        /// <summary>
        /// Rounds of shooting at the first bot: the player held at 0 100 0 facing north and the bot
        /// 40 ahead, side on, for 20 frames (the camera settles), then both guns fired for 16 more;
        /// then the bot is sent 1500 away for 30 frames: a bot shot down falls there, and it dies
        /// (the mission counts it) as it strikes the ground. Before every 28th round the pickups
        /// and the repair kit, which come back a minute after they were taken.
        /// </summary>
        private static List<string> ShootDown(int rounds)
        {
            var hands = new[] {Player + "0 100 0 0", Bot + "0 100 40 90"};
            var actions = new List<string> {Player + "0 100 0 0", "wait 30"};
            for (int i = 1; i <= rounds; i++)
            {
                actions.AddRange(i % 28 == 0 ? Pickups.Concat(new[] {Repair}) : new string[0]);
                actions.AddRange(Enumerable.Repeat(hands, 10).SelectMany(h => h).Concat(new[] {"axis Bullet 1", "axis Rocket 1"}));
                actions.AddRange(Enumerable.Repeat(hands, 8).SelectMany(h => h).Concat(new[] {"axis Bullet 0", "axis Rocket 0", Bot + "0 100 1500 0", "wait 30"}));
            }
            return actions;
        }

        /// <summary>How many missions the campaign screen shows locked.</summary>
        private static int Locks(string output)
        {
            return Regex.Matches(PlayRun.LastScreen(output), "MenuMissionLock").Count;
        }

        /// <summary>A first start, then the pilot kept as one who has completed that mission at its easy level (and what the change adds).</summary>
        private static void Pilot(PlayRun play, string completed, Action<PilotData> change)
        {
            play.Run(StartTests.NewPilotWithHelicopter);
            MenuTests.ChangePilot(play, delegate(PilotData pilot)
                {
                    pilot.CompletedMissions.Add(new MissionData(completed, ComplexityDegree.Easy));
                    if (change != null)
                    {
                        change(pilot);
                    }
                });
        }

        /// <summary>Plays the mission at its easy level: the campaign screen, its PLAY, the loading screen, the actions, the result.</summary>
        private static string Play(PlayRun play, string mission, IEnumerable<string> actions)
        {
            var start = new[] {"wait 100", "click MISSIONS", "wait 30", "click " + mission, "wait 5", "click Easy", "wait 5", "click PLAY", "wait 40", "click TO CONTINUE", "wait 10"};
            return play.Run(start.Concat(actions).Concat(new[] {"wait 100", "screen"}).ToArray());
        }

        /// <summary>
        /// The result screen of a win with the mission's reward and experience, its total kept in the
        /// pilot's money (but for a silver or two: each line is rounded down), the mission kept as
        /// completed at the easy level.
        /// </summary>
        private static string Completed(PlayRun play, string output, string key, string reward, string experience)
        {
            var screen = PlayRun.LastScreen(output);
            Assert.Contains("] MISSION COMPLETED\n", screen);
            Assert.Contains("] Reward:\n", screen);
            Assert.Contains("] " + reward + " silver\n", screen);
            var total = Regex.Match(screen, @"\] ([\d,]+) silver   XP " + experience + "\n");
            Assert.True(total.Success, screen);
            var pilot = MenuTests.Pilot(play);
            Assert.InRange(pilot.Money - 5000 - int.Parse(total.Groups[1].Value, NumberStyles.AllowThousands, CultureInfo.InvariantCulture), -2, 2);
            Assert.Contains(pilot.CompletedMissions, m => m.MissionKey == key && m.CompletedAtComplexityLevel == ComplexityDegree.Easy);
            return screen;
        }

        /// <summary>
        /// Actions that follow the ship on its course (as ShipObject steers it, frame by frame from
        /// the mission's start), placing the player behind it, well clear of the blasts on its stern.
        /// </summary>
        private sealed class ShipChase
        {
            public readonly List<string> Actions = new List<string>();

            private double x = -1200;

            private double z;

            private double bearing = 180;

            private double angle = 10;

            public ShipChase()
            {
                // The first action after the loading screen's "wait 10" finds the ship 11 frames on.
                Frames(11);
            }

            public void Add(params string[] actions)
            {
                Actions.AddRange(actions);
            }

            public void Wait(int frames)
            {
                Actions.Add("wait " + frames);
                Frames(frames);
            }

            /// <summary>A place action, which takes a frame.</summary>
            public void Place(string action)
            {
                Actions.Add(action);
                Frames(1);
            }

            /// <summary>Follows the ship 160 behind, firing between the moves (not across them, which would fly into its own shots).</summary>
            public void Follow(int times)
            {
                for (int i = 0; i < times; i++)
                {
                    Add("axis Bullet 0", "axis Rocket 0");
                    Wait(5);
                    double r = bearing * Math.PI / 180;
                    Place(string.Format(CultureInfo.InvariantCulture, "{0}{1:0.0} 25 {2:0.0} {3:0.0}", Player, x - Math.Sin(r) * 160, z - Math.Cos(r) * 160, bearing));
                    Add("axis Bullet 1", "axis Rocket 1");
                    Wait(14);
                }
                Add("axis Bullet 0", "axis Rocket 0");
            }

            private void Frames(int frames)
            {
                const double step = 300 * 0.06349207 / 30;
                for (int i = 0; i < frames; i++)
                {
                    double r = bearing * Math.PI / 180;
                    x += Math.Sin(r) * step;
                    z += Math.Cos(r) * step;
                    bearing -= angle * 0.06349207 / 30;
                    angle += 0.1 * 0.06349207 / 30;
                }
            }
        }
    }
}

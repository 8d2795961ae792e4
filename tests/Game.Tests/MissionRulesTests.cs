/*
 * Calls the game's mission, reward and rank helpers directly in this process against
 * Profile.Pilot, after a PlayRun has made a pilot and MenuTests.FreshProfile has reset it. The
 * class is in the Game collection because these helpers work on shared static state. Values that
 * later steps change are saved in locals first, and all asserts come at the end.
 */
using System.Linq;
using Assets.Scripts.World.Players.Rewards;
using Irrelevant.Assets.Scripts.Menu;
using Xunit;

namespace Game.Tests
{
    /// <summary>The rules the mission results rest on: kept completion by level, the campaign's locks, the rank thresholds, the medals.</summary>
    [Collection("Game")]
    public class MissionRulesTests
    {
        [Fact]
        public void ACompletionIsKeptAtItsHighestLevelAndCountsForTheEasierOnesOnly()
        {
            using (var play = new PlayRun())
            {
                play.Run(StartTests.NewPilotWithHelicopter);
                MenuTests.FreshProfile(play);

                MissionHelper.SetMissionCompleted("Shooting", ComplexityDegree.Easy);
                // Taken before Hard is set, so it shows that Easy alone does not count for Normal.
                bool normalAfterEasy = MissionHelper.IsMissionCompleted("Shooting", ComplexityDegree.Normal);
                MissionHelper.SetMissionCompleted("Shooting", ComplexityDegree.Hard);
                // Setting Easy after Hard must not lower the kept level.
                MissionHelper.SetMissionCompleted("Shooting", ComplexityDegree.Easy);

                Assert.False(normalAfterEasy);
                Assert.True(MissionHelper.IsMissionCompleted("Shooting", ComplexityDegree.Normal));
                Assert.True(MissionHelper.IsMissionCompleted("Shooting", ComplexityDegree.Hard));
                // One entry per mission key, however often it is completed.
                Assert.Single(Profile.Pilot.CompletedMissions, m => m.MissionKey == "Shooting");
            }
        }

        [Fact]
        public void TrainingIsAlwaysOpenAndEachCampaignLevelWaitsForTheOneBeforeIt()
        {
            using (var play = new PlayRun())
            {
                play.Run(StartTests.NewPilotWithHelicopter);
                MenuTests.FreshProfile(play);
                // On a fresh profile the campaign's Defense is locked.
                bool defenseBefore = MissionHelper.CanPlayMission("Defense", ComplexityDegree.Easy);

                MissionHelper.SetMissionCompleted("Combat", ComplexityDegree.Easy);
                MissionHelper.SetMissionCompleted("Defense", ComplexityDegree.Normal);

                Assert.False(defenseBefore);
                // Flying is open at any level with nothing completed.
                Assert.True(MissionHelper.CanPlayMission("Flying", ComplexityDegree.Hard));
                Assert.True(MissionHelper.CanPlayMission("Defense", ComplexityDegree.Hard));
                Assert.True(MissionHelper.CanPlayMission("Attack", ComplexityDegree.Easy));
                // Defense done at Normal opens Attack at Easy but not at Normal.
                Assert.False(MissionHelper.CanPlayMission("Attack", ComplexityDegree.Normal));
                // Chase waits for Attack, which is not completed.
                Assert.False(MissionHelper.CanPlayMission("Chase", ComplexityDegree.Easy));
            }
        }

        [Fact]
        public void MedalsComeAtTheirKillsEfficiencyHoursAndHardMissionsOnlyWhileNotGot()
        {
            using (var play = new PlayRun())
            {
                play.Run(StartTests.NewPilotWithHelicopter);
                MenuTests.FreshProfile(play);
                var pilot = Profile.Pilot;
                pilot.Frags = 199;
                // 199 frags is one short of the 200 that makes this order due.
                bool specialAt199 = RewardOrderForSpecialServices.NeedToPresent();
                pilot.Frags = 200;
                bool specialAt200 = RewardOrderForSpecialServices.NeedToPresent();
                // Once presented, the order is not due again (the later assert).
                RewardHelper.PresentReward(Reward.OrderForSpecialServices);
                // 60% efficiency: 500 kills to 333 deaths at most.
                pilot.Frags = 500;
                pilot.Deaths = 333;
                // 500 kills to 333 deaths reaches the 60% the gold star needs; 334 drops below it.
                bool goldStarAt333 = RewardGoldStarMedal.NeedToPresent();
                pilot.Deaths = 334;
                pilot.FlightSeconds = 20 * 3600 - 1;
                // One second under 20 hours is not enough for the flying cross.
                bool crossShort = RewardDistinguishedFlyingCross.NeedToPresent();
                pilot.FlightSeconds = 20 * 3600;
                foreach (var mission in GuiMenuChooseMission.AllMissions)
                {
                    MissionHelper.SetMissionCompleted(mission.Key, ComplexityDegree.Hard);
                }
                bool airMedal = RewardAirMedal.NeedToPresent();
                // With one mission down to Normal, the air medal is no longer due.
                pilot.CompletedMissions.Last().CompletedAtComplexityLevel = ComplexityDegree.Normal;
                // Clears the rewards queued for display by the calls above.
                RewardHelper.ClearRewardsToShow();

                Assert.False(specialAt199);
                Assert.True(specialAt200);
                Assert.False(RewardOrderForSpecialServices.NeedToPresent());
                Assert.True(goldStarAt333);
                Assert.False(RewardGoldStarMedal.NeedToPresent());
                // Due at 500 frags and 334 deaths, which are the values still set.
                Assert.True(RewardStGeorgeCrossOf4ThDegree.NeedToPresent());
                Assert.False(crossShort);
                Assert.True(RewardDistinguishedFlyingCross.NeedToPresent());
                Assert.True(airMedal);
                Assert.False(RewardAirMedal.NeedToPresent());
            }
        }

        [Fact]
        public void EachRankStartsAtItsThreshold()
        {
            // Pure lookups, so no PlayRun is needed; each pair shows a rank starts exactly at its
            // threshold and one point below stays the rank before.
            Assert.Equal(Rank.Recruit, RankHelper.GetRankByExperience(34999));
            Assert.Equal(Rank.SecondLieutenant, RankHelper.GetRankByExperience(35000));
            Assert.Equal(Rank.SecondLieutenant, RankHelper.GetRankByExperience(449999));
            Assert.Equal(Rank.FirstLieutenant, RankHelper.GetRankByExperience(450000));
            Assert.Equal(Rank.MajorGeneral, RankHelper.GetRankByExperience(7999999));
            Assert.Equal(Rank.LieutenantGeneral, RankHelper.GetRankByExperience(8000000));
        }
    }
}

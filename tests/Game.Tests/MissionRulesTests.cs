using Irrelevant.Assets.Scripts.Menu;
using Xunit;

namespace Game.Tests
{
    /// <summary>The rules the mission results rest on: kept completion by level, the campaign's locks, the rank thresholds.</summary>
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
                bool normalAfterEasy = MissionHelper.IsMissionCompleted("Shooting", ComplexityDegree.Normal);
                MissionHelper.SetMissionCompleted("Shooting", ComplexityDegree.Hard);
                MissionHelper.SetMissionCompleted("Shooting", ComplexityDegree.Easy);

                Assert.False(normalAfterEasy);
                Assert.True(MissionHelper.IsMissionCompleted("Shooting", ComplexityDegree.Normal));
                Assert.True(MissionHelper.IsMissionCompleted("Shooting", ComplexityDegree.Hard));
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
                bool defenseBefore = MissionHelper.CanPlayMission("Defense", ComplexityDegree.Easy);

                MissionHelper.SetMissionCompleted("Combat", ComplexityDegree.Easy);
                MissionHelper.SetMissionCompleted("Defense", ComplexityDegree.Normal);

                Assert.False(defenseBefore);
                Assert.True(MissionHelper.CanPlayMission("Flying", ComplexityDegree.Hard));
                Assert.True(MissionHelper.CanPlayMission("Defense", ComplexityDegree.Hard));
                Assert.True(MissionHelper.CanPlayMission("Attack", ComplexityDegree.Easy));
                Assert.False(MissionHelper.CanPlayMission("Attack", ComplexityDegree.Normal));
                Assert.False(MissionHelper.CanPlayMission("Chase", ComplexityDegree.Easy));
            }
        }

        [Fact]
        public void EachRankStartsAtItsThreshold()
        {
            Assert.Equal(Rank.Recruit, RankHelper.GetRankByExperience(34999));
            Assert.Equal(Rank.SecondLieutenant, RankHelper.GetRankByExperience(35000));
            Assert.Equal(Rank.SecondLieutenant, RankHelper.GetRankByExperience(449999));
            Assert.Equal(Rank.FirstLieutenant, RankHelper.GetRankByExperience(450000));
            Assert.Equal(Rank.MajorGeneral, RankHelper.GetRankByExperience(7999999));
            Assert.Equal(Rank.LieutenantGeneral, RankHelper.GetRankByExperience(8000000));
        }
    }
}

/*
 * Defines the flight-time reward, with four degrees that need 50, 30, 15 or 5 hours of total
 * flight time, from the first degree down to the fourth. CheckAndPresent reads the pilot's stored
 * degree through RewardHelper and works out the degree that Profile.Pilot.FlightSeconds reaches.
 * When the comparison holds, it passes a new instance carrying that degree to
 * RewardHelper.PresentReward. Degree then picks the instance's name, description and texture.
 */
using UnityEngine;

using Assets.Scripts.Localization;
using Assets.Scripts.World.Players.PilotData;

namespace Assets.Scripts.World.Players.Rewards
{
    public class RewardExperienced : RewardBase
    {
        #region RewardBase implementation

        public override string Description
        {
            get
            {
                // The hour count comes from Degree through GetHoursForDegree, so a Degree of None
                // puts 0 into the localized text.
                return string.Format(
                    LocalizationManager.ToLocalizedString(LocalizationKey.RewardExperiencedDescription),
                    this.GetHoursForDegree(Degree));
            }
        }

        public override string Name
        {
            get
            {
                // GetDegreeText turns First to Fourth into "1" to "4", and also gives "4" for any
                // other value.
                return string.Format(
                    LocalizationManager.ToLocalizedString(LocalizationKey.RewardExperiencedName),
                    this.GetDegreeText());
            }
        }

        public override Reward Reward
        {
            get { return global::Reward.RewardExperienced; }
        }

        public override Texture Texture
        {
            get 
            {
                // Any degree outside First to Fourth, None included, yields no texture.
                switch (this.Degree)
                {
                    case RewardDegree.First:
                        return CommonGameObject.Instance.MenuAndGameTextures["GUI/Textures/Menu3/MenuRewardExperienced1"];
                    case RewardDegree.Second:
                        return CommonGameObject.Instance.MenuAndGameTextures["GUI/Textures/Menu3/MenuRewardExperienced2"];
                    case RewardDegree.Third:
                        return CommonGameObject.Instance.MenuAndGameTextures["GUI/Textures/Menu3/MenuRewardExperienced3"];
                    case RewardDegree.Fourth:
                        return CommonGameObject.Instance.MenuAndGameTextures["GUI/Textures/Menu3/MenuRewardExperienced4"];
                    default:
                        return null;
                }
            }
        }
        #endregion

        public static void CheckAndPresent()
        {
            RewardBase currentCorrespondingReward = RewardHelper.GetCurrentPlayerReward(global::Reward.RewardExperienced);
            // A pilot with no stored entry for this reward counts as None.
            RewardDegree currentDegree = currentCorrespondingReward != null
                ? currentCorrespondingReward.Degree
                : RewardDegree.None;
            RewardDegree degreeToPresent = GetReachedMaxDegree();
            if (currentDegree > degreeToPresent)
            {
                // PresentReward records this degree for the pilot, calls
                // Profile.SynchronizeWithPlayerPrefs and queues the reward for display.
                RewardHelper.PresentReward(new RewardExperienced { Degree = degreeToPresent });
            }
        }

        private static RewardDegree GetReachedMaxDegree()
        {
            const int MinutesMultiplier = 60;

            // Thresholds are in seconds: 50 × 60 × 60 is 180000, or 50 hours. Checks run from the
            // highest down, so the first one met wins. For example, 20 hours is 72000 seconds: it
            // fails 50 and 30 hours, passes 15 hours at 54000, and returns Third.
            if (Profile.Pilot.FlightSeconds >= 50 * MinutesMultiplier * MinutesMultiplier)
            {
                return RewardDegree.First;
            }
            if (Profile.Pilot.FlightSeconds >= 30 * MinutesMultiplier * MinutesMultiplier)
            {
                return RewardDegree.Second;
            }
            if (Profile.Pilot.FlightSeconds >= 15 * MinutesMultiplier * MinutesMultiplier)
            {
                return RewardDegree.Third;
            }
            if (Profile.Pilot.FlightSeconds >= MinutesMultiplier * MinutesMultiplier * 5)
            {
                return RewardDegree.Fourth;
            }
            return RewardDegree.None;
        }

        private int GetHoursForDegree(RewardDegree degree)
        {
            // Mirrors the thresholds in GetReachedMaxDegree, so the text names the hours that the
            // degree needs.
            switch (degree)
            {
                case RewardDegree.First:
                    return 50;
                case RewardDegree.Second:
                    return 30;
                case RewardDegree.Third:
                    return 15;
                case RewardDegree.Fourth:
                    return 5;
                default:
                    return 0;
            }
        }
    }
}

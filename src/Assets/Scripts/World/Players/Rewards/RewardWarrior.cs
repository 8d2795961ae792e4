/*
 * Defines the kill-count reward, whose four degrees need 1000, 600, 300 or 100 kills on players,
 * from the first degree down. CheckAndPresent reads the pilot's stored degree through RewardHelper
 * and works out the degree that FragsOnPlayers reaches. When the comparison holds, it passes a new
 * instance to RewardHelper.PresentReward. Degree then picks the name, description and texture.
 */
using UnityEngine;

using Assets.Scripts.Localization;
using Assets.Scripts.World.Players.PilotData;

namespace Assets.Scripts.World.Players.Rewards
{
    public class RewardWarrior : RewardBase
    {
        #region RewardBase implementation

        public override string Description
        {
            get
            {
                // The kill count comes from GetFragsForDegree and is 0 for None.
                return string.Format(
                    LocalizationManager.ToLocalizedString(LocalizationKey.RewardWarriorDescription),
                    this.GetFragsForDegree(Degree));
            }
        }

        public override string Name
        {
            get
            {
                // GetDegreeText gives "1" to "4" for the four degrees and "4" for any other value.
                return string.Format(
                    LocalizationManager.ToLocalizedString(LocalizationKey.RewardWarriorName),
                    this.GetDegreeText());
            }
        }

        public override Reward Reward
        {
            get { return global::Reward.RewardWarrior; }
        }

        public override Texture Texture
        {
            get
            {
                // Any other degree, None included, gives no texture.
                switch (this.Degree)
                {
                    case RewardDegree.First:
                        return CommonGameObject.Instance.MenuAndGameTextures["GUI/Textures/Menu3/MenuRewardWarrior1"];
                    case RewardDegree.Second:
                        return CommonGameObject.Instance.MenuAndGameTextures["GUI/Textures/Menu3/MenuRewardWarrior2"];
                    case RewardDegree.Third:
                        return CommonGameObject.Instance.MenuAndGameTextures["GUI/Textures/Menu3/MenuRewardWarrior3"];
                    case RewardDegree.Fourth:
                        return CommonGameObject.Instance.MenuAndGameTextures["GUI/Textures/Menu3/MenuRewardWarrior4"];
                    default:
                        return null;
                }
            }
        }
        #endregion

        public static void CheckAndPresent()
        {
            RewardBase currentCorrespondingReward = RewardHelper.GetCurrentPlayerReward(global::Reward.RewardWarrior);
            // A pilot with no stored entry for this reward counts as None.
            RewardDegree currentDegree = currentCorrespondingReward != null
                ? currentCorrespondingReward.Degree 
                : RewardDegree.None;
            RewardDegree degreeToPresent = GetReachedMaxDegree();
            if (currentDegree > degreeToPresent)
            {
                // PresentReward records the reached degree for the pilot, calls
                // Profile.SynchronizeWithPlayerPrefs and queues the reward for display.
                RewardHelper.PresentReward(new RewardWarrior {Degree = degreeToPresent});
            }
        }

        private static RewardDegree GetReachedMaxDegree()
        {
            // Checked from the highest count down, so the first threshold met wins. For example,
            // 450 kills fails 1000 and 600, passes 300 and returns Third, while 99 kills returns
            // None.
            if (Profile.Pilot.FragsOnPlayers >= 1000)
            {
                return RewardDegree.First;
            }
            if (Profile.Pilot.FragsOnPlayers >= 600)
            {
                return RewardDegree.Second;
            }
            if (Profile.Pilot.FragsOnPlayers >= 300)
            {
                return RewardDegree.Third;
            }
            if (Profile.Pilot.FragsOnPlayers >= 100)
            {
                return RewardDegree.Fourth;
            }
            return RewardDegree.None;
        }

        private int GetFragsForDegree(RewardDegree degree)
        {
            // Mirrors the thresholds in GetReachedMaxDegree for the description text.
            switch (degree)
            {
                case RewardDegree.First:
                    return 1000;
                case RewardDegree.Second:
                    return 600;
                case RewardDegree.Third:
                    return 300;
                case RewardDegree.Fourth:
                    return 100;
                default:
                    return 0;
            }
        }
    }
}

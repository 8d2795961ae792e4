/*
 * Defines the accuracy reward. Its four degrees need at least 100 kills on players, plus bullet
 * and rocket hit rates both at 30, 20, 10 or 5 percent, from the first degree down.
 * CheckAndPresent compares the pilot's stored degree, read through RewardHelper, with the degree
 * the current statistics reach. When the comparison holds, it passes a new instance to
 * RewardHelper.PresentReward. Degree then picks the name, description and texture.
 */
using UnityEngine;

using Assets.Scripts.Localization;
using Assets.Scripts.World.Players.PilotData;

namespace Assets.Scripts.World.Players.Rewards
{
    public class RewardSniper : RewardBase
    {
        #region RewardBase implementation

        public override string Description
        {
            get
            {
                // The percentage shown comes from GetAccuracyForDegree and is 0 for None.
                return string.Format(
                    LocalizationManager.ToLocalizedString(LocalizationKey.RewardSniperDescription),
                    this.GetAccuracyForDegree(Degree));
            }
        }

        public override string Name
        {
            get
            {
                // GetDegreeText gives "1" to "4" for the four degrees and "4" for anything else.
                return string.Format(
                    LocalizationManager.ToLocalizedString(LocalizationKey.RewardSniperName),
                    this.GetDegreeText());
            }
        }

        public override Reward Reward
        {
            get { return global::Reward.RewardSniper; }
        }

        public override Texture Texture
        {
            get 
            {
                // Degrees other than First to Fourth, None included, have no texture.
                switch (this.Degree)
                {
                    case RewardDegree.First:
                        return CommonGameObject.Instance.MenuAndGameTextures["GUI/Textures/Menu3/MenuRewardSniper1"];
                    case RewardDegree.Second:
                        return CommonGameObject.Instance.MenuAndGameTextures["GUI/Textures/Menu3/MenuRewardSniper2"];
                    case RewardDegree.Third:
                        return CommonGameObject.Instance.MenuAndGameTextures["GUI/Textures/Menu3/MenuRewardSniper3"];
                    case RewardDegree.Fourth:
                        return CommonGameObject.Instance.MenuAndGameTextures["GUI/Textures/Menu3/MenuRewardSniper4"];
                    default:
                        return null;
                }
            }
        }
        #endregion

        public static void CheckAndPresent()
        {
            RewardBase currentCorrespondingReward = RewardHelper.GetCurrentPlayerReward(global::Reward.RewardSniper);
            RewardDegree currentDegree = currentCorrespondingReward != null
                ? currentCorrespondingReward.Degree
                : RewardDegree.None;
            RewardDegree degreeToPresent = GetReachedMaxDegree();
            if (currentDegree > degreeToPresent)
            {
                RewardHelper.PresentReward(new RewardSniper { Degree = degreeToPresent });
            }
        }

        private static RewardDegree GetReachedMaxDegree()
        {
            // Computed in float, so 250 hits from 1000 shots gives 25. With no shots and no hits
            // the result is NaN, which fails every comparison below, so the result is None.
            var bulletAccuracy = 100.0f * Profile.Pilot.BulletHitCount / Profile.Pilot.BulletShotCount;
            var rocketAccuracy = 100.0f * Profile.Pilot.RocketHitCount / Profile.Pilot.RocketShotCount;
            // Both rates must pass the same threshold, so the lower one decides. For example, with
            // 150 kills, bullets at 25 percent and rockets at 30 percent, First fails on bullets
            // and Second is returned.
            if (Profile.Pilot.FragsOnPlayers >= 100)
            {
                if (bulletAccuracy >= 30 && rocketAccuracy >= 30)
                {
                    return RewardDegree.First;
                }
                if (bulletAccuracy >= 20 && rocketAccuracy >= 20)
                {
                    return RewardDegree.Second;
                }
                if (bulletAccuracy >= 10 && rocketAccuracy >= 10)
                {
                    return RewardDegree.Third;
                }
                if (bulletAccuracy >= 5 && rocketAccuracy >= 5)
                {
                    return RewardDegree.Fourth;
                }
            }
            return RewardDegree.None;
        }

        private int GetAccuracyForDegree(RewardDegree degree)
        {
            // Mirrors the thresholds in GetReachedMaxDegree for the description text.
            switch (degree)
            {
                case RewardDegree.First:
                    return 30;
                case RewardDegree.Second:
                    return 20;
                case RewardDegree.Third:
                    return 10;
                case RewardDegree.Fourth:
                    return 5;
                default:
                    return 0;
            }
        }
    }
}

/*
 * Builds reward objects from the Reward enum and reads which rewards the current pilot holds from
 * Profile.Pilot.Rewards. It records newly presented rewards there and keeps a static list of
 * rewards waiting to be shown. Entries are matched by comparing RewardBase.UniqueKey, the enum's
 * number as text, with RewardData.RewardKey. PresentReward is the path for granting a reward: it
 * writes or updates the pilot's entry, calls Profile.SynchronizeWithPlayerPrefs, then queues the
 * reward unless one with the same key is already waiting. The queue persists until
 * ClearRewardsToShow replaces it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using Assets.Scripts.World.Players.PilotData;

namespace Assets.Scripts.World.Players.Rewards
{
    public static class RewardHelper
    {
        /// <summary>
        /// Shared by all callers; filled by AddRewardToShow and read through RewardsToShow.
        /// </summary>
        private static List<RewardBase> rewardsToShow = new List<RewardBase>();
        
        public static List<RewardBase> AllGottenRewardsForCurrentPilot
        {
            get
            {
                var allRewards = new List<RewardBase>();

                // Every enum value is built through GetRewardBaseByRewardEnum, so a value without
                // a case there throws ArgumentOutOfRangeException here.
                foreach (Reward reward in Enum.GetValues(typeof(Reward)))
                {
                    RewardBase rewardBase = GetCurrentPlayerReward(reward);
                    // Only rewards found in the pilot's data are kept, each with Degree set from
                    // that data.
                    if (rewardBase != null)
                    {
                        allRewards.Add(rewardBase);
                    }
                }

                return allRewards;
            }
        }

        public static List<RewardBase> AllPossibleRewards
        {
            get
            {
                var allRewards = new List<RewardBase>();
                foreach (Reward reward in Enum.GetValues(typeof(Reward)))
                {
                    // Only enum members whose numeric value is 17 or more are listed, and the
                    // returned objects keep their default Degree.
                    if ((int)reward >= 17)
                    {
                        allRewards.Add(GetRewardBaseByRewardEnum(reward));
                    }
                }
                return allRewards;
            }
        }

        public static List<RewardBase> RewardsToShow
        {
            get
            {
                // Returns the live list, so callers see later additions; after ClearRewardsToShow,
                // a reference taken earlier still points to the old list.
                return rewardsToShow;
            }
        }

        public static void ClearRewardsToShow()
        {
            // A new list is assigned rather than the old one emptied, so a list taken earlier from
            // RewardsToShow keeps its items.
            rewardsToShow = new List<RewardBase>();
        }

        public static RewardBase GetCurrentPlayerReward(Reward reward)
        {
            RewardBase rewardBase = GetRewardBaseByRewardEnum(reward);
            return GetCurrentPlayerReward(rewardBase);
        }

        public static RewardBase GetCurrentPlayerReward(RewardBase rewardBase)
        {
            // The first stored entry with a matching key wins. The passed object is changed in
            // place: its Degree is overwritten and the same instance is returned. As a result,
            // HasCurrentPilotGotReward(RewardBase) also sets Degree on its argument.
            foreach (RewardData reward in Profile.Pilot.Rewards)
            {
                if (reward.RewardKey == rewardBase.UniqueKey)
                {
                    rewardBase.Degree = reward.RewardDegree;
                    return rewardBase;
                }
            }
            return null;
        }

        public static RewardBase GetRewardBaseByRewardEnum(Reward reward)
        {
            RewardBase rewardBase;

            switch (reward)
            {
                case Reward.AirForceCross:
                    rewardBase = new RewardAirForceCross();
                    break;
                case Reward.AirForceMedalOfHonor:
                    rewardBase = new RewardAirForceMedalOfHonor();
                    break;
                case Reward.AirmansMedal:
                    rewardBase = new RewardAirmansMedal();
                    break;
                case Reward.AirMedal:
                    rewardBase = new RewardAirMedal();
                    break;
                case Reward.BronzeStarMedal:
                    rewardBase = new RewardBronzeStarMedal();
                    break;
                case Reward.DistinguishedFlyingCross:
                    rewardBase = new RewardDistinguishedFlyingCross();
                    break;
                case Reward.GoldStarOfHero:
                    rewardBase = new RewardGoldStarOfHero();
                    break;
                case Reward.MedalOfCourage:
                    rewardBase = new RewardMedalOfCourage();
                    break;
                case Reward.MedalOfHonor:
                    rewardBase = new RewardMedalOfHonor();
                    break;
                case Reward.MedalOfOrderForServicesToMotherland:
                    rewardBase = new RewardMedalOfOrderForServicesToMotherland();
                    break;
                case Reward.NesterovMedal:
                    rewardBase = new RewardNesterovMedal();
                    break;
                case Reward.OrderForSpecialServices:
                    rewardBase = new RewardOrderForSpecialServices();
                    break;
                case Reward.PurpleHeartMedal:
                    rewardBase = new RewardPurpleHeartMedal();
                    break;
                case Reward.GoldStarMedal:
                    rewardBase = new RewardGoldStarMedal();
                    break;
                case Reward.StGeorgeCrossOf1StDegree:
                    rewardBase = new RewardStGeorgeCrossOf1StDegree();
                    break;
                case Reward.StGeorgeCrossOf4ThDegree:
                    rewardBase = new RewardStGeorgeCrossOf4ThDegree();
                    break;
                case Reward.RewardSniper:
                    rewardBase = new RewardSniper();
                    break;
                case Reward.RewardWarrior:
                    rewardBase = new RewardWarrior();
                    break;
                case Reward.RewardExperienced:
                    rewardBase = new RewardExperienced();
                    break;
                default:
                    // Any enum value without a case above ends here, and the message names that
                    // value.
                    throw new ArgumentOutOfRangeException(reward + " reward is not implemented.");
            }

            return rewardBase;
        }

        public static bool HasCurrentPilotGotReward(Reward reward)
        {
            return GetCurrentPlayerReward(reward) != null;
        }

        public static bool HasCurrentPilotGotReward(RewardBase reward)
        {
            return GetCurrentPlayerReward(reward) != null;
        }

        public static void PresentReward(Reward reward)
        {
            PresentReward(GetRewardBaseByRewardEnum(reward));
        }

        public static void PresentReward(RewardBase reward) 
        {
            // Records the entry with its own synchronization turned off, then calls
            // Profile.SynchronizeWithPlayerPrefs once, before the reward is queued for display.
            UpdateRewardDataFromRewardsCollectionOfPilot(reward, false);
            Profile.SynchronizeWithPlayerPrefs(false);
            AddRewardToShow(reward);
        }

        private static void AddRewardToShow(RewardBase reward)
        {
            bool needToAdd = true;
            // A reward whose key is already queued is not added. The first queued instance and its
            // degree stay, even when a later call carries a different degree.
            foreach (var rewardToShow in rewardsToShow)
            {
                if (rewardToShow.UniqueKey == reward.UniqueKey)
                {
                    needToAdd = false;
                }
            }
            if (needToAdd)
                rewardsToShow.Add(reward);
        }

        private static void UpdateRewardDataFromRewardsCollectionOfPilot(RewardBase reward, bool needToSynchronizeWithPlayerPrefs = true)
        {
            // Degree is stored as its enum number.
            var currentReward = new RewardData(reward.UniqueKey, (int)reward.Degree);

            bool isNewReward = false;
            foreach (RewardData currentPilotReward in Profile.Pilot.Rewards)
            {
                // When the key already exists, only its degree is overwritten in place, and
                // isNewReward becomes true, which skips the add below. Otherwise the new entry is
                // appended.
                if (currentReward.RewardKey == currentPilotReward.RewardKey)
                {
                    currentPilotReward.RewardDegree = currentReward.RewardDegree;
                    currentReward = currentPilotReward;
                    isNewReward = true;
                    break;
                }
            }
            
            if (!isNewReward)
            {
                Profile.Pilot.Rewards.Add(currentReward);
            } 

            // PresentReward passes false and synchronizes by itself; with the default of true, the
            // synchronization happens here instead.
            if (needToSynchronizeWithPlayerPrefs)
            {
                Profile.SynchronizeWithPlayerPrefs(false);
            }
        }
    }
}

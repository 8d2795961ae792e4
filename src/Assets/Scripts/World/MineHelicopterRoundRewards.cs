/*
 * Tracks what the local pilot achieves during one round so that medal rewards can be judged
 * against it. The constructor snapshots the pilot profile's death and crash counters, and Deaths
 * reports how much both have grown since then. KillHelicopter records the model type of each
 * destroyed non-AI helicopter. Each Check method compares those records with fixed thresholds and
 * hands any reward it earns to PresentReward, which presents a given reward at most once per
 * instance. The pilot's own helicopter model is looked up lazily and cached for the comparisons.
 */
namespace Assets.Scripts.World
{
    using System.Collections.Generic;
    using System.Linq;
    using Assets.Resources.Objects.Helicopters.Scripts;
    using Assets.Scripts.World.Players.Rewards;

    using UnityEngine;

    public class MineHelicopterRoundRewards
    {
        /// <summary>
        /// Counter values at construction; Deaths measures growth from these baselines.
        /// </summary>
        private readonly int startDeaths;
        private readonly int startCrashes;

        /// <summary>
        /// Stays null until PlayerFactory returns a helicopter, so the lookup is retried on every
        /// access until one is found.
        /// </summary>
        private HelicopterModelType? helicopterModelType;

        public MineHelicopterRoundRewards()
        {
            this.DestroyedHelicopters = new List<HelicopterModelType>();
            this.PresentedRewards = new List<Reward>();

            this.startDeaths = Profile.Pilot.Deaths;
            this.startCrashes = Profile.Pilot.Crashes;
        }

        public int Deaths
        {
            // Counts deaths and crashes since construction together, e.g. start 3 deaths and 1
            // crash, now 5 and 2, gives 2 + 1 = 3.
            get { return Profile.Pilot.Deaths - this.startDeaths + (Profile.Pilot.Crashes - this.startCrashes); }
        }

        public List<HelicopterModelType> DestroyedHelicopters { get; private set; }

        private HelicopterModelType MineHelicopterModelType
        {
            get
            {
                if (!this.helicopterModelType.HasValue)
                {
                    var helicopter = PlayerFactory.GetMineHelicopter();
                    if (helicopter != null)
                    {
                        this.helicopterModelType = helicopter.HelicopterModelType;
                    }
                }

                // Falls back to the enum's default value while no own helicopter has been found.
                return this.helicopterModelType.GetValueOrDefault();
            }
        }

        private List<Reward> PresentedRewards { get; set; }

        public void CheckRewards()
        {
        }

        public void KillHelicopter(Helicopter killedHelicopter)
        {
            if (killedHelicopter != null)
            {
                // Helicopters without a model type and AI-controlled ones are left out, so only
                // non-AI kills count.
                if (killedHelicopter.HelicopterModelType.HasValue && !killedHelicopter.IsAi)
                {
                    this.DestroyedHelicopters.Add(killedHelicopter.HelicopterModelType.Value);
                }
            }
        }

        private void CheckAirForceCross()
        {
            var upHelicopters =
                this.DestroyedHelicopters.Where(h => h >= this.MineHelicopterModelType + 2).ToList();
            if (upHelicopters.Count >= 5)
            {
                this.PresentReward(Reward.AirForceCross);
            }
        }

        private void CheckAirForceMedalOfHonor()
        {
            if (this.DestroyedHelicopters.Count >= 20 && this.Deaths <= 5)
            {
                // Strictly above the own model, unlike the two-step margin used for the Air Force
                // Cross.
                var upHelicopters = this.DestroyedHelicopters.Where(h => h > this.MineHelicopterModelType).ToList();
                if (upHelicopters.Count >= 5)
                {
                    this.PresentReward(Reward.AirForceMedalOfHonor);
                }
            }
        }

        private void CheckMedalOfCourage()
        {
            if (this.DestroyedHelicopters.Count >= 10 && this.Deaths <= 5)
            {
                this.PresentReward(Reward.MedalOfCourage);
            }
        }

        private void CheckMedalOfHonor()
        {
            if (this.DestroyedHelicopters.Count >= 10 && this.Deaths <= 5)
            {
                var upHelicopters = this.DestroyedHelicopters.Where(h => h > this.MineHelicopterModelType).ToList();
                if (upHelicopters.Count >= 3)
                {
                    this.PresentReward(Reward.MedalOfHonor);
                }
            }
        }

        private void CheckNesterovMedal()
        {
            if (this.DestroyedHelicopters.Count >= 10 && this.Deaths == 0)
            {
                this.PresentReward(Reward.NesterovMedal);
            }
        }

        private void CheckPurpleHeartMedal()
        {
            if (this.DestroyedHelicopters.Count >= 5 && this.Deaths == 0)
            {
                this.PresentReward(Reward.PurpleHeartMedal);
            }
        }

        private void PresentReward(Reward reward)
        {
            // The Contains check on the list keeps each reward from being presented twice in a
            // round.
            if (!this.PresentedRewards.Contains(reward))
            {
                this.PresentedRewards.Add(reward);

                RewardHelper.PresentReward(reward);
            }
        }
    }
}

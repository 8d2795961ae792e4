/*
 * Converts a pilot's earned rewards between XML and in-memory objects. Each reward is a key plus a
 * degree; the degree is held as an int and exposed as the RewardDegree enum. Deserialize reads the
 * r children under an rws element of a pilot node. Serialize writes the same element and attribute
 * names back as a string, so what it produces is what Deserialize reads.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using Assets.Scripts.World.Players.Rewards;

namespace Assets.Scripts.World.Players.PilotData
{
    public class RewardData
    {
        private const string AttributeCount = "c";
        private const string AttributeKey = "k";
        private const string TagReward = "r";
        private const string TagRewards = "rws";
        /// <summary>
        /// Kept as an int so Serialize can print it and Deserialize can fill it without going
        /// through the enum.
        /// </summary>
        private int rewardDegree;
        private string rewardKey;

        public RewardData(string rewardKey, int rewardDegree)
        {
            this.rewardKey = rewardKey;
            this.rewardDegree = rewardDegree;
        }

        public RewardDegree RewardDegree
        {
            get
            {
                // The cast does not check the int against the enum's members, so any stored number
                // comes back as it is.
                return (RewardDegree)rewardDegree;
            }

            set
            {
                rewardDegree = (int)value;
            }
        }

        public string RewardKey
        {
            get
            {
                return rewardKey;
            }

            set
            {
                rewardKey = value;
            }
        }

        public static List<RewardData> Deserialize(XmlNode pilot)
        {
            // 30 is only the starting capacity; the list grows for more rewards.
            List<RewardData> rewardsData = new List<RewardData>(30);
            // A null pilot node gives an empty list rather than an error.
            if (pilot != null)
            {
                XmlNodeList rewardsNodes = pilot.SelectNodes(string.Format("{0}/{1}", TagRewards, TagReward));
                if (rewardsNodes != null)
                {
                    foreach (XmlNode rewardData in rewardsNodes)
                    {
                        // A reward node without a k attribute is skipped, so it drops out
                        // silently.
                        if (rewardData != null && rewardData.Attributes != null && rewardData.Attributes[AttributeKey] != null)
                        {
                            string rewardKey = rewardData.Attributes[AttributeKey].Value;
                            int rewardCount = 0;
                            // A missing c attribute leaves the degree at 0. A non-numeric c makes
                            // Convert.ToInt32 throw a FormatException, which ends the whole read.
                            if (rewardData.Attributes[AttributeCount] != null)
                            {
                                rewardCount = Convert.ToInt32(rewardData.Attributes[AttributeCount].Value);
                            }

                            rewardsData.Add(new RewardData(rewardKey, rewardCount));
                        }
                    }
                }
            }

            return rewardsData;
        }

        /// <summary>
        /// Serizlizes information about rewards to string
        /// </summary>
        /// <returns>Serialized information about rewards</returns>
        /// <param name="rewards">Rewards.</param>
        public static string Serialize(List<RewardData> rewards)
        {
            StringBuilder stringBuilder = new StringBuilder(100);
            const char quote = '\"';
            stringBuilder.Append(string.Format("<{0}>", TagRewards));
            foreach (RewardData rewardData in rewards)
            {
                // Each reward becomes an r element with k and c attributes. For example, key "x"
                // with degree 2 is written as <r k="x" c="2"></r>, and an empty list gives just
                // "<rws></rws>".
                stringBuilder.Append(
                    string.Format(
                        "<{0} {1}={2}{3}{2} {4}={2}{5}{2}></{0}>",
                        TagReward,
                        AttributeKey,
                        quote,
                        rewardData.rewardKey,
                        AttributeCount,
                        rewardData.rewardDegree));
            }

            stringBuilder.Append(string.Format("</{0}>", TagRewards));
            return stringBuilder.ToString();
        }
    }
}

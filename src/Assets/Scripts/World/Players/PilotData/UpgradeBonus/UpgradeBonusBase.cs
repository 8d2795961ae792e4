/*
 * Base for timed upgrade bonuses that tracks remaining seconds against the UTC clock and saves
 * lists of them to and from a compact XML fragment. Each instance holds LeftTime together with
 * LastSetLeftTime; reading SecondsLeft subtracts the time passed since that stamp and moves the
 * stamp forward. The GetInstance factories map an UpgradeBonus value to its subclass, either bare
 * for display data or with aged remaining time. Deserialize and Serialize are inverses over the
 * ubs and ub tags.
 */
#region using

using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using UnityEngine;

#endregion

namespace Assets.Scripts.World.Players.PilotData.UpgradeBonus
{
    public abstract class UpgradeBonusBase
    {
        /// <summary>
        /// Short attribute and tag names used by both Serialize and Deserialize; changing one
        /// breaks reading of data saved earlier.
        /// </summary>
        private const string AttributeUpgradeBonus = "b";

        private const string AttributeLastSetLeftTime = "c";

        private const string AttributeUpgradeBonusFreeUsed = "f";

        private const string AttributeLeftTime = "lt";

        private const string TagUpgradeBonus = "ub";

        private const string TagUpgradeBonuses = "ubs";

        /// <summary>
        /// Leaves LeftTime at 0 and LastSetLeftTime at DateTime.MinValue, so the instance is
        /// inactive; GetInstance(UpgradeBonus) uses it only for names, prices and icons.
        /// </summary>
        protected UpgradeBonusBase()
        {
        }

        protected UpgradeBonusBase(double leftSeconds)
        {
            LeftTime = leftSeconds;
            LastSetLeftTime = DateTime.UtcNow;
        }

        public abstract string Description { get; }

        public abstract string Name { get; }

        public abstract int PriceInGoldForOneDay { get; }

        public abstract int PriceInGoldForOneWeek { get; }

        public abstract int PriceInGoldForOneMonth { get; }

        public abstract Texture Texture { get; }

        public abstract UpgradeBonus UpgradeBonus { get; }

        private void UdpateExpirationTime()
        {
            var timeNow = DateTime.UtcNow;
            // If the stamp lies in the future, as after the clock is set back, the remaining time
            // drops to 0 instead of growing.
            if (LastSetLeftTime <= timeNow)
            {
                // Example: 3600 left and a stamp 600 seconds ago gives 3000, and the stamp becomes
                // now so the next read only subtracts the new gap.
                LeftTime -= (timeNow - LastSetLeftTime).TotalSeconds;
            }
            else
            {
                LeftTime = 0;
            }

            LastSetLeftTime = timeNow;
        }

        /// <summary>
        /// Reads SecondsLeft, so checking activity also ages the bonus.
        /// </summary>
        public bool IsActive
        {
            get { return SecondsLeft > 0; }
        }

        public bool IsUpgradeBonusFreeUsed { get; set; }

        private double LeftTime { get; set; }

        private DateTime LastSetLeftTime { get; set; }

        public double SecondsLeft
        {
            get
            {
                UdpateExpirationTime();
                // LeftTime may go negative after expiry; the value is clamped to 0 here.
                return LeftTime > 0 ? LeftTime : 0;
            }
        }

        #region Serialize + Deserialize

        public static List<UpgradeBonusBase> Deserialize(XmlNode pilot)
        {
            var upgradeBonuses = new List<UpgradeBonusBase>(10);

            if (pilot != null)
            {
                XmlNodeList nodeList = pilot.SelectNodes(string.Format("{0}/{1}", TagUpgradeBonuses, TagUpgradeBonus));
                if (nodeList != null)
                {
                    foreach (XmlNode nodeUpgradeBonus in nodeList)
                    {
                        // Nodes without the b attribute, or whose value is not an integer, are
                        // skipped silently.
                        if (nodeUpgradeBonus != null && nodeUpgradeBonus.Attributes != null && nodeUpgradeBonus.Attributes[AttributeUpgradeBonus] != null)
                        {
                            int upgradeBonusIndex;

                            var isFree = false;

                            if (int.TryParse(nodeUpgradeBonus.Attributes[AttributeUpgradeBonus].Value, out upgradeBonusIndex))
                            {
                                var upgradeBonus = (UpgradeBonus) upgradeBonusIndex;
                                // A missing c attribute keeps MinValue, so GetInstance subtracts
                                // the whole span since then and the bonus loads as expired.
                                var lastSetLeftTime = DateTime.MinValue;
                                if (nodeUpgradeBonus.Attributes[AttributeLastSetLeftTime] != null)
                                {
                                    lastSetLeftTime = DateTimeHelper.StringToDateTime(nodeUpgradeBonus.Attributes[AttributeLastSetLeftTime].Value, lastSetLeftTime);
                                }

                                var leftTime = 0.0;
                                if (nodeUpgradeBonus.Attributes[AttributeLeftTime] != null)
                                {
                                    // A missing or unparsable lt leaves 0.
                                    double.TryParse(nodeUpgradeBonus.Attributes[AttributeLeftTime].Value, out leftTime);
                                }

                                // Only the presence of f counts; its value is ignored, matching
                                // the empty value Serialize writes.
                                if (nodeUpgradeBonus.Attributes[AttributeUpgradeBonusFreeUsed] != null)
                                {
                                    isFree = true;
                                }

                                // An integer with no matching case makes GetInstance throw, which
                                // ends the whole deserialization.
                                UpgradeBonusBase upgradeBonusBase = GetInstance(upgradeBonus, leftTime, lastSetLeftTime);

                                upgradeBonusBase.IsUpgradeBonusFreeUsed = isFree;

                                upgradeBonuses.Add(upgradeBonusBase);
                            }
                        }
                    }
                }
            }

            return upgradeBonuses;
        }

        public static UpgradeBonusBase GetInstance(UpgradeBonus upgradeBonus)
        {
            switch (upgradeBonus)
            {
                case UpgradeBonus.Xp:
                    return new UpgradeBonusXp();
                case UpgradeBonus.Repair:
                    return new UpgradeBonusRepair();
                case UpgradeBonus.Shield:
                    return new UpgradeBonusShield();
                case UpgradeBonus.Gesture:
                    return new UpgradeBonusGesture();
                case UpgradeBonus.Silver:
                    return new UpgradeBonusSilver();

                default:
                    throw new NotImplementedException("no class for UpgradeBonus " + upgradeBonus);
            }
        }

        public static UpgradeBonusBase GetInstance(UpgradeBonus upgradeBonus, double leftSeconds, DateTime lastSetLeftTime)
        {
            var timeNow = DateTime.UtcNow;
            // Time between saving and loading counts against the bonus: 3600 saved with a stamp
            // 1000 seconds old builds a bonus with 2600. A future stamp gives 0. The constructor
            // then stamps the result with the current time.
            if (lastSetLeftTime <= timeNow)
            {
                leftSeconds -= (timeNow - lastSetLeftTime).TotalSeconds;
            }
            else
            {
                leftSeconds = 0;
            }

            switch (upgradeBonus)
            {
                case UpgradeBonus.Xp:
                    return new UpgradeBonusXp(leftSeconds);
                case UpgradeBonus.Repair:
                    return new UpgradeBonusRepair(leftSeconds);
                case UpgradeBonus.Shield:
                    return new UpgradeBonusShield(leftSeconds);
                case UpgradeBonus.Gesture:
                    return new UpgradeBonusGesture(leftSeconds);
                case UpgradeBonus.Silver:
                    return new UpgradeBonusSilver(leftSeconds);

                default:
                    throw new NotImplementedException("no class for UpgradeBonus " + upgradeBonus);
            }
        }

        public static string Serialize(List<UpgradeBonusBase> upgradeBonuses)
        {
            var result = new StringBuilder(10);

            result.Append(string.Format("<{0}>", TagUpgradeBonuses));

            foreach (UpgradeBonusBase upgradeBonus in upgradeBonuses)
            {
                // Written as an empty-valued f attribute only when the flag is set.
                string isFreeString = upgradeBonus.IsUpgradeBonusFreeUsed 
                    ? string.Format(" {0}=\"\"", AttributeUpgradeBonusFreeUsed) 
                    : string.Empty;

                // Writes LeftTime and LastSetLeftTime as stored, without aging them first; the
                // pair stays consistent because Deserialize recomputes the elapsed time from the
                // stamp.
                result.Append(string.Format("<{0}{1} {2}=\"{3}\" {4}=\"{5}\" {6}=\"{7}\"></{0}>", TagUpgradeBonus, isFreeString, 
                    AttributeUpgradeBonus, (int) upgradeBonus.UpgradeBonus, AttributeLastSetLeftTime, DateTimeHelper.DateTimeToString(upgradeBonus.LastSetLeftTime), AttributeLeftTime, upgradeBonus.LeftTime));
            }

            result.Append(string.Format("</{0}>", TagUpgradeBonuses));

            return result.ToString();
        }

        #endregion
    }
}

/*
 * Holds one helicopter upgrade as a type and level pair and moves lists of them between XML, a
 * string form and the per-pilot store behind Player.AllPilots. Deserialize reads the
 * upgrades/upgrade nodes that Serialize writes, with both enums stored as integers.
 * LoadFromProfile and SaveToProfile read and rewrite a pilot's upgrades for one helicopter model.
 */
#region using

using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using Assets.Resources.Objects.Helicopters.Scripts;

#endregion

namespace Assets.Scripts.World.Players.PilotData
{
    public class UpgradeData
    {
        /// <summary>
        /// Tag and attribute names shared by Serialize and Deserialize.
        /// </summary>
        private const string AttributeUpgradeLevel = "level";

        private const string AttributeUpgradeType = "type";

        private const string TagUpgrade = "upgrade";

        private const string TagUpgrades = "upgrades";

        public UpgradeData(HelicopterUpgradeType upgradeType, HelicopterUpgradeLevel upgradeLevel)
        {
            UpgradeType = upgradeType;
            UpgradeLevel = upgradeLevel;
        }

        public HelicopterUpgradeLevel UpgradeLevel { get; set; }

        public HelicopterUpgradeType UpgradeType { get; set; }

        #region Serialize + Deserialize

        public static List<UpgradeData> Deserialize(XmlNode helicopter)
        {
            // Capacity 30 is only an initial size; more nodes still fit.
            var upgradesDeserialized = new List<UpgradeData>(30);

            if (helicopter != null)
            {
                XmlNodeList nodeList = helicopter.SelectNodes(string.Format("{0}/{1}", TagUpgrades, TagUpgrade));
                if (nodeList != null)
                {
                    foreach (XmlNode nodeUpgrade in nodeList)
                    {
                        // Nodes missing either attribute are skipped.
                        if (nodeUpgrade != null && nodeUpgrade.Attributes != null && nodeUpgrade.Attributes[AttributeUpgradeType] != null && nodeUpgrade.Attributes[AttributeUpgradeLevel] != null)
                        {
                            // Convert.ToInt32 throws on non-numeric text, which aborts the whole
                            // read; any integer value is cast to the enum as is.
                            var upgradeType = (HelicopterUpgradeType) Convert.ToInt32(nodeUpgrade.Attributes[AttributeUpgradeType].Value);
                            var upgradeLevel = (HelicopterUpgradeLevel) Convert.ToInt32(nodeUpgrade.Attributes[AttributeUpgradeLevel].Value);

                            upgradesDeserialized.Add(new UpgradeData(upgradeType, upgradeLevel));
                        }
                    }
                }
            }

            return upgradesDeserialized;
        }

        /// <summary>
        /// Calls GetUpgradeLevel once to test a type and again to store its level.
        /// </summary>
        public static List<UpgradeData> LoadFromProfile(string pilotName, HelicopterModelType helicopterModelType)
        {
            var upgrades = new List<UpgradeData>(30);

            foreach (HelicopterUpgradeType upgradeType in Enum.GetValues(typeof (HelicopterUpgradeType)))
            {
                // Types at WithoutUpgrade are left out, so the list holds only installed upgrades.
                if (Player.AllPilots.GetUpgradeLevel(pilotName, helicopterModelType, upgradeType) != HelicopterUpgradeLevel.WithoutUpgrade)
                {
                    upgrades.Add(new UpgradeData(upgradeType, Player.AllPilots.GetUpgradeLevel(pilotName, helicopterModelType, upgradeType)));
                }
            }

            return upgrades;
        }

        public static void SaveToProfile(string pilotName, HelicopterModelType helicopterModelType, List<UpgradeData> upgrades)
        {
            // The remove call runs first, then each upgrade in the list is added, so the list is
            // written as the new set for this pilot and model.
            Player.AllPilots.RemoveUpgradeInfoForPilotForHelicopter(pilotName, helicopterModelType);

            foreach (UpgradeData upgrade in upgrades)
            {
                Player.AllPilots.AddUpgrade(pilotName, helicopterModelType, upgrade.UpgradeType, upgrade.UpgradeLevel);
            }
        }

        /// <summary>
        /// Output looks like &lt;upgrades&gt;&lt;upgrade type="2"
        /// level="1"&gt;&lt;/upgrade&gt;&lt;/upgrades&gt;, with both enums as integers; an empty
        /// list gives just the outer pair of tags.
        /// </summary>
        public static string Serialize(List<UpgradeData> upgrades)
        {
            var result = new StringBuilder(100);

            result.Append(string.Format("<{0}>", TagUpgrades));

            foreach (UpgradeData upgrade in upgrades)
            {
                result.Append(string.Format("<{0} {1}=\"{2}\" {3}=\"{4}\"></{0}>", TagUpgrade, AttributeUpgradeType, (int) upgrade.UpgradeType, AttributeUpgradeLevel, (int) upgrade.UpgradeLevel));
            }

            result.Append(string.Format("</{0}>", TagUpgrades));
            return result.ToString();
        }

        #endregion
    }
}

using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;

namespace GameServer
{
    /// <summary>
    /// The profiles the game stored, one per device id, kept in memory, and the score rows of their
    /// pilots.
    /// </summary>
    /// <remarks>
    /// A profile is the xml the game keeps under its "profile" key: profile/pilots/pilot elements
    /// whose attributes hold each pilot's name and statistics. A score row is the form the game's
    /// PilotScore reads: tab-separated Place, UniqueId (device id), Name, DeviceName, then the
    /// values below, one row a line. Each value is computed from the statistics as the game
    /// computes its own row (GuiMenuTopScores.GetValueForCategory), in whole numbers.
    /// </remarks>
    public sealed class ProfileStore
    {
        #region Constants and Fields

        /// <summary>
        /// For each sort key the game asks by (its OrderBy enum, by number), the value it sorts on,
        /// as an index into a row's values.
        /// </summary>
        private static readonly int[] OrderValues = { 1, 2, 9, 10, 11, 12, 13, 14, 4, 5, 3, 6, 7, 8, 0 };

        private readonly Dictionary<string, string> profiles = new Dictionary<string, string>();

        private readonly Dictionary<string, List<Score>> scores = new Dictionary<string, List<Score>>();

        #endregion

        #region Public Methods

        public static bool IsOrder(int order)
        {
            return order >= 0 && order < OrderValues.Length;
        }

        /// <summary>
        /// Keeps the profile for the device, in place of the one kept before; false when the xml
        /// is not a profile.
        /// </summary>
        public bool Store(string deviceId, string deviceName, string xml)
        {
            var pilots = new List<Score>();
            try
            {
                var document = new XmlDocument();
                document.LoadXml(xml);
                if (document.DocumentElement == null || document.DocumentElement.Name != "profile")
                {
                    return false;
                }

                foreach (XmlElement pilot in document.SelectNodes("profile/pilots/pilot"))
                {
                    pilots.Add(new Score(deviceId, deviceName, pilot));
                }
            }
            catch (XmlException)
            {
                return false;
            }

            lock (profiles)
            {
                profiles[deviceId] = xml;
                scores[deviceId] = pilots;
            }

            return true;
        }

        /// <summary>
        /// The profile kept for the device, or an empty string.
        /// </summary>
        public string Get(string deviceId)
        {
            lock (profiles)
            {
                string xml;
                return profiles.TryGetValue(deviceId, out xml) ? xml : string.Empty;
            }
        }

        /// <summary>
        /// The rows of the first pilots by the sort key, best first.
        /// </summary>
        public string TopScores(int order, int top)
        {
            List<Score> ranked = Ranked(order);
            var table = new StringBuilder();
            for (int i = 0; i < ranked.Count && i < top; i++)
            {
                table.Append(ranked[i].Row(i + 1)).Append('\n');
            }

            return table.ToString();
        }

        /// <summary>
        /// The row of the device's pilot of that name, with its place by the sort key, or an empty
        /// string when no such pilot is kept.
        /// </summary>
        public string OwnScore(string deviceId, string name, int order)
        {
            List<Score> ranked = Ranked(order);
            for (int i = 0; i < ranked.Count; i++)
            {
                if (ranked[i].DeviceId == deviceId && ranked[i].Name == name)
                {
                    return ranked[i].Row(i + 1);
                }
            }

            return string.Empty;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Every kept pilot, the highest value of the sort key first; equal values by name.
        /// </summary>
        private List<Score> Ranked(int order)
        {
            var ranked = new List<Score>();
            lock (profiles)
            {
                foreach (List<Score> pilots in scores.Values)
                {
                    ranked.AddRange(pilots);
                }
            }

            int value = OrderValues[order];
            ranked.Sort(
                delegate(Score one, Score other)
                {
                    int byValue = other.Values[value].CompareTo(one.Values[value]);
                    if (byValue != 0)
                    {
                        return byValue;
                    }

                    int byName = string.CompareOrdinal(one.Name, other.Name);
                    return byName != 0 ? byName : string.CompareOrdinal(one.DeviceId, other.DeviceId);
                });
            return ranked;
        }

        #endregion

        /// <summary>
        /// One pilot's values, in the order of the game's PilotScore fields after DeviceName.
        /// </summary>
        private sealed class Score
        {
            public readonly string DeviceId;

            public readonly string DeviceName;

            public readonly string Name;

            public readonly int[] Values;

            public Score(string deviceId, string deviceName, XmlElement pilot)
            {
                DeviceId = deviceId;
                DeviceName = deviceName;
                Name = pilot.GetAttribute("name");

                int flight = Number(pilot, "fsec");
                int fragsOnPlayers = Number(pilot, "fop");
                int joined = Number(pilot, "dmj");
                int won = Number(pilot, "dmwnb");
                int bulletHits = Number(pilot, "bhc");
                int autoRocketHits = Number(pilot, "arhc");
                int rocketHits = Number(pilot, "rhc");
                Values = new[]
                    {
                        flight,
                        Number(pilot, "fob"),
                        fragsOnPlayers,
                        Rate(fragsOnPlayers, 1, joined),
                        Rate(won, 100, joined),
                        Rate(won, 3600, flight),
                        Rate(fragsOnPlayers, 3600, flight),
                        Rate(Number(pilot, "ds"), 3600, flight),
                        Rate(Number(pilot, "cs"), 3600, flight),
                        Rate(bulletHits, 100, Number(pilot, "bsc")),
                        Rate(bulletHits, 3600, flight),
                        Rate(autoRocketHits, 100, Number(pilot, "arsc")),
                        Rate(autoRocketHits, 3600, flight),
                        Rate(rocketHits, 100, Number(pilot, "rsc")),
                        Rate(rocketHits, 3600, flight)
                    };
            }

            public string Row(int place)
            {
                return place + "\t" + DeviceId + "\t" + Name + "\t" + DeviceName + "\t" + string.Join("\t", Values);
            }

            private static int Number(XmlElement pilot, string attribute)
            {
                int value;
                return int.TryParse(pilot.GetAttribute(attribute), out value) ? value : 0;
            }

            /// <summary>
            /// count * scale / per, 0 when per is 0.
            /// </summary>
            private static int Rate(int count, int scale, int per)
            {
                return per == 0 ? 0 : (int)((long)count * scale / per);
            }
        }
    }
}

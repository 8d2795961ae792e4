/*
 * Parses the scores server's text table into PilotScore rows. ParseScores splits the text into
 * lines and builds one PilotScore per line. The constructor splits a line on tabs and fills the
 * properties only when the count matches Fields and every numeric column parses; otherwise
 * UniqueId stays null, which is how ParseScores drops the row. Each row records when it was built,
 * and IsObsolete compares that age with TopScoresManager.ObsoleteTime.
 */
#region using

using System;
using System.Collections.Generic;

#endregion

namespace Assets.Scripts.World.Players.PilotData
{
    /// <summary>
    /// One pilot's row of the scores table as the scores server sends it: a line of tab-separated
    /// fields in the order of Fields; the table is one row per line.
    /// </summary>
    public class PilotScore
    {
        /// <summary>
        /// The fields of a row, in the order the server writes them.
        /// </summary>
        public static readonly string[] Fields = new[]
            {
                "Place", "UniqueId", "Name", "DeviceName", "FlightTime", "FragsOnBots", "FragsOnPlayers",
                "FragsPerGame", "WonPercent", "WonPerHour", "FragsPerHour", "DeathsPerHour", "CrashesPerHour",
                "BulletsAccuracy", "BulletHitsPerHour", "AutoRocketsAccuracy", "AutoRocketHitsPerHour",
                "RocketsAccuracy", "RocketHitsPerHour"
            };

        /// <summary>
        /// Set when the object is built, even for a row that fails to parse; IsObsolete measures
        /// age from this moment.
        /// </summary>
        private readonly DateTime loadedTime = DateTime.Now;

        /// <summary>
        /// A row that can't be read leaves every field empty or zero.
        /// </summary>
        public PilotScore(string serialized)
        {
            // Trimming \r and \n lets CRLF lines through. A null input becomes one empty value, so
            // Length is 1 and the check below rejects it.
            string[] values = (serialized ?? string.Empty).Trim('\r', '\n').Split('\t');
            // Exactly 19 values are needed; a stray trailing tab makes 20 and rejects the whole
            // row.
            if (values.Length != Fields.Length)
            {
                return;
            }

            int[] numbers = new int[values.Length];
            for (int i = 0; i < values.Length; i++)
            {
                // Columns 1 to 3 are text and kept as they are; every other column must parse as
                // int. For example "12.5" in WonPercent fails TryParse, and the row is left with
                // all properties at their defaults.
                if (i != 1 && i != 2 && i != 3 && !int.TryParse(values[i], out numbers[i]))
                {
                    return;
                }
            }

            // Assigning only after every column parsed means a row is either fully filled or not
            // filled at all.
            Place = numbers[0];
            UniqueId = values[1];
            Name = values[2];
            DeviceName = values[3];
            FlightTime = numbers[4];
            FragsOnBots = numbers[5];
            FragsOnPlayers = numbers[6];
            FragsPerGame = numbers[7];
            WonPercent = numbers[8];
            WonPerHour = numbers[9];
            FragsPerHour = numbers[10];
            DeathsPerHour = numbers[11];
            CrashesPerHour = numbers[12];
            BulletsAccuracy = numbers[13];
            BulletHitsPerHour = numbers[14];
            AutoRocketsAccuracy = numbers[15];
            AutoRocketHitsPerHour = numbers[16];
            RocketsAccuracy = numbers[17];
            RocketHitsPerHour = numbers[18];
        }

        public int Place { get; private set; }

        public string UniqueId { get; private set; }

        public string Name { get; private set; }

        public string DeviceName { get; private set; }

        public int FlightTime { get; private set; }

        public int FragsOnBots { get; private set; }

        public int FragsOnPlayers { get; private set; }

        public int FragsPerGame { get; private set; }

        public int WonPercent { get; private set; }

        public int WonPerHour { get; private set; }

        public int FragsPerHour { get; private set; }

        public int DeathsPerHour { get; private set; }

        public int CrashesPerHour { get; private set; }

        public int BulletsAccuracy { get; private set; }

        public int BulletHitsPerHour { get; private set; }

        public int AutoRocketsAccuracy { get; private set; }

        public int AutoRocketHitsPerHour { get; private set; }

        public int RocketsAccuracy { get; private set; }

        public int RocketHitsPerHour { get; private set; }

        public bool IsObsolete
        {
            // Uses local wall-clock time, so changing the system clock changes the result.
            get { return (DateTime.Now - loadedTime) > TopScoresManager.ObsoleteTime; }
        }

        /// <summary>
        /// The rows of a table, skipping the lines that are not rows.
        /// </summary>
        public static List<PilotScore> ParseScores(string serialized)
        {
            var scores = new List<PilotScore>();
            // Splitting on \n alone leaves \r at line ends, which the constructor trims. A
            // trailing newline gives an empty last line that fails and is skipped.
            foreach (string line in (serialized ?? string.Empty).Split('\n'))
            {
                var score = new PilotScore(line);
                // Null only when the constructor returned early; a parsed row with an empty id
                // column has "" and is kept.
                if (score.UniqueId != null)
                {
                    scores.Add(score);
                }
            }

            return scores;
        }
    }
}

/*
 * Describes one game server and converts it to and from a single text string. The fields are
 * joined by an en-space character in a fixed order, from address and port through to password.
 * Parsing accepts null or short strings. A field that is missing or not a number becomes empty
 * text or 0. The map and game type become 999 when missing or not defined in their enums. Two
 * instances are equal when both address and port match, and the hash code uses only the address.
 */
namespace Irrelevant.Assets.Scripts.Utils.Network
{
    using System;

    public class ServerInformation : EventArgs
    {
        private const char ServerInformationDelimiter = '\u2002';

        public ServerInformation()
        {
        }

        protected ServerInformation(ServerInformation serverInformation)
        {
            // Copies by round-tripping through the string form. ConnectedPlayers is read through
            // its virtual getter, so an OnlineServerInformation source contributes its live count.
            ParseAndSetInformation(serverInformation.GenerateInformationString());
        }

        protected ServerInformation(string serverInformation)
        {
            ParseAndSetInformation(serverInformation);
        }


        public virtual int ConnectedPlayers { get; set; }
        public int GameTime { get; set; }
        public GameType GameType { get; set; }
        public string IpAddress { get; set; }

        public bool IsMineServer
        {
            get { return NetworkManager.IsMineGame(this); }
        }

        public Level Map { get; set; }
        public int MaxConnections { get; set; }
        public string Name { get; set; }
        public int OwnerExperience { get; set; }
        public string Password { get; set; }
        public int Port { get; set; }
        public int RoundStake { get; set; }

        public virtual bool UseNat
        {
            get { return false; }
        }

        public override bool Equals(object obj)
        {
            if (obj != null && obj is ServerInformation)
            {
                return Equals((ServerInformation) obj);
            }
            return false;
        }

        public string GenerateInformationString()
        {
            // The order here must match the indices read in ParseAndSetInformation. A field that
            // contains the delimiter would shift every later field on parse. Null entries are
            // joined as empty text.
            string[] args =
            {
                IpAddress,
                Port.ToString(),
                Name,
                ((int) Map).ToString(),
                ((int) GameType).ToString(),
                RoundStake.ToString(),
                MaxConnections.ToString(),
                ConnectedPlayers.ToString(),
                OwnerExperience.ToString(),
                GameTime.ToString(),
                Password
            };

            return string.Join(ServerInformationDelimiter.ToString(), args);
        }

        public override int GetHashCode()
        {
            // Equal instances share an address, so this stays consistent with Equals. It throws a
            // NullReferenceException while IpAddress is null, as it is after the parameterless
            // constructor.
            return IpAddress.GetHashCode();
        }

        public bool IsGameAvailableForPlayer(int experience)
        {
            Rank serverRank = RankHelper.GetRankByExperience(OwnerExperience);
            Rank playerRank = RankHelper.GetRankByExperience(experience);

            // The game is available when the player's rank is at most one below the owner's; for
            // example, owner rank 5 admits player rank 4 or higher. A server whose map or game
            // type is NotImplemented is never available.
            return (int) playerRank + 1 >= (int) serverRank && Map != Level.NotImplemented &&
                   GameType != global::GameType.NotImplemented;
        }

        protected void ParseAndSetInformation(string serverInformation)
        {
            string[] arr = serverInformation != null
                ? serverInformation.Split(ServerInformationDelimiter)
                : new string[0];
            IpAddress = GetField(arr, 0);
            Port = ParseField(arr, 1, 0);
            Name = GetField(arr, 2);
            int map = ParseField(arr, 3, 999);
            // An undefined number also becomes 999, so a missing map and an unknown map end up
            // with the same value.
            Map = Enum.IsDefined(typeof (Level), map) ? (Level) map : (Level) 999;
            int gameType = ParseField(arr, 4, 999);
            GameType = Enum.IsDefined(typeof (GameType), gameType)
                ? (GameType) gameType
                : (GameType) 999;
            RoundStake = ParseField(arr, 5, 0);
            MaxConnections = ParseField(arr, 6, 0);
            ConnectedPlayers = ParseField(arr, 7, 0);
            OwnerExperience = ParseField(arr, 8, 0);
            GameTime = ParseField(arr, 9, 0);
            Password = GetField(arr, 10);
        }

        private static string GetField(string[] arr, int index)
        {
            // The bounds check lets short strings parse, with missing trailing fields read as
            // empty text.
            return index < arr.Length && arr[index] != null ? arr[index] : string.Empty;
        }

        private static int ParseField(string[] arr, int index, int fallback)
        {
            int value;
            return int.TryParse(GetField(arr, index), out value) ? value : fallback;
        }

        private bool Equals(ServerInformation other)
        {
            // The port must match too, so two servers on one address with different ports are
            // unequal but share a hash code.
            return IpAddress == other.IpAddress && Port == other.Port;
        }
    }
}

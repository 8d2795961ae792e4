/*
 * Holds one player's saved profile: money, gold, experience, fuel, combat and match counters,
 * bought helicopters, completed missions, rewards and upgrade bonuses. It also converts a list of
 * such profiles to and from an XML fragment. Most public setters store the value and then call
 * Profile.SynchronizeWithPlayerPrefs(false); some also run reward checks, apply helicopter wear,
 * or validate and clamp their input. Deserialize builds instances mostly by writing backing fields
 * directly, so those side effects are skipped while loading, and Serialize writes the same
 * attribute names back out. Flight time enters through AddFlightSeconds, which feeds
 * FlightSeconds, TodayFlightSeconds and, via ManageFuel, FuelLevel; Refuel and UpgradeFuel spend
 * gold on fuel.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using Assets.Plugins.Secure;
using Assets.Resources.Objects.Helicopters.Scripts;
using Assets.Resources.Objects.Helicopters.Scripts.Info;
using Assets.Scripts.World.Players.PilotData.UpgradeBonus;
using Assets.Scripts.World.Players.Rewards;
using UnityEngine;

#endregion

namespace Assets.Scripts.World.Players.PilotData
{
    /** 
      *@brief   Class is used to store all information about players and deserialize/serialize her. 
      */
    public class PilotData
    {
        #region Constants

        public const int SecondsForRefuel = 7200;

        /// <summary>
        /// Short XML attribute names shared by Serialize and Deserialize. Both sides look fields up
        /// through these same constants, so changing a value makes profiles saved under the old
        /// name load that field as its default.
        /// </summary>
        private const string AttributeAutoRocketHitCount = "arhc";

        private const string AttributeAutoRocketShotCount = "arsc";

        private const string AttributeBonusesCount = "abc";

        private const string AttributeBulletHitCount = "bhc";

        private const string AttributeBulletShotCount = "bsc";

        /// <summary>
        /// Attribute for the crash counter. Serialize writes the Crashes property here and
        /// Deserialize reads it back into the crashes field.
        /// </summary>
        private const string AttributeCrahes = "cs";

        private const string AttributeDeathMatchJoined = "dmj";

        private const string AttributeDeathMatchLeft = "dmlft";

        private const string AttributeDeathMatchLost = "dml";

        private const string AttributeDeathMatchWonBotOnly = "dmwb";

        private const string AttributeDeathMatchWonNotOnlyBot = "dmwnb";

        private const string AttributeDeaths = "ds";

        private const string AttributeDisplayedName = "dn";

        private const string AttributeExperience = "xp";

        private const string AttributeFlightSeconds = "fsec";

        /// <summary>
        /// Stores only the frags backing field, not the Frags property. The property adds
        /// fragsOnBots and fragsOnPlayers, which are saved under their own attributes.
        /// </summary>
        private const string AttributeFrags = "frags";

        private const string AttributeFragsOnBots = "fob";

        private const string AttributeFragsOnPlayers = "fop";

        private const string AttributeFuelLevel = "fl";

        private const string AttributeGold = "gold";

        private const string AttributeLastApplicationStartedTime = "ast";

        private const string AttributeLastFuelUpdateTime = "fu";

        private const string AttributeMaxFuelLevel = "mf";

        private const string AttributeMoney = "money";

        private const string AttributePilotName = "name";

        private const string AttributeRocketHitCount = "rhc";

        private const string AttributeRocketShotCount = "rsc";

        /// <summary>
        /// Only the presence of this attribute matters. Serialize writes it as an empty value for a
        /// selected pilot, and Deserialize treats any value, even an empty one, as selected.
        /// </summary>
        private const string AttributeSelected = "selected";

        private const string AttributeTeamJoined = "tj";

        private const string AttributeTeamLeft = "tlft";

        private const string AttributeTeamLost = "tl";

        private const string AttributeTeamWonBotOnly = "twb";

        private const string AttributeTeamWonNotOnlyBot = "twnb";

        private const string AttributeVictimJoined = "vj";

        private const string AttributeVictimLeft = "vlft";

        private const string AttributeVictimLost = "vl";

        private const string AttributeVictimWonBotOnly = "vwb";

        private const string AttributeVictimWonNotOnlyBot = "vwnb";

        /// <summary>
        /// Starting and fallback fuel capacity. It is also the step by which UpgradeFuel raises the
        /// capacity, so each upgrade adds one default tank.
        /// </summary>
        private const int DefaultFuelMaxLevel = 1200;

        private const int DefaultGold = 0;

        /// <summary>
        /// Starting money for new pilots, set through the money field initializer. Deserialize also
        /// uses it when the money attribute is absent.
        /// </summary>
        private const int DefaultMoney = 100000;

        /// <summary>
        /// Upper bound checked by the Money and Gold setters. A larger value is ignored rather than
        /// clamped, so assigning 1000000001 leaves the balance unchanged.
        /// </summary>
        private const int MaxAllowedGameMoney = 1000000000;

        /// <summary>
        /// Together with TagPilots, this forms the XPath "pilots/pilot" that Deserialize evaluates
        /// relative to the profile node. Serialize uses it for the matching element names.
        /// </summary>
        private const string TagPilot = "pilot";

        private const string TagPilots = "pilots";

        /// <summary>
        /// Divisor used by GetFuelUpdradeCount. It equals the 1200 that UpgradeFuel adds per
        /// upgrade, so the count and the capacity stay in step.
        /// </summary>
        private const int UpgradeFuelTime = 1200;

        #endregion

        #region Fields

        /// <summary>
        /// The plain int counters from here on map one-to-one to attributes in Serialize and
        /// Deserialize and are copied by SetNewPilotData. Writing these fields directly skips the
        /// reward checks and the sync that their properties perform.
        /// </summary>
        private int autoRocketHitCount;

        private int autoRocketShotCount;

        private int bonusesCount;

        private int bulletHitCount;

        private int bulletShotCount;

        private int crashes;

        private int deathMatchJoined;

        private int deathMatchLeft;

        private int deathMatchLost;

        private int deathMatchWonBotOnly;

        private int deathMatchWonNotOnlyBot;

        private int deaths;

        /// <summary>
        /// May be null or empty for profiles saved before this attribute existed. The DisplayedName
        /// getter then fills it from Name.
        /// </summary>
        private string displayedName;

        private int flightSeconds;

        /// <summary>
        /// Base frag count kept apart from fragsOnBots and fragsOnPlayers. The Frags getter returns
        /// the sum of all three, but its setter writes only this field.
        /// </summary>
        private int frags;

        private int fragsOnBots;

        private int fragsOnPlayers;

        /// <summary>
        /// Lazily resolved cache of the selected helicopter, filled by the Helicopter getter from
        /// BoughtHelicopters. Setting it to null forces the next read to search again.
        /// </summary>
        private HelicopterData helicopter;

        private bool isSelected;

        /// <summary>
        /// Both time fields are kept as DateTimeHelper strings. Serialize writes them verbatim, and
        /// Deserialize copies the raw attribute text without parsing it; parsing happens only in
        /// the DateTime properties.
        /// </summary>
        private string lastApplicationStartedTime;

        private string lastFuelUpdateTime;

        private string name;

        private int rocketHitCount;

        private int rocketShotCount;

        private int teamJoined;

        private int teamLeft;

        private int teamLost;

        private int teamWonBotOnly;

        private int teamWonNotOnlyBot;

        private int victimJoined;

        private int victimLeft;

        private int victimLost;

        private int victimWonBotOnly;

        private int victimWonNotOnlyBot;

        /// <summary>
        /// Owned helicopters. The Helicopter getter picks the selected one from this list, falling
        /// back to the last entry.
        /// </summary>
        private List<HelicopterData> boughtHelicopters = new List<HelicopterData>();

        private List<MissionData> completedMissions = new List<MissionData>();

        /// <summary>
        /// Experience, gold and money are held in Secure&lt;int&gt; wrappers and are always
        /// accessed through .Value in this class.
        /// </summary>
        private Secure<int> experience = new Secure<int>(0);

        /// <summary>
        /// Current fuel in seconds of flight, since ManageFuel subtracts one unit per flight
        /// second. The FuelLevel setter keeps it between 0 and MaxFuelLevel.
        /// </summary>
        private int fuelLevel = DefaultFuelMaxLevel;

        private Secure<int> gold = new Secure<int>(DefaultGold);

        private int maxFuelLevel = DefaultFuelMaxLevel;

        private Secure<int> money = new Secure<int>(DefaultMoney);

        private List<RewardData> rewards = new List<RewardData>();

        private List<UpgradeBonusBase> upgradeBonuses = new List<UpgradeBonusBase>();

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Creates a pilot with a full default tank, default money and no gold or experience; the
        /// last three come from field initializers. DisplayedName starts equal to name.
        /// </summary>
        public PilotData(string name, bool isSelected)
        {
            this.name = name;
            this.displayedName = name;
            this.isSelected = isSelected;
            this.fuelLevel = PilotData.DefaultFuelMaxLevel;
            this.maxFuelLevel = PilotData.DefaultFuelMaxLevel;
            // The fuel timestamp starts at DateTime.MinValue, and the start time at the current
            // local time. The LastFuelUpdateTime getter also uses MinValue as its default when
            // parsing.
            this.lastFuelUpdateTime = DateTimeHelper.DateTimeToString(DateTime.MinValue);
            this.lastApplicationStartedTime = DateTimeHelper.DateTimeToString(DateTime.Now);
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Representative setter pattern: store the field, then call
        /// Profile.SynchronizeWithPlayerPrefs(false). Counters without reward logic, such as the
        /// shot counts, Left, Lost and Won counters, follow it exactly.
        /// </summary>
        public int AutoRocketHitCount
        {
            get
            {
                return this.autoRocketHitCount;
            }
            set
            {
                this.autoRocketHitCount = value;
                Profile.SynchronizeWithPlayerPrefs(false);
            }
        }

        public int AutoRocketShotCount
        {
            get
            {
                return this.autoRocketShotCount;
            }
            set
            {
                this.autoRocketShotCount = value;
                Profile.SynchronizeWithPlayerPrefs(false);
            }
        }

        public int BonusesCount
        {
            get
            {
                return this.bonusesCount;
            }
            set
            {
                this.bonusesCount = value;
                Profile.SynchronizeWithPlayerPrefs(false);
            }
        }

        public List<HelicopterData> BoughtHelicopters
        {
            get
            {
                return this.boughtHelicopters;
            }
            set
            {
                this.boughtHelicopters = value;
                Profile.SynchronizeWithPlayerPrefs(false);
            }
        }

        /// <summary>
        /// The hit count is stored before CheckRewardsByHits runs, so a reward check that reads
        /// this pilot's counters sees the new value. RocketHitCount behaves the same way.
        /// </summary>
        public int BulletHitCount
        {
            get
            {
                return this.bulletHitCount;
            }
            set
            {
                this.bulletHitCount = value;
                this.CheckRewardsByHits();
                Profile.SynchronizeWithPlayerPrefs(false);
            }
        }

        public int BulletShotCount
        {
            get
            {
                return this.bulletShotCount;
            }
            set
            {
                this.bulletShotCount = value;
                Profile.SynchronizeWithPlayerPrefs(false);
            }
        }

        public List<MissionData> CompletedMissions
        {
            get
            {
                return this.completedMissions;
            }
            set
            {
                this.completedMissions = value;
                Profile.SynchronizeWithPlayerPrefs(false);
            }
        }

        /// <summary>
        /// Each increase in crashes passes 0.5 per added crash to the current helicopter's
        /// DecreaseWearByPercentage. Lowering or keeping the count applies nothing.
        /// </summary>
        public int Crashes
        {
            get
            {
                return this.crashes;
            }
            set
            {
                int oldValue = this.crashes;
                this.crashes = value;
                int addedCrashes = this.crashes - oldValue;
                if (addedCrashes > 0)
                {
                    // Example: raising crashes from 2 to 5 passes 1.5. The call dereferences
                    // Helicopter, so an increase requires at least one bought helicopter, or the
                    // getter returns null.
                    this.Helicopter.DecreaseWearByPercentage(0.5f * addedCrashes, false);
                }

                Profile.SynchronizeWithPlayerPrefs(false);
            }
        }

        /// <summary>
        /// Any change to a Joined counter, in either direction, runs CheckRewardsByJoin before
        /// syncing. TeamJoined and VictimJoined do the same.
        /// </summary>
        public int DeathMatchJoined
        {
            get
            {
                return this.deathMatchJoined;
            }
            set
            {
                this.deathMatchJoined = value;
                this.CheckRewardsByJoin();
                Profile.SynchronizeWithPlayerPrefs(false);
            }
        }

        public int DeathMatchLeft
        {
            get
            {
                return this.deathMatchLeft;
            }
            set
            {
                this.deathMatchLeft = value;
                Profile.SynchronizeWithPlayerPrefs(false);
            }
        }

        public int DeathMatchLost
        {
            get
            {
                return this.deathMatchLost;
            }
            set
            {
                this.deathMatchLost = value;
                Profile.SynchronizeWithPlayerPrefs(false);
            }
        }

        public int DeathMatchWonBotOnly
        {
            get
            {
                return this.deathMatchWonBotOnly;
            }
            set
            {
                this.deathMatchWonBotOnly = value;
                Profile.SynchronizeWithPlayerPrefs(false);
            }
        }

        public int DeathMatchWonNotOnlyBot
        {
            get
            {
                return this.deathMatchWonNotOnlyBot;
            }
            set
            {
                this.deathMatchWonNotOnlyBot = value;
                Profile.SynchronizeWithPlayerPrefs(false);
            }
        }

        /// <summary>
        /// Same rule as Crashes: 0.5 wear per added death is sent to the selected helicopter, and
        /// decreases are ignored. Example: 0 to 1 passes 0.5.
        /// </summary>
        public int Deaths
        {
            get
            {
                return this.deaths;
            }
            set
            {
                int oldValue = this.deaths;
                this.deaths = value;
                int addedDeaths = this.deaths - oldValue;
                if (addedDeaths > 0)
                {
                    this.Helicopter.DecreaseWearByPercentage(0.5f * addedDeaths, false);
                }

                Profile.SynchronizeWithPlayerPrefs(false);
            }
        }

        /// <summary>
        /// The getter backfills an empty displayed name from Name in the field itself. That write
        /// does not sync, so it persists only when something else saves the profile.
        /// </summary>
        public string DisplayedName
        {
            get
            {
                // Clear old saved users, who did not filled DisplayedName
                if (string.IsNullOrEmpty(this.displayedName))
                {
                    this.displayedName = this.Name;
                }

                return this.displayedName;
            }
            set
            {
                this.displayedName = value;
                Profile.SynchronizeWithPlayerPrefs(false);
            }
        }

        /// <summary>
        /// Experience setter guard: a change is dropped without error when the jump is too large or
        /// the value is negative. Accepted values are capped at the minimum experience of
        /// RankHelper.MaxRank.
        /// </summary>
        public int Experience
        {
            get
            {
                return this.experience.Value;
            }
            set
            {
                // Let T be RankHelper.GetMinExperienceForRank(Rank.LieutenantGeneral). Going from
                // 0 to T is accepted, but 0 to T+1 leaves experience unchanged. This also applies
                // to AddExperience, since it assigns through this setter.
                if (Mathf.Abs(this.experience.Value - value) > RankHelper.GetMinExperienceForRank(Rank.LieutenantGeneral) || value < 0)
                {
                    return; /*protection against cheating!*/
                }

                // Clamp rather than reject: a value above the max-rank minimum is stored as
                // exactly that minimum, so Rank can never exceed MaxRank through this setter.
                if (value > RankHelper.GetMinExperienceForRank(RankHelper.MaxRank))
                {
                    value = RankHelper.GetMinExperienceForRank(RankHelper.MaxRank);
                }

                this.experience.Value = value;
                Profile.SynchronizeWithPlayerPrefs(false);
            }
        }

        /// <summary>
        /// Runs CheckRewardsByFlight but does not call Profile.SynchronizeWithPlayerPrefs itself.
        /// On the AddFlightSeconds path, a sync follows only if ManageFuel changes FuelLevel.
        /// </summary>
        public int FlightSeconds
        {
            get
            {
                return this.flightSeconds;
            }
            set
            {
                this.flightSeconds = value;
                this.CheckRewardsByFlight();
            }
        }

        /// <summary>
        /// The getter returns frags + fragsOnBots + fragsOnPlayers, but the setter writes only the
        /// base frags field. Example: frags 1, bots 2, players 3 reads as 6; assigning 6 then makes
        /// it read as 11.
        /// </summary>
        public int Frags
        {
            get
            {
                return this.frags + this.fragsOnBots + this.fragsOnPlayers;
            }
            set
            {
                this.frags = value;
                Profile.SynchronizeWithPlayerPrefs(false);
            }
        }

        /// <summary>
        /// Both frag-source setters run the full CheckRewardsByFrags chain after storing the value
        /// and before syncing. FragsOnPlayers mirrors this one.
        /// </summary>
        public int FragsOnBots
        {
            get
            {
                return this.fragsOnBots;
            }
            set
            {
                this.fragsOnBots = value;
                this.CheckRewardsByFrags();
                Profile.SynchronizeWithPlayerPrefs(false);
            }
        }

        public int FragsOnPlayers
        {
            get
            {
                return this.fragsOnPlayers;
            }
            set
            {
                this.fragsOnPlayers = value;
                this.CheckRewardsByFrags();
                Profile.SynchronizeWithPlayerPrefs(false);
            }
        }

        /// <summary>
        /// FuelLevel setter: the value is clamped to [0, MaxFuelLevel], and a decrease stamps
        /// LastFuelUpdateTime with UTC now.
        /// </summary>
        public int FuelLevel
        {
            get
            {
                return this.fuelLevel;
            }
            set
            {
                // Any decrease records the time of consumption. Example: 1200 to 1170 stamps now,
                // while 1170 to 1200 leaves the timestamp as it was.
                if (value - this.fuelLevel < 0)
                {
                    this.LastFuelUpdateTime = DateTime.UtcNow;
                }

                this.fuelLevel = value;
                // A negative result is raised to 0 and the timestamp is stamped again. Example: a
                // set of -50 from 30 stamps twice and stores 0. Each stamp goes through the
                // LastFuelUpdateTime setter, which syncs.
                if (this.fuelLevel < 0)
                {
                    this.fuelLevel = 0;
                    this.LastFuelUpdateTime = DateTime.UtcNow;
                }

                // Overfilling is trimmed silently, without touching the timestamp. Example: with
                // max 1200, setting 1500 stores 1200. This relies on MaxFuelLevel already holding
                // the intended capacity.
                if (this.fuelLevel > this.MaxFuelLevel)
                {
                    this.fuelLevel = this.MaxFuelLevel;
                }

                Profile.SynchronizeWithPlayerPrefs(false);
            }
        }

        /// <summary>
        /// Reading Gold can write. When StoreKitBinding.IsDeviceJailbroken() is true and gold is
        /// above 10000, both Money and Gold are set to 1 through their setters and the profile is
        /// stored before the value is returned.
        /// </summary>
        public int Gold
        {
            get
            {
                if (StoreKitBinding.IsDeviceJailbroken() && this.gold.Value > 10000)
                {
                    this.Money = 1;
                    this.Gold = 1;
                    PlayerProfileHelper.AutoStoreProfile();
                }

                return this.gold.Value;
            }
            set
            {
                // Values above MaxAllowedGameMoney are ignored. Negative values are not checked
                // here, so callers such as Refuel and UpgradeFuel compare against the balance
                // before subtracting.
                if (value <= MaxAllowedGameMoney)
                {
                    this.gold.Value = value;
                    Profile.SynchronizeWithPlayerPrefs(false);
                }
            }
        }

        /// <summary>
        /// Returns the first bought helicopter flagged IsSelected and caches it. If none is
        /// flagged, the last bought helicopter is marked selected and synced. The result is null
        /// only when nothing is bought.
        /// </summary>
        public HelicopterData Helicopter
        {
            get
            {
                // The search runs only while the cache is empty. After SetNewPilotData or a null
                // assignment, the next read searches again; otherwise a changed IsSelected flag in
                // the list is not noticed.
                if (this.helicopter == null)
                {
                    foreach (HelicopterData helicopter in this.BoughtHelicopters)
                    {
                        if (helicopter.IsSelected)
                        {
                            this.helicopter = helicopter;
                            break;
                        }
                    }
                }

                // Fallback example: with three bought helicopters and none selected, index 2
                // becomes the selected helicopter, and its IsSelected flag is persisted through
                // the sync.
                if (this.helicopter == null && this.HelicoptersCount > 0)
                {
                    // If user don't have any selected helicopter or selected sequence is broken.
                    this.helicopter = this.BoughtHelicopters[this.HelicoptersCount - 1];
                    this.helicopter.IsSelected = true;
                    Profile.SynchronizeWithPlayerPrefs(false);
                }

                return this.helicopter;
            }
            // Assigning only replaces the cache. It does not change IsSelected on any helicopter
            // in BoughtHelicopters.
            set
            {
                this.helicopter = value;
                Profile.SynchronizeWithPlayerPrefs(false);
            }
        }

        /// <summary>
        /// Dereferences Helicopter, so it expects at least one bought helicopter.
        /// </summary>
        public HelicopterModelType HelicopterModelType
        {
            get
            {
                return this.Helicopter.HelicopterModelType;
            }
        }

        public int HelicoptersCount
        {
            get
            {
                return this.BoughtHelicopters.Count;
            }
        }

        public bool IsSelected
        {
            get
            {
                return this.isSelected;
            }
            set
            {
                this.isSelected = value;
                Profile.SynchronizeWithPlayerPrefs(false);
            }
        }

        /// <summary>
        /// The value is parsed from the stored string on every read, with DateTime.Now passed as
        /// the default to StringToDateTime. Writes format the value back into the string field and
        /// sync.
        /// </summary>
        public DateTime LastApplicationStartedTime
        {
            get
            {
                return DateTimeHelper.StringToDateTime(this.lastApplicationStartedTime, DateTime.Now);
            }
            set
            {
                this.lastApplicationStartedTime = DateTimeHelper.DateTimeToString(value);
                Profile.SynchronizeWithPlayerPrefs(false);
            }
        }

        /// <summary>
        /// Parsed on each read with DateTime.MinValue as the default, matching the value the
        /// constructor and Deserialize store when nothing else is known. FuelLevel writes it with
        /// UTC time.
        /// </summary>
        public DateTime LastFuelUpdateTime
        {
            get
            {
                return DateTimeHelper.StringToDateTime(this.lastFuelUpdateTime, DateTime.MinValue);
            }
            set
            {
                this.lastFuelUpdateTime = DateTimeHelper.DateTimeToString(value);
                Profile.SynchronizeWithPlayerPrefs(false);
            }
        }

        /// <summary>
        /// Changing the capacity does not re-clamp the current fuel. Lowering it below FuelLevel
        /// leaves the excess until the next FuelLevel assignment trims it.
        /// </summary>
        public int MaxFuelLevel
        {
            get
            {
                return this.maxFuelLevel;
            }
            set
            {
                this.maxFuelLevel = value;
                Profile.SynchronizeWithPlayerPrefs(false);
            }
        }

        /// <summary>
        /// Like Gold, reading Money can write. On a device reported as jailbroken with more than
        /// 50000000 money, it resets money to 1 and stores the profile before returning.
        /// </summary>
        public int Money
        {
            get
            {
                if (StoreKitBinding.IsDeviceJailbroken() && this.money.Value > 50000000)
                {
                    this.Money = 1;
                    PlayerProfileHelper.AutoStoreProfile();
                }

                return this.money.Value;
            }
            set
            {
                // Values above MaxAllowedGameMoney are ignored. AddMoneyWithBoost therefore
                // changes nothing when the boosted sum would pass the cap.
                if (value <= MaxAllowedGameMoney)
                {
                    this.money.Value = value;
                    Profile.SynchronizeWithPlayerPrefs(false);
                }
            }
        }

        /// <summary>
        /// Name is the key that Deserialize requires: a pilot without a non-empty name attribute is
        /// dropped. DisplayedName falls back to it.
        /// </summary>
        public string Name
        {
            get
            {
                return this.name;
            }
            set
            {
                this.name = value;
                Profile.SynchronizeWithPlayerPrefs(false);
            }
        }

        public bool NoHelicopters
        {
            get
            {
                return this.HelicoptersCount == 0;
            }
        }

        public Rank Rank
        {
            get
            {
                return RankHelper.GetRankByExperience(this.Experience);
            }
        }

        /// <summary>
        /// The list reference is replaced as a whole here. Deserialize and SetNewPilotData set the
        /// backing field directly instead, which skips the sync.
        /// </summary>
        public List<RewardData> Rewards
        {
            get
            {
                return this.rewards;
            }
            set
            {
                this.rewards = value;
                Profile.SynchronizeWithPlayerPrefs(false);
            }
        }

        /// <summary>
        /// Stored before the hit-based reward check, as in BulletHitCount.
        /// </summary>
        public int RocketHitCount
        {
            get
            {
                return this.rocketHitCount;
            }
            set
            {
                this.rocketHitCount = value;
                this.CheckRewardsByHits();
                Profile.SynchronizeWithPlayerPrefs(false);
            }
        }

        public int RocketShotCount
        {
            get
            {
                return this.rocketShotCount;
            }
            set
            {
                this.rocketShotCount = value;
                Profile.SynchronizeWithPlayerPrefs(false);
            }
        }

        /// <summary>
        /// Increments to team matches can present the join-based reward, the same as the
        /// death-match and victim Joined counters.
        /// </summary>
        public int TeamJoined
        {
            get
            {
                return this.teamJoined;
            }
            set
            {
                this.teamJoined = value;
                this.CheckRewardsByJoin();

                Profile.SynchronizeWithPlayerPrefs(false);
            }
        }

        public int TeamLeft
        {
            get
            {
                return this.teamLeft;
            }
            set
            {
                this.teamLeft = value;
                Profile.SynchronizeWithPlayerPrefs(false);
            }
        }

        public int TeamLost
        {
            get
            {
                return this.teamLost;
            }
            set
            {
                this.teamLost = value;
                Profile.SynchronizeWithPlayerPrefs(false);
            }
        }

        public int TeamWonBotOnly
        {
            get
            {
                return this.teamWonBotOnly;
            }
            set
            {
                this.teamWonBotOnly = value;
                Profile.SynchronizeWithPlayerPrefs(false);
            }
        }

        public int TeamWonNotOnlyBot
        {
            get
            {
                return this.teamWonNotOnlyBot;
            }
            set
            {
                this.teamWonNotOnlyBot = value;
                Profile.SynchronizeWithPlayerPrefs(false);
            }
        }

        /// <summary>
        /// Not serialized and not copied by SetNewPilotData. It starts at 0 for each instance and
        /// is only increased, by AddFlightSeconds.
        /// </summary>
        public int TodayFlightSeconds { get; private set; }

        /// <summary>
        /// Deserialize and SetNewPilotData write the backing list directly, so this setter's sync
        /// runs only for outside assignments.
        /// </summary>
        public List<UpgradeBonusBase> UpgradeBonuses
        {
            get
            {
                return this.upgradeBonuses;
            }
            set
            {
                this.upgradeBonuses = value;
                Profile.SynchronizeWithPlayerPrefs(false);
            }
        }

        /// <summary>
        /// The third mode's join counter, which also runs CheckRewardsByJoin before syncing.
        /// </summary>
        public int VictimJoined
        {
            get
            {
                return this.victimJoined;
            }
            set
            {
                this.victimJoined = value;
                this.CheckRewardsByJoin();
                Profile.SynchronizeWithPlayerPrefs(false);
            }
        }

        public int VictimLeft
        {
            get
            {
                return this.victimLeft;
            }
            set
            {
                this.victimLeft = value;
                Profile.SynchronizeWithPlayerPrefs(false);
            }
        }

        public int VictimLost
        {
            get
            {
                return this.victimLost;
            }
            set
            {
                this.victimLost = value;
                Profile.SynchronizeWithPlayerPrefs(false);
            }
        }

        public int VictimWonBotOnly
        {
            get
            {
                return this.victimWonBotOnly;
            }
            set
            {
                this.victimWonBotOnly = value;
                Profile.SynchronizeWithPlayerPrefs(false);
            }
        }

        public int VictimWonNotOnlyBot
        {
            get
            {
                return this.victimWonNotOnlyBot;
            }
            set
            {
                this.victimWonNotOnlyBot = value;
                Profile.SynchronizeWithPlayerPrefs(false);
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Deserialize: builds pilots from profile/pilots/pilot elements. Each attribute is read
        /// into a local that keeps its default when the attribute is missing. Pilots without a name
        /// are dropped, and a null profile or an empty match returns an empty list.
        /// </summary>
        public static List<PilotData> Deserialize(XmlNode profile)
        {
            // The flag is raised while the pilots are built and lowered again just before
            // returning. During that time the initializer's BoughtHelicopters and
            // CompletedMissions setters still call Profile.SynchronizeWithPlayerPrefs.
            Profile.SynchronizeWithPlayerPrefsOnDemandOnly = true;
            // 30 is only the initial capacity; the list grows past it if more pilot elements
            // exist.
            List<PilotData> toReturn = new List<PilotData>(30);
            if (profile != null)
            {
                // Relative XPath: only pilot elements directly under a pilots child of the given
                // node are read.
                XmlNodeList serializedPilots = profile.SelectNodes(string.Format("{0}/{1}", TagPilots, TagPilot));
                if (serializedPilots != null)
                {
                    foreach (XmlNode pilotXmlNode in serializedPilots)
                    {
                        // Elements without an attribute collection are skipped rather than
                        // producing a default pilot.
                        if (pilotXmlNode == null || pilotXmlNode.Attributes == null)
                        {
                            continue;
                        }

                        // Per-pilot defaults used when an attribute is absent. They match the
                        // constructor: DefaultMoney, a full default tank and a MinValue fuel
                        // timestamp.
                        bool isSelected = false;
                        string name = null;
                        int money = DefaultMoney;
                        int goldCoins = 0;
                        int experience = 0;
                        int frags = 0;
                        int deaths = 0;
                        int crahes = 0;
                        int fragsOnBots = 0;
                        int fragsOnPlayers = 0;
                        int flightSeconds = 0;

                        int bulletShotCount = 0;
                        int bulletHitCount = 0;
                        int rocketShotCount = 0;
                        int rocketHitCount = 0;
                        int autoRocketShotCount = 0;
                        int autoRocketHitCount = 0;
                        int deathMatchJoined = 0;
                        int deathMatchWonBotOnly = 0;
                        int deathMatchWonNotOnlyBot = 0;
                        int deathMatchLost = 0;
                        int deathMatchLeft = 0;
                        int teamJoined = 0;
                        int teamWonBotOnly = 0;
                        int teamWonNotOnlyBot = 0;
                        int teamLost = 0;
                        int teamLeft = 0;
                        int victimJoined = 0;
                        int victimWonBotOnly = 0;
                        int victimWonNotOnlyBot = 0;
                        int victimLost = 0;
                        int victimLeft = 0;

                        int fuelLevel = DefaultFuelMaxLevel;
                        int maxFuelLevel = DefaultFuelMaxLevel;
                        int bonusesCount = 0;
                        string lastFuelUpdateTime = DateTimeHelper.DateTimeToString(DateTime.MinValue);
                        string lastApplicationStartedTime = DateTimeHelper.DateTimeToString(DateTime.Now);
                        string displayedName = null;

                        if (pilotXmlNode.Attributes[AttributeSelected] != null)
                        {
                            isSelected = true;
                        }

                        if (pilotXmlNode.Attributes[AttributePilotName] != null)
                        {
                            name = pilotXmlNode.Attributes[AttributePilotName].Value;
                        }

                        if (pilotXmlNode.Attributes[AttributeMoney] != null)
                        {
                            // int.TryParse writes 0 to its out argument on failure. An attribute
                            // that is present but unparsable therefore yields 0, not DefaultMoney;
                            // only a missing attribute keeps the default.
                            int.TryParse(pilotXmlNode.Attributes[AttributeMoney].Value, out money);
                        }

                        if (pilotXmlNode.Attributes[AttributeGold] != null)
                        {
                            int.TryParse(pilotXmlNode.Attributes[AttributeGold].Value, out goldCoins);
                        }

                        if (pilotXmlNode.Attributes[AttributeExperience] != null)
                        {
                            int.TryParse(pilotXmlNode.Attributes[AttributeExperience].Value, out experience);
                        }

                        if (pilotXmlNode.Attributes[AttributeFrags] != null)
                        {
                            int.TryParse(pilotXmlNode.Attributes[AttributeFrags].Value, out frags);
                        }

                        if (pilotXmlNode.Attributes[AttributeDeaths] != null)
                        {
                            int.TryParse(pilotXmlNode.Attributes[AttributeDeaths].Value, out deaths);
                        }

                        if (pilotXmlNode.Attributes[AttributeCrahes] != null)
                        {
                            int.TryParse(pilotXmlNode.Attributes[AttributeCrahes].Value, out crahes);
                        }

                        if (pilotXmlNode.Attributes[AttributeFragsOnBots] != null)
                        {
                            int.TryParse(pilotXmlNode.Attributes[AttributeFragsOnBots].Value, out fragsOnBots);
                        }

                        if (pilotXmlNode.Attributes[AttributeFragsOnPlayers] != null)
                        {
                            int.TryParse(pilotXmlNode.Attributes[AttributeFragsOnPlayers].Value, out fragsOnPlayers);
                        }

                        if (pilotXmlNode.Attributes[AttributeFlightSeconds] != null)
                        {
                            int.TryParse(
                                         pilotXmlNode.Attributes[AttributeFlightSeconds].Value,
                                         out flightSeconds);
                        }

                        // The remaining counters use ParseIntFromAttribute, which has the same
                        // missing-versus-malformed behaviour as the explicit TryParse blocks
                        // above.
                        PilotData.ParseIntFromAttribute(
                                                        pilotXmlNode, 
                                                        PilotData.AttributeBulletShotCount, 
                                                        ref bulletShotCount);

                        PilotData.ParseIntFromAttribute(
                                                        pilotXmlNode, 
                                                        PilotData.AttributeBulletHitCount, 
                                                        ref bulletHitCount);
                        PilotData.ParseIntFromAttribute(
                                                        pilotXmlNode, 
                                                        PilotData.AttributeRocketShotCount, 
                                                        ref rocketShotCount);

                        PilotData.ParseIntFromAttribute(
                                                        pilotXmlNode, 
                                                        PilotData.AttributeRocketHitCount, 
                                                        ref rocketHitCount);
                        PilotData.ParseIntFromAttribute(
                                                        pilotXmlNode, 
                                                        PilotData.AttributeAutoRocketShotCount, 
                                                        ref autoRocketShotCount);

                        PilotData.ParseIntFromAttribute(
                                                        pilotXmlNode, 
                                                        PilotData.AttributeAutoRocketHitCount, 
                                                        ref autoRocketHitCount);

                        PilotData.ParseIntFromAttribute(
                                                        pilotXmlNode, 
                                                        PilotData.AttributeDeathMatchJoined, 
                                                        ref deathMatchJoined);

                        PilotData.ParseIntFromAttribute(
                                                        pilotXmlNode, 
                                                        PilotData.AttributeDeathMatchWonBotOnly, 
                                                        ref deathMatchWonBotOnly);


                        PilotData.ParseIntFromAttribute(
                                                        pilotXmlNode, 
                                                        PilotData.AttributeDeathMatchWonNotOnlyBot, 
                                                        ref deathMatchWonNotOnlyBot);

                        PilotData.ParseIntFromAttribute(
                                                        pilotXmlNode, 
                                                        PilotData.AttributeDeathMatchLost, 
                                                        ref deathMatchLost);

                        PilotData.ParseIntFromAttribute(
                                                        pilotXmlNode, 
                                                        PilotData.AttributeDeathMatchLeft, 
                                                        ref deathMatchLeft);

                        PilotData.ParseIntFromAttribute(
                                                        pilotXmlNode, 
                                                        PilotData.AttributeTeamJoined, ref teamJoined);

                        PilotData.ParseIntFromAttribute(
                                                        pilotXmlNode, 
                                                        PilotData.AttributeTeamWonBotOnly, 
                                                        ref teamWonBotOnly);

                        PilotData.ParseIntFromAttribute(
                                                        pilotXmlNode, 
                                                        PilotData.AttributeTeamWonNotOnlyBot, 
                                                        ref teamWonNotOnlyBot);

                        PilotData.ParseIntFromAttribute(
                                                        pilotXmlNode, 
                                                        PilotData.AttributeTeamLost, 
                                                        ref teamLost);

                        PilotData.ParseIntFromAttribute(
                                                        pilotXmlNode, 
                                                        PilotData.AttributeTeamLeft, 
                                                        ref teamLeft);

                        PilotData.ParseIntFromAttribute(
                                                        pilotXmlNode, 
                                                        PilotData.AttributeVictimJoined, 
                                                        ref victimJoined);

                        PilotData.ParseIntFromAttribute(
                                                        pilotXmlNode, 
                                                        PilotData.AttributeVictimWonBotOnly, 
                                                        ref victimWonBotOnly);

                        PilotData.ParseIntFromAttribute(
                                                        pilotXmlNode, 
                                                        PilotData.AttributeVictimWonNotOnlyBot, 
                                                        ref victimWonNotOnlyBot);

                        PilotData.ParseIntFromAttribute(
                                                        pilotXmlNode, 
                                                        PilotData.AttributeVictimLost, 
                                                        ref victimLost);

                        PilotData.ParseIntFromAttribute(
                                                        pilotXmlNode, 
                                                        PilotData.AttributeVictimLeft, 
                                                        ref victimLeft);

                        // Example: with no fl attribute, fuelLevel stays 1200. With fl="abc", it
                        // becomes 0 and the pilot loads with an empty tank. The value is not
                        // clamped to maxFuelLevel here.
                        PilotData.ParseIntFromAttribute(pilotXmlNode, PilotData.AttributeFuelLevel, ref fuelLevel);
                        PilotData.ParseIntFromAttribute(
                                                        pilotXmlNode, 
                                                        PilotData.AttributeMaxFuelLevel, 
                                                        ref maxFuelLevel);

                        PilotData.ParseIntFromAttribute(
                                                        pilotXmlNode, 
                                                        PilotData.AttributeBonusesCount, 
                                                        ref bonusesCount);

                        // Time strings are taken verbatim. Their format is only checked later,
                        // when the LastFuelUpdateTime or LastApplicationStartedTime getter parses
                        // them.
                        if (pilotXmlNode.Attributes[AttributeLastFuelUpdateTime] != null)
                        {
                            lastFuelUpdateTime = pilotXmlNode.Attributes[AttributeLastFuelUpdateTime].Value;
                        }

                        if (pilotXmlNode.Attributes[AttributeLastApplicationStartedTime] != null)
                        {
                            lastApplicationStartedTime =
                                pilotXmlNode.Attributes[AttributeLastApplicationStartedTime].Value;
                        }

                        if (pilotXmlNode.Attributes[AttributeDisplayedName] != null)
                        {
                            displayedName = pilotXmlNode.Attributes[AttributeDisplayedName].Value;
                        }

                        // Pilots are dropped when the name is missing or empty, which is also the
                        // result when the name attribute exists but is blank.
                        if (!string.IsNullOrEmpty(name))
                        {
                            // Field initializers and the constructor run first, then this block
                            // overwrites them. experience, money and gold set .Value on the
                            // existing wrappers, bypassing the Experience jump check and the
                            // MaxAllowedGameMoney limit. Lowercase targets skip reward checks,
                            // wear and sync; only BoughtHelicopters and CompletedMissions go
                            // through setters.
                            var addPilot = new PilotData(name, isSelected)
                                           {
                                               BoughtHelicopters = HelicopterData.Deserialize(pilotXmlNode), 
                                               experience = { Value = experience }, 
                                               money = { Value = money }, 
                                               gold = { Value = goldCoins }, 
                                               CompletedMissions = MissionData.Deserialize(pilotXmlNode), 
                                               rewards = RewardData.Deserialize(pilotXmlNode), 
                                               upgradeBonuses =
                                                   UpgradeBonusBase.Deserialize(pilotXmlNode), 
                                               frags = frags, 
                                               deaths = deaths, 
                                               crashes = crahes, 
                                               fragsOnBots = fragsOnBots, 
                                               fragsOnPlayers = fragsOnPlayers, 
                                               flightSeconds = flightSeconds, 
                                               bulletShotCount = bulletShotCount, 
                                               bulletHitCount = bulletHitCount, 
                                               rocketShotCount = rocketShotCount, 
                                               rocketHitCount = rocketHitCount, 
                                               autoRocketShotCount = autoRocketShotCount, 
                                               autoRocketHitCount = autoRocketHitCount, 
                                               deathMatchJoined = deathMatchJoined, 
                                               deathMatchWonBotOnly = deathMatchWonBotOnly, 
                                               deathMatchWonNotOnlyBot = deathMatchWonNotOnlyBot, 
                                               deathMatchLost = deathMatchLost, 
                                               deathMatchLeft = deathMatchLeft, 
                                               teamJoined = teamJoined, 
                                               teamWonBotOnly = teamWonBotOnly, 
                                               teamWonNotOnlyBot = teamWonNotOnlyBot, 
                                               teamLost = teamLost, 
                                               teamLeft = teamLeft, 
                                               victimJoined = victimJoined, 
                                               victimWonBotOnly = victimWonBotOnly, 
                                               victimWonNotOnlyBot = victimWonNotOnlyBot, 
                                               victimLost = victimLost, 
                                               victimLeft = victimLeft, 
                                               fuelLevel = fuelLevel, 
                                               maxFuelLevel = maxFuelLevel, 
                                               bonusesCount = bonusesCount, 
                                               lastFuelUpdateTime = lastFuelUpdateTime, 
                                               lastApplicationStartedTime = lastApplicationStartedTime, 
                                               displayedName = !string.IsNullOrEmpty(displayedName)
                                                                   ? displayedName
                                                                   : name, 
                                           };
                            toReturn.Add(addPilot);
                        }
                    }
                }
            }

            // Reset on the normal path after all pilots are built.
            Profile.SynchronizeWithPlayerPrefsOnDemandOnly = false;
            return toReturn;
        }

        /// <summary>
        /// Serialize: builds the pilots XML by string formatting. Only Name and DisplayedName pass
        /// through SecurityElement.Escape; the other values are numbers or stored time strings.
        /// Each pilot's helicopters, missions, rewards and bonuses are appended as child content
        /// from their own Serialize methods.
        /// </summary>
        public static string Serialize(List<PilotData> pilots)
        {
            var toReturn = new StringBuilder(100);
            toReturn.Append(string.Format("<{0}>", TagPilots));

            foreach (PilotData pilotToAdd in pilots)
            {
                // A selected pilot gets a leading selected="" attribute. Deserialize tests only
                // for the presence of this attribute.
                string pilotAttribute = pilotToAdd.IsSelected ? string.Format(" {0}=\"\"", AttributeSelected) : string.Empty;
                // Opens the pilot tag and writes nine attribute pairs by position. Money,
                // Experience, Crashes, Deaths, FragsOnBots, FragsOnPlayers and FlightSeconds go
                // through getters, so reading Money may run its jailbreak reset; frags uses the
                // field to avoid saving the summed total.
                toReturn.Append(
                                string.Format(
                                              "<{0}{1} {2}=\"{3}\" {4}=\"{5}\" {6}=\"{7}\" {8}=\"{9}\" {10}=\"{11}\" {12}=\"{13}\" {14}=\"{15}\" {16}=\"{17}\" {18}=\"{19}\"", 
                                              TagPilot, 
                                              pilotAttribute, 
                                              AttributePilotName, 
                                              System.Security.SecurityElement.Escape(pilotToAdd.Name), 
                                              AttributeMoney, 
                                              pilotToAdd.Money, 
                                              AttributeExperience, 
                                              pilotToAdd.Experience, 
                                              AttributeFrags, 
                                              pilotToAdd.frags, 
                                              AttributeCrahes, 
                                              pilotToAdd.Crashes, 
                                              AttributeDeaths, 
                                              pilotToAdd.Deaths, 
                                              AttributeFragsOnBots, 
                                              pilotToAdd.FragsOnBots, 
                                              AttributeFragsOnPlayers, 
                                              pilotToAdd.FragsOnPlayers, 
                                              AttributeFlightSeconds, 
                                              pilotToAdd.FlightSeconds));

                // From here on, each attribute is written with SerializeParameter as a leading
                // space plus name="value". The tag stays open until the closing block below.
                toReturn.Append(
                                PilotData.SerializeParameter(
                                                             PilotData.AttributeBulletShotCount, 
                                                             pilotToAdd.bulletShotCount));

                toReturn.Append(
                                PilotData.SerializeParameter(PilotData.AttributeBulletHitCount, pilotToAdd.bulletHitCount));
                toReturn.Append(
                                PilotData.SerializeParameter(
                                                             PilotData.AttributeRocketShotCount, 
                                                             pilotToAdd.rocketShotCount));

                toReturn.Append(
                                PilotData.SerializeParameter(
                                                             PilotData.AttributeRocketHitCount, 
                                                             pilotToAdd.rocketHitCount));

                toReturn.Append(
                                PilotData.SerializeParameter(
                                                             PilotData.AttributeAutoRocketShotCount, 
                                                             pilotToAdd.autoRocketShotCount));

                toReturn.Append(
                                PilotData.SerializeParameter(
                                                             PilotData.AttributeAutoRocketHitCount, 
                                                             pilotToAdd.autoRocketHitCount));

                toReturn.Append(
                                PilotData.SerializeParameter(
                                                             PilotData.AttributeDeathMatchJoined, 
                                                             pilotToAdd.deathMatchJoined));

                toReturn.Append(
                                PilotData.SerializeParameter(
                                                             PilotData.AttributeDeathMatchWonBotOnly, 
                                                             pilotToAdd.deathMatchWonBotOnly));

                toReturn.Append(
                                PilotData.SerializeParameter(
                                                             PilotData.AttributeDeathMatchWonNotOnlyBot, 
                                                             pilotToAdd.deathMatchWonNotOnlyBot));

                toReturn.Append(
                                PilotData.SerializeParameter(
                                                             PilotData.AttributeDeathMatchLost, 
                                                             pilotToAdd.deathMatchLost));

                toReturn.Append(
                                PilotData.SerializeParameter(
                                                             PilotData.AttributeDeathMatchLeft, 
                                                             pilotToAdd.deathMatchLeft));

                toReturn.Append(
                                PilotData.SerializeParameter(PilotData.AttributeTeamJoined, pilotToAdd.teamJoined));

                toReturn.Append(
                                PilotData.SerializeParameter(
                                                             PilotData.AttributeTeamWonBotOnly, 
                                                             pilotToAdd.teamWonBotOnly));

                toReturn.Append(
                                PilotData.SerializeParameter(
                                                             PilotData.AttributeTeamWonNotOnlyBot, 
                                                             pilotToAdd.teamWonNotOnlyBot));

                toReturn.Append(
                                PilotData.SerializeParameter(PilotData.AttributeTeamLost, pilotToAdd.teamLost));

                toReturn.Append(
                                PilotData.SerializeParameter(PilotData.AttributeTeamLeft, pilotToAdd.teamLeft));

                toReturn.Append(
                                PilotData.SerializeParameter(
                                                             PilotData.AttributeVictimJoined, 
                                                             pilotToAdd.victimJoined));

                toReturn.Append(
                                PilotData.SerializeParameter(
                                                             PilotData.AttributeVictimWonBotOnly, 
                                                             pilotToAdd.victimWonBotOnly));

                toReturn.Append(
                                PilotData.SerializeParameter(
                                                             PilotData.AttributeVictimWonNotOnlyBot, 
                                                             pilotToAdd.victimWonNotOnlyBot));

                toReturn.Append(
                                PilotData.SerializeParameter(PilotData.AttributeVictimLost, pilotToAdd.victimLost));

                toReturn.Append(
                                PilotData.SerializeParameter(PilotData.AttributeVictimLeft, pilotToAdd.victimLeft));

                toReturn.Append(
                                PilotData.SerializeParameter(PilotData.AttributeFuelLevel, pilotToAdd.fuelLevel));

                toReturn.Append(
                                PilotData.SerializeParameter(
                                                             PilotData.AttributeMaxFuelLevel, 
                                                             pilotToAdd.maxFuelLevel));

                toReturn.Append(
                                PilotData.SerializeParameter(
                                                             PilotData.AttributeBonusesCount, 
                                                             pilotToAdd.bonusesCount));

                // The fuel timestamp and the start time are written as the raw stored strings, the
                // same text Deserialize reads back without parsing.
                toReturn.Append(
                                PilotData.SerializeParameter(
                                                             PilotData.AttributeLastFuelUpdateTime, 
                                                             pilotToAdd.lastFuelUpdateTime));

                toReturn.Append(
                                PilotData.SerializeParameter(
                                                             PilotData.AttributeLastApplicationStartedTime, 
                                                             pilotToAdd.lastApplicationStartedTime));

                // The DisplayedName getter is used here, so an empty stored name is saved as Name.
                toReturn.Append(
                                PilotData.SerializeParameter(
                                                             PilotData.AttributeDisplayedName, 
                                                             System.Security.SecurityElement.Escape(pilotToAdd.DisplayedName)));

                // Gold is read through the wrapper directly, not through the Gold property, so
                // writing out the profile does not trigger the Gold getter's reset check.
                toReturn.Append(
                                PilotData.SerializeParameter(
                                                             PilotData.AttributeGold, 
                                                             pilotToAdd.gold.Value));

                // Closes the start tag, appends the four child serializations in the order
                // helicopters, missions, rewards, bonuses, then closes the pilot element.
                toReturn.Append(
                                string.Format(
                                              ">{1}{2}{3}{4}</{0}>", 
                                              PilotData.TagPilot, 
                                              HelicopterData.Serialize(pilotToAdd.BoughtHelicopters), 
                                              MissionData.Serialize(pilotToAdd.CompletedMissions), 
                                              RewardData.Serialize(pilotToAdd.rewards), 
                                              UpgradeBonusBase.Serialize(
                                                                         pilotToAdd
                                                                            .upgradeBonuses)));
            }

            toReturn.Append(string.Format("</{0}>", TagPilots));

            return toReturn.ToString();
        }

        /// <summary>
        /// Scales the increment by the boost percentage, rounds it to an int and assigns through
        /// the Experience setter. Example: 100 with a factor of 1.25 adds 125, unless the jump
        /// guard rejects it.
        /// </summary>
        public void AddExperience(int expIncrement)
        {
            this.Experience += Mathf.RoundToInt(expIncrement * HelicopterBoosts.GetExperiencePercentage());
        }

        /// <summary>
        /// Adds to both lifetime and today's counters, then spends fuel. The FlightSeconds setter
        /// runs the flight reward check before fuel is reduced.
        /// </summary>
        public void AddFlightSeconds(int extraFlightSecondsOfHelicopter)
        {
            this.FlightSeconds += extraFlightSecondsOfHelicopter;
            this.TodayFlightSeconds += extraFlightSecondsOfHelicopter;
            this.ManageFuel(extraFlightSecondsOfHelicopter);
        }

        /// <summary>
        /// Same scaling as AddExperience, applied to money. Example: 1000 with a factor of 1.1 adds
        /// 1100. The Money setter drops the change if the total would exceed MaxAllowedGameMoney.
        /// </summary>
        public void AddMoneyWithBoost(int moneyIncrement)
        {
            this.Money += Mathf.RoundToInt(moneyIncrement * HelicopterBoosts.GetMoneyPercentage());
        }

        /// <summary>
        /// Integer division: a max fuel of 1200 gives 0 upgrades, and 3600 gives 2. A non-multiple
        /// such as 2000 rounds down to 0.
        /// </summary>
        public int GetFuelUpdradeCount()
        {
            return this.MaxFuelLevel / PilotData.UpgradeFuelTime - 1;
        }

        /// <summary>
        /// Refuel: calls GuiMenuManager.FillFuelAutomatically first. Then, only if gold covers
        /// MoneyHelper.GetCostInGoldOfRefuel(), it deducts that cost and fills the tank to
        /// MaxFuelLevel; otherwise nothing on the pilot changes.
        /// </summary>
        public void Refuel()
        {
            GuiMenuManager.FillFuelAutomatically();
            int refuelGoldCoinsCost = MoneyHelper.GetCostInGoldOfRefuel();
            // Both this read and the one in the subtraction go through the Gold getter and its
            // jailbreak check, which can reset the balance to 1 before the comparison.
            if (this.Gold >= refuelGoldCoinsCost)
            {
                this.Gold -= refuelGoldCoinsCost;
                this.FuelLevel = this.MaxFuelLevel;
            }
        }

        /// <summary>
        /// Copies another pilot's state into this instance by direct field assignment, so no reward
        /// checks or wear run. Name, displayedName, bonusesCount and lastApplicationStartedTime are
        /// not assigned here and keep this instance's values. The lists become the same List
        /// objects as pilotToSet's.
        /// </summary>
        public void SetNewPilotData(PilotData pilotToSet)
        {
            this.IsSelected = pilotToSet.IsSelected;
            this.BoughtHelicopters = pilotToSet.BoughtHelicopters;
            // Clears the cached helicopter so the next Helicopter read selects from the newly
            // assigned BoughtHelicopters rather than returning a helicopter from the old list.
            this.Helicopter = null;
            this.experience = pilotToSet.experience;
            this.money = pilotToSet.money;
            this.gold = pilotToSet.gold;
            this.CompletedMissions = pilotToSet.CompletedMissions;
            this.rewards = pilotToSet.rewards;
            this.upgradeBonuses = pilotToSet.upgradeBonuses;
            this.frags = pilotToSet.frags;
            this.deaths = pilotToSet.deaths;
            this.crashes = pilotToSet.crashes;
            this.fragsOnBots = pilotToSet.fragsOnBots;
            this.fragsOnPlayers = pilotToSet.fragsOnPlayers;
            this.flightSeconds = pilotToSet.flightSeconds;
            this.bulletShotCount = pilotToSet.bulletShotCount;
            this.bulletHitCount = pilotToSet.bulletHitCount;
            this.rocketShotCount = pilotToSet.rocketShotCount;
            this.rocketHitCount = pilotToSet.rocketHitCount;
            this.autoRocketShotCount = pilotToSet.autoRocketShotCount;
            this.autoRocketHitCount = pilotToSet.autoRocketHitCount;
            this.deathMatchJoined = pilotToSet.deathMatchJoined;
            this.deathMatchWonBotOnly = pilotToSet.deathMatchWonBotOnly;
            this.deathMatchWonNotOnlyBot = pilotToSet.deathMatchWonNotOnlyBot;
            this.deathMatchLost = pilotToSet.deathMatchLost;
            this.deathMatchLeft = pilotToSet.deathMatchLeft;
            this.teamJoined = pilotToSet.teamJoined;
            this.teamWonBotOnly = pilotToSet.teamWonBotOnly;
            this.teamWonNotOnlyBot = pilotToSet.teamWonNotOnlyBot;
            this.teamLost = pilotToSet.teamLost;
            this.teamLeft = pilotToSet.teamLeft;
            this.victimJoined = pilotToSet.victimJoined;
            this.victimWonBotOnly = pilotToSet.victimWonBotOnly;
            this.victimWonNotOnlyBot = pilotToSet.victimWonNotOnlyBot;
            this.victimLost = pilotToSet.victimLost;
            this.victimLeft = pilotToSet.victimLeft;
            this.fuelLevel = pilotToSet.fuelLevel;
            this.maxFuelLevel = pilotToSet.maxFuelLevel;
            this.lastFuelUpdateTime = pilotToSet.lastFuelUpdateTime;
        }

        /// <summary>
        /// Costs 400 gold, adds one default tank of capacity and fills it. When gold is below 400,
        /// nothing changes.
        /// </summary>
        public void UpgradeFuel()
        {
            if (this.Gold >= 400)
            {
                this.Gold -= 400;
                // Capacity is raised before FuelLevel is assigned, so the setter clamps against
                // the new maximum. Example: 1200 becomes 2400 and fuel becomes 2400; reversing the
                // two lines would cap fuel at the old 1200.
                this.MaxFuelLevel += 1200;
                this.FuelLevel = this.MaxFuelLevel;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Leaves value untouched when the attribute is absent. When it is present, TryParse
        /// overwrites value, with 0 on a parse failure.
        /// </summary>
        private static void ParseIntFromAttribute(XmlNode pilotXmlNode, string attribute, ref int value)
        {
            if (pilotXmlNode.Attributes[attribute] != null)
            {
                int.TryParse(pilotXmlNode.Attributes[attribute].Value, out value);
            }
        }

        /// <summary>
        /// Produces a leading space and name="value" using the object's default string form. The
        /// value is not escaped, so callers escape text themselves, as Serialize does for
        /// DisplayedName.
        /// </summary>
        private static string SerializeParameter(string attribute, object parameter)
        {
            return string.Format(" {0}=\"{1}\"", attribute, parameter);
        }

        /// <summary>
        /// Called from the FlightSeconds setter after the new value is stored.
        /// </summary>
        private void CheckRewardsByFlight()
        {
            RewardExperienced.CheckAndPresent();
        }

        /// <summary>
        /// Runs after any change to FragsOnBots or FragsOnPlayers. Sniper and Warrior decide and
        /// present on their own; each later reward is presented through RewardHelper only when its
        /// NeedToPresent returns true. Several can be presented in one call.
        /// </summary>
        private void CheckRewardsByFrags()
        {
            RewardSniper.CheckAndPresent();
            RewardWarrior.CheckAndPresent();
            if (RewardGoldStarOfHero.NeedToPresent())
            {
                RewardHelper.PresentReward(Reward.GoldStarOfHero);
            }

            if (RewardMedalOfOrderForServicesToMotherland.NeedToPresent())
            {
                RewardHelper.PresentReward(Reward.MedalOfOrderForServicesToMotherland);
            }

            if (RewardOrderForSpecialServices.NeedToPresent())
            {
                RewardHelper.PresentReward(Reward.OrderForSpecialServices);
            }

            if (RewardStGeorgeCrossOf4ThDegree.NeedToPresent())
            {
                RewardHelper.PresentReward(Reward.StGeorgeCrossOf4ThDegree);
            }

            if (RewardStGeorgeCrossOf1StDegree.NeedToPresent())
            {
                RewardHelper.PresentReward(Reward.StGeorgeCrossOf1StDegree);
            }

            if (RewardGoldStarMedal.NeedToPresent())
            {
                RewardHelper.PresentReward(Reward.GoldStarMedal);
            }

            if (RewardDistinguishedFlyingCross.NeedToPresent())
            {
                RewardHelper.PresentReward(Reward.DistinguishedFlyingCross);
            }
        }

        /// <summary>
        /// Called from the BulletHitCount and RocketHitCount setters, not from the auto-rocket hit
        /// counter.
        /// </summary>
        private void CheckRewardsByHits()
        {
            RewardSniper.CheckAndPresent();
        }

        /// <summary>
        /// Called from each of the three Joined setters after the counter is stored.
        /// </summary>
        private void CheckRewardsByJoin()
        {
            if (RewardBronzeStarMedal.NeedToPresent())
            {
                RewardHelper.PresentReward(Reward.BronzeStarMedal);
            }
        }

        /// <summary>
        /// ManageFuel: burns one fuel unit per flight second, but only for positive seconds and
        /// only when Version.IsIOs is true. The FuelLevel setter then stamps the time and clamps at
        /// 0.
        /// </summary>
        private void ManageFuel(int extraFlightSecondsOfHelicopter)
        {
            if (extraFlightSecondsOfHelicopter > 0)
            {
                if (Version.IsIOs)
                {
                    // Fuel is skipped only when a training mission is loaded and the skip flag is
                    // set at the same time. Example: 30 seconds in normal play takes fuel from
                    // 1200 to 1170.
                    if (!PlayerFactory.IsTrainingLoaded || !PlayerFactory.IsSkipManageFuelLevelMission)
                    {
                        this.FuelLevel -= extraFlightSecondsOfHelicopter;
                    }
                }
            }
        }

        #endregion
    }
}

/*
 * Keeps the per-player rating table of a timed round and turns it into experience and money when
 * the round ends. Hits change ratings by a weight from CalculateRating, drawn from the target's
 * own rating, while Hit adds weighted damage to allHits, which raises the experience ceiling. The
 * table moves between peers as a delimited string: GetRatingString writes it and ParseAndSetRating
 * rebuilds players from it, so each parse replaces the whole table. Tick, SetLeftTime and
 * SynkRating drive the countdown, and reaching zero raises RoundFinished; CalculateExperience then
 * parses the final string and pays the local pilot.
 */
using Assets.Resources.Objects.Helicopters.Scripts;
using Assets.Scripts.Localization;
using Irrelevant.Assets.Scripts.GUI;
using Irrelevant.Assets.Scripts.Utils;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;

namespace Irrelevant.Assets.Scripts.World.Players
{
    public class PlayersRating
    {
        /// <summary>
        /// These delimiters define the string format, e.g. "3:1.5,2,0;7:-0.75,0,1|120": entries are
        /// split by ';', id from values by ':', and rating, hits and deaths by ','; '|' comes
        /// before the allHits total.
        /// </summary>
        private const char EnumerationDelimiter = ',';
        /// <summary>
        /// Base experience per hit in HitOpponent; in the training free-fly mission it also serves
        /// as the round's minimum experience.
        /// </summary>
        private const int HelicopterHitExperience = 500;
        private const char ItemsDelimiter = ';';
        private const int MaxHitRating = 2;
        private const int MaxRoundExperience = 26000;
        private const int MinRoundExperience = 1000;
        private const char RatingDelimiter = '|';
        private const int StartRating = 0;
        private const char ValuesDelimiter = ':';
        /// <summary>
        /// Weighted damage summed by Hit and carried after '|' in the rating string; the larger it
        /// is, the closer minExp climbs to the round ceiling.
        /// </summary>
        private long allHits;
        /// <summary>
        /// Recreated by every ParseAndSetRating call and grown lazily by InitializePlayer.
        /// </summary>
        private Dictionary<int, RatingRecord> players;
        private float leftGameTime = float.MaxValue;

        /// <summary>
        /// This handler casts the sender to Helicopter, which OnUserCrashed supplies; because the
        /// event starts with a handler, raising it needs no null check.
        /// </summary>
        public event EventHandler UserCrashed = (o, e) =>
            {
                GuiManager.Instance.AddMessage(string.Format(LocalizationManager.ToLocalizedString(LocalizationKey.UserCrashed),
                    ((Helicopter)o).UserName), 5f);
                
            };
        public event EventHandler<UserHitEventArgs> UserHit = (o, e) =>
            {
                GuiManager.Instance.AddMessage(string.Format(LocalizationManager.ToLocalizedString(LocalizationKey.UserKilled),
                    e.Helicopter.UserName, e.OpponentHelicopter.UserName), 5f);
            };

        /// <summary>
        /// The time is set before any table exists, and a gameTime of zero or less finishes the
        /// round before any RoundFinished subscriber can attach. The table is seeded from the
        /// current helicopters only when no start rating is given.
        /// </summary>
        public PlayersRating(List<Helicopter> helicopters, float gameTime, string startRating = null)
        {
            GuiManager.Instance.ShowTimer(true);
            LeftGameTime = gameTime;
            ParseAndSetRating(startRating);
            if (string.IsNullOrEmpty(startRating))
            {
                UpdatePlayers(helicopters);
            }
        }

        public event EventHandler RoundFinished;

        public float LeftGameTime
        {
            get { return leftGameTime; }
            private set
            {
                leftGameTime = value;
                // Zero or below ends the round through FinishRound and leaves LeftTime and the GUI
                // timer as they were.
                if (leftGameTime <= 0)
                {
                    FinishRound();
                }
                else
                {
                    // LeftTime is the value truncated to whole seconds, e.g. 12.7 gives 12.
                    // Because the comparison is against the new float itself, a value that is
                    // already whole, such as 12.0, leaves LeftTime and the timer untouched.
                    int intleftGameTime = (int) leftGameTime;
                    if (intleftGameTime != LeftGameTime)
                    {
                        LeftTime = intleftGameTime;
                        GuiManager.Instance.SetTimer(LeftTime);
                    }
                }
            }
        }

        public int LeftTime { get; private set; }

        public int PlayersCount
        {
            get { return players != null ? players.Count : 0; }
        }

        /// <summary>
        /// Ranks players from the final rating string and computes experience and money for each
        /// one still in the helicopter dictionary. Nothing is computed when the local helicopter is
        /// missing. Results are then paid to the local profile, and outside training the win or
        /// loss is counted.
        /// </summary>
        public Dictionary<int, RoundResult> CalculateExperience(string ratingString, out Team winTeam)
        {
            int roundExperience = PlayerFactory.IsTrainingFreeFlyMission
                                      ? MaxRoundExperience / 2
                                      : MaxRoundExperience;
            int minRoundExperience = PlayerFactory.IsTrainingFreeFlyMission
                                         ? HelicopterHitExperience
                                         : MinRoundExperience;

            GuiManager.Instance.SetTimer(0);

            // The time is zeroed through the field, not the property, so FinishRound is not
            // triggered again here.
            leftGameTime = 0;
            LeftTime = 0;
            ParseAndSetRating(ratingString);

            Dictionary<int, RoundResult> roundResults = new Dictionary<int, RoundResult>();

            var ratingTable = GetRatingTable(out winTeam);
            if (ratingTable.Count > 0)
            {
                // The table is sorted highest first, so the last entry has the lowest rating.
                // Adding its absolute value lifts a negative lowest rating to 0, e.g. ratings 2,
                // 0.5 and -1.5 become 3.5, 2 and 0.
                KeyValuePair<int, RatingRecord> worst = ratingTable[ratingTable.Count - 1];
                var worstRating = Mathf.Abs(worst.Value.Rating);

                // minExp grows from the floor toward the ceiling as allHits rises. With no hits
                // the power is 1, so minExp = 26000 - 25000 = 1000. With RoundStake 10 and allHits
                // 10, 1.1^-10 ≈ 0.386 gives about 16360.
                float minExp = roundExperience - (roundExperience - minRoundExperience) * Mathf.Pow((1 + 1f / Options.RoundStake), -allHits);
                
                Helicopter helicopter = PlayerFactory.GetMineHelicopter();
                if (helicopter != null)
                {
                    // Both multipliers come from the local helicopter's model and are applied to
                    // every player's result.
                    float heliExperienceMultiplier = RankHelper.GetHelicopterExperienceMultiplier(helicopter.HelicopterModelType.GetValueOrDefault());
                    float heliMoneyMyltiplier = RankHelper.GetHelicopterMoneyMultiplier(helicopter.HelicopterModelType.GetValueOrDefault());

                    Dictionary<int, Helicopter> helicopters = PlayerFactory.GetHelicoptersDictionary();
                    foreach (var pair in ratingTable)
                    {
                        int playerId = pair.Key;
                        if (helicopters.ContainsKey(playerId))
                        {
                            Helicopter roundHelicopter = helicopters[playerId];
                            float rating = pair.Value.Rating + worstRating;
                            // Experience rises from minRoundExperience at shifted rating 0 toward
                            // minExp: with minExp 5000 and rating 2, 1.4^-2 ≈ 0.51 gives 5000 -
                            // 4000 × 0.51 ≈ 2960 before the multiplier. Money is that experience
                            // times the money multiplier, rounded.
                            float playerExperience = (minExp - (minExp - minRoundExperience) * Mathf.Pow(1.4f, -rating)) * heliExperienceMultiplier;
                            int playerMoney = Mathf.RoundToInt(playerExperience*heliMoneyMyltiplier);
                            roundResults.Add(
                                playerId,
                                new RoundResult
                                    {
                                        Experience = playerExperience,
                                        Money = playerMoney,
                                        HitCount = pair.Value.HitCount,
                                        DeathCount = pair.Value.DeathCount,
                                        Team = roundHelicopter.PlayerTeam,
                                        Rank = roundHelicopter.Rank,
                                        UserName = roundHelicopter.UserName,
                                        UserColor = (roundHelicopter.UserId == -1
                                                         ? ColorHelper.AlmostWhiteColor
                                                         : GuiColorManager.GetColorById(roundHelicopter.UserId))
                                    });
                        }
                    }
                }

                // This also runs with no results, and then only records the rank before and after.
                AddExperienceAndMoney(roundResults, winTeam);

                if (!PlayerFactory.IsTrainingFreeFlyMission)
                {
                    CalculateGameStatistic(ratingTable);
                }
            }

            return roundResults;
        }

        /// <summary>
        /// In death match and team games, the crashed player loses one full weight of their own
        /// rating and a death is counted. CalculateRating registers an unknown id first. The crash
        /// message and table refresh happen in every mode.
        /// </summary>
        public void CollisionDeath(int playerId)
        {
            switch (Options.GameType)
            {
                case GameType.DeathMatch:
                case GameType.TeamGame:
                    float rating = CalculateRating(playerId);
                    AddRating(playerId, -rating);
                    break;
            }

            var helicopter = PlayerFactory.GetHelicopter(playerId);
            if (helicopter != null)
            {
                OnUserCrashed(helicopter);
            }

            UpdateRatingTable();
        }

        /// <summary>
        /// The field is zeroed directly so that raising RoundFinished does not pass back through
        /// the setter.
        /// </summary>
        public void FinishRound()
        {
            leftGameTime = 0;
            OnRoundFinished(new EventArgs());
        }

        /// <summary>
        /// The rating is written with InvariantCulture so that its decimal point matches the
        /// parser. Entries follow dictionary order, which the parser does not depend on. The '|'
        /// and allHits are appended even when players is null.
        /// </summary>
        public string GetRatingString()
        {
            var sb = new StringBuilder();
            if (players != null)
            {
                bool first = true;
                foreach (var pair in players)
                {
                    sb.AppendFormat(CultureInfo.InvariantCulture, "{0}{1}{2}{3}{4}{5}{4}{6}",
                        !first ? ItemsDelimiter.ToString() : string.Empty,
                        pair.Key, ValuesDelimiter,
                        pair.Value.Rating, EnumerationDelimiter,
                        pair.Value.HitCount, pair.Value.DeathCount);
                    first = false;
                }
            }
            sb.AppendFormat("{0}{1}", RatingDelimiter, allHits);
            return sb.ToString();
        }

        /// <summary>
        /// Sorts a copy highest rating first, because the comparison is negated. List.Sort is not
        /// stable, so tied players have no fixed order.
        /// </summary>
        public List<KeyValuePair<int, RatingRecord>> GetRatingTable(out Team winTeam)
        {
            var ratingTable = players.ToList();

            ratingTable.Sort((o1, o2) =>
                                 {
                                     return -o1.Value.Rating.CompareTo(o2.Value.Rating);
                                 });
            winTeam = GetWinTeam();

            return ratingTable;
        }

        /// <summary>
        /// Adds damage × weight to allHits, truncated; victim games also multiply by twice the
        /// player count. E.g. damage 40 on a player rated 0 (weight 1) adds 40, or 320 in a
        /// four-player victim game. Ratings are not changed.
        /// </summary>
        public void Hit(int playerId, int damage)
        {
            float rating = CalculateRating(playerId);
            allHits += (long)(damage * rating * (Options.GameType == GameType.Victim ? 2 * players.Count : 1));
        }

        /// <summary>
        /// The weight comes from the opponent's rating. In death match and team games the attacker
        /// gains the weight and a hit is counted, while the opponent loses half of it and a death
        /// is counted. Against a player rated 0 this gives +1 and -0.5.
        /// </summary>
        public void HitOpponent(int playerId, int opponentPlayerId)
        {
            float rating = CalculateRating(opponentPlayerId);
            switch (Options.GameType)
            {
                case GameType.DeathMatch:
                case GameType.TeamGame:
                    AddRating(playerId, rating);
                    AddRating(opponentPlayerId, -rating / 2);
                    break;
            }

            Helicopter ownPlayerHelicopter = PlayerFactory.GetHelicopter(playerId);
            Helicopter opponentHelicopter = PlayerFactory.GetHelicopter(opponentPlayerId);

            if (ownPlayerHelicopter != null && opponentHelicopter != null)
            {
                OnUserHit(new UserHitEventArgs { Helicopter = ownPlayerHelicopter, OpponentHelicopter = opponentHelicopter });
                if (ownPlayerHelicopter.IsMine)
                {
                    // Only the local pilot earns experience here: weight × 500 × hit multiplier,
                    // halved in training. Equal models and weight 1 give round(500 × 2.3) = 1150
                    // XP.
                    int addExperienceCount = Mathf.RoundToInt(rating * HelicopterHitExperience *
                                                              GetHitMultiplier(ownPlayerHelicopter, opponentHelicopter) *
                                                              (PlayerFactory.IsTrainingFreeFlyMission ? 0.5f : 1f));
                    Profile.Pilot.AddExperience(addExperienceCount);
                    GuiManager.Instance.AddMessage(string.Format("+{0} XP", addExperienceCount), 5f);
                }
                
            }

            UpdateRatingTable();
        }

        /// <summary>
        /// RatingRecord is a class, so changing the fetched record updates the stored entry;
        /// unknown ids are ignored.
        /// </summary>
        public void SetLastPosition(int userId, Vector3 position)
        {
            if (players.ContainsKey(userId))
            {
                RatingRecord record = players[userId];
                record.LastPosition = position;
            }
        }

        public void SetLeftTime(float leftTime)
        {
            LeftGameTime = leftTime;
        }

        /// <summary>
        /// The time is set first, so a finishing time raises RoundFinished before the table is
        /// replaced. allHits changes only when the string carries a parsable total after '|'.
        /// </summary>
        public void SynkRating(string ratingString, float leftTime)
        {
            LeftGameTime = leftTime;
            ParseAndSetRating(ratingString);
            UpdateRatingTable();
        }

        /// <summary>
        /// Each call that leaves the time at or below zero passes through FinishRound and raises
        /// RoundFinished.
        /// </summary>
        public void Tick(float time)
        {
            LeftGameTime -= time;
        }

        /// <summary>
        /// Nothing happens unless the helicopter count differs from the table size. When it does,
        /// visible helicopters with a positive user id are added, and ids with no helicopter are
        /// dropped.
        /// </summary>
        public void UpdatePlayers(List<Helicopter> helicopters)
        {
            if (helicopters.Count != players.Count)
            {
                foreach (var helicopter in helicopters)
                {
                    if (helicopter != null && helicopter.UserId > 0 && helicopter.Model.Visible)
                    {
                        InitializePlayer(helicopter.UserId);
                    }
                }
                ClearDisconnectedPlayers(helicopters);

                UpdateRatingTable();
            }
        }

        /// <summary>
        /// Pays only the local pilot: experience always, and money only when there is no winning
        /// team or the pilot's team won. A rank change between before and after marks
        /// HasPlayedGoodGame.
        /// </summary>
        private static void AddExperienceAndMoney(Dictionary<int, RoundResult> roundResults, Team winTeam)
        {
            CommonGameObject.Instance.OldRank = Profile.Pilot.Rank;
            foreach (var result in roundResults)
            {
                RoundResult roundResult = result.Value;
                if (winTeam == Team.Undefined || winTeam == roundResult.Team)
                {
                    if (PlayerFactory.IsMineHelicopter(result.Key))
                    {
                        Profile.Pilot.AddMoneyWithBoost(roundResult.Money);
                    }
                }
 
                if (PlayerFactory.IsMineHelicopter(result.Key))
                {
                    Profile.Pilot.AddExperience(Mathf.RoundToInt(roundResult.Experience));
                }
                
            }

            CommonGameObject.Instance.NewRank = Profile.Pilot.Rank;
            if (CommonGameObject.Instance.OldRank != CommonGameObject.Instance.NewRank)
            {
                CommonGameObject.Instance.HasPlayedGoodGame = true;
            }
        }

        /// <summary>
        /// place is 1-based along the table sorted highest first. The top entry counts a win, the
        /// bottom one a loss, and places in between count nothing. With a single entry, the win
        /// branch takes it.
        /// </summary>
        private static void CalculateGameStatistic(List<KeyValuePair<int, RatingRecord>> ratingTable)
        {
            int place = 0;
            foreach (var record in ratingTable)
            {
                place++;
                if (PlayerFactory.IsMineHelicopter(record.Key))
                {
                    switch (Options.GameType)
                    {
                        case GameType.DeathMatch:
                            if (place == 1)
                            {
                                Profile.Pilot.DeathMatchWonNotOnlyBot++;
                            }
                            else if (place == ratingTable.Count)
                            {
                                Profile.Pilot.DeathMatchLost++;
                            }
                            break;
                        case GameType.TeamGame:
                            if (place == 1)
                            {
                                Profile.Pilot.TeamWonNotOnlyBot++;
                            }
                            else if (place == ratingTable.Count)
                            {
                                Profile.Pilot.TeamLost++;
                            }
                            break;
                        case GameType.Victim:
                            if (place == 1)
                            {
                                Profile.Pilot.VictimWonNotOnlyBot++;
                            }
                            else if (place == ratingTable.Count)
                            {
                                Profile.Pilot.VictimLost++;
                            }
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Each change is rounded to three decimals before it is added. Unless isShare is set, a
        /// positive change counts a hit, and anything else, zero included, counts a death. Unknown
        /// ids are ignored.
        /// </summary>
        private void AddRating(int playerId, float rating, bool isShare = false)
        {
            if (players.ContainsKey(playerId))
            {
                RatingRecord record = players[playerId];
                record.Rating += (float) Math.Round(rating, 3);
                if (!isShare)
                {
                    if (rating > 0)
                    {
                        record.HitCount++;
                    }
                    else
                    {
                        record.DeathCount++;
                    }
                }
            }
        }

        /// <summary>
        /// Maps a rating to a weight in (0, 2) that equals 1 at rating 0 and grows with rating. A
        /// rating of 1 gives 2 - 1.4^-1 ≈ 1.29, and a rating of -2 gives 1.5^-2 ≈ 0.44.
        /// </summary>
        private float CalculateRating(int playerId)
        {
            float playerRating = GetPlayerRating(playerId);
            float retRating;

            if (playerRating > 0)
            {
                retRating = 2 - Mathf.Pow(1.4f, -playerRating);
            }
            else
            {
                retRating = Mathf.Pow(1.5f, playerRating);
            }

            return retRating;
        }

        /// <summary>
        /// Keys are copied to a list first so entries can be removed during the loop; the leave
        /// message needs a known last user name.
        /// </summary>
        private void ClearDisconnectedPlayers(IEnumerable<Helicopter> helicopters)
        {
            List<int> ids = helicopters.Select(h => h.UserId).ToList();
            var playerIds = players.Keys.ToList();
            foreach (var id in playerIds)
            {
                if (!ids.Contains(id) && players.ContainsKey(id))
                {
                    string name = PlayerFactory.GetLastUserName(id);
                    if (!String.IsNullOrEmpty(name))
                    {
                        GuiManager.Instance.AddMessage(
                            String.Format(
                                LocalizationManager.ToLocalizedString(LocalizationKey.UserLeft),
                                name),
                            5f);
                    }
                    players.Remove(id);
                }
            }
        }

        /// <summary>
        /// Subtracts the full amount from every other player without counting hits or deaths; with
        /// one player or none, nothing changes.
        /// </summary>
        private void DecreaseRating(int ownPlayerId, float ratingToDecrease)
        {
            var playerIds = players.Keys.ToList();
            if (playerIds.Count > 1)
            {
                foreach (int playerId in playerIds)
                {
                    if (playerId != ownPlayerId)
                    {
                        AddRating(playerId, -ratingToDecrease, true);
                    }
                }
            }
        }

        /// <summary>
        /// Equal models give 2.3; a model with a higher experience multiplier than one's own raises
        /// the result by the difference.
        /// </summary>
        float GetHitMultiplier(Helicopter ownHelicopter, Helicopter opponentHelicopter)
        {
            float ownExperienceMultiplier = RankHelper.GetHelicopterExperienceMultiplier(ownHelicopter.HelicopterModelType.GetValueOrDefault());
            float opponentExperienceMultiplier = RankHelper.GetHelicopterExperienceMultiplier(opponentHelicopter.HelicopterModelType.GetValueOrDefault());

            float mutliplier = opponentExperienceMultiplier - ownExperienceMultiplier;
            return 2.3f + mutliplier;
        }

        /// <summary>
        /// Linear scan for the closest helicopter other than userId; null when there is none.
        /// </summary>
        private Helicopter GetNearestHelicopter(int userId, Vector3 position)
        {
            Helicopter retHelicopter = null;
            float nearestDistance = float.MaxValue;

            List<Helicopter> helicopters = PlayerFactory.GetHelicoptersList();
            foreach (Helicopter helicopter in helicopters)
            {
                if (helicopter.UserId != userId)
                {
                    float distance = Vector3.Distance(helicopter.Transform.position, position);
                    if (distance < nearestDistance)
                    {
                        retHelicopter = helicopter;
                        nearestDistance = distance;
                    }
                }
            }

            return retHelicopter;
        }

        /// <summary>
        /// An unknown id is added at rating 0, along with its join message, before its rating is
        /// read.
        /// </summary>
        private float GetPlayerRating(int playerId)
        {
            InitializePlayer(playerId);
            return players[playerId].Rating;
        }

        /// <summary>
        /// Only team games have a winner: the team with the higher summed rating. A tie or any
        /// other game type gives Undefined, which lets every player be paid money.
        /// </summary>
        private Team GetWinTeam()
        {
            var winTeam = Team.Undefined;
            if (Options.GameType == GameType.TeamGame)
            {
                Dictionary<int, Helicopter> helicopters = PlayerFactory.GetHelicoptersDictionary();
                float team1Rating = Sum(helicopters, Team.Team1);
                float team2Rating = Sum(helicopters, Team.Team2);
                if (team1Rating > team2Rating)
                {
                    winTeam = Team.Team1;
                }
                else if (team2Rating > team1Rating)
                {
                    winTeam = Team.Team2;
                }
            }

            return winTeam;
        }

        /// <summary>
        /// A new record starts with rating, hits and deaths at 0. The join message is suppressed in
        /// training, and Helicopter.SendMineOptions runs once for each newly added player.
        /// </summary>
        private void InitializePlayer(int playerId)
        {
            if (!players.ContainsKey(playerId))
            {
                if (!PlayerFactory.IsTrainingFreeFlyMission)
                {
                    GuiManager.Instance.AddMessage(
                        String.Format(
                            LocalizationManager.ToLocalizedString(LocalizationKey.UserJoined),
                            PlayerFactory.GetLastUserName(playerId)),
                        5f);
                }
                players.Add(playerId, new RatingRecord());
                
                Helicopter.SendMineOptions();
            }
        }

        private void OnRoundFinished(EventArgs e)
        {
            EventHandler handler = RoundFinished;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        void OnUserCrashed(Helicopter helicopter)
        {
            UserCrashed(helicopter, new EventArgs());
        }

        private void OnUserHit(UserHitEventArgs e)
        {
            UserHit(this, e);
        }

        /// <summary>
        /// Always starts from an empty table, so null or malformed input leaves no players. Entries
        /// with fewer than three values, or with values that fail to parse, are skipped. An
        /// unparsable id falls back to 0, and a repeated id keeps the last entry.
        /// </summary>
        private void ParseAndSetRating(string rating)
        {
            players = new Dictionary<int, RatingRecord>();
            if (!string.IsNullOrEmpty(rating))
            {
                string[] str = rating.Split(RatingDelimiter);

                // Without a '|' there is no hit total, and the entries are ignored as well.
                if (str.Length >= 2)
                {
                    string[] heroStrArr = str[0].Split(ItemsDelimiter);
                    foreach (string singleHero in heroStrArr)
                    {
                        string[] t = singleHero.Split(ValuesDelimiter);

                        if (t.Length >= 2)
                        {
                            int key = 0;
                            int.TryParse(t[0], out key);

                            string[] ratingHitDeathCount = t[1].Split(EnumerationDelimiter);
                            if (ratingHitDeathCount.Length < 3)
                            {
                                continue;
                            }

                            float recordRating;
                            int hitCount;
                            int deathCount;
                            if (!float.TryParse(ratingHitDeathCount[0], NumberStyles.Float, CultureInfo.InvariantCulture, out recordRating) ||
                                !int.TryParse(ratingHitDeathCount[1], out hitCount) ||
                                !int.TryParse(ratingHitDeathCount[2], out deathCount))
                            {
                                continue;
                            }

                            players[key] = new RatingRecord
                                               {
                                                   Rating = recordRating,
                                                   HitCount = hitCount,
                                                   DeathCount = deathCount
                                               };
                        }
                    }

                    long parsedHits;
                    if (long.TryParse(str[1], out parsedHits))
                    {
                        allHits = parsedHits;
                    }
                }
            }
        }

        /// <summary>
        /// Splits the amount evenly among the other players without counting hits: 1.0 with three
        /// players gives each of the other two 0.5.
        /// </summary>
        private void ShareRatingBetweenOpponents(int ownPlayerId, float ratingToShare)
        {
            List<int> playerIds = players.Keys.ToList();
            if (playerIds.Count > 1)
            {
                float shareRatingPerPlayer = ratingToShare / (playerIds.Count - 1);
                foreach (int playerId in playerIds)
                {
                    if (playerId != ownPlayerId)
                    {
                        AddRating(playerId, shareRatingPerPlayer, true);
                    }
                }
            }
        }

        /// <summary>
        /// Players whose id has no helicopter are left out of the team's sum.
        /// </summary>
        private float Sum(Dictionary<int, Helicopter> helicopters,Team team)
        {
            float retRating = players.Where(kvp => helicopters.ContainsKey(kvp.Key) && helicopters[kvp.Key].PlayerTeam == team)
                                     .Sum(k => k.Value.Rating);
            return retRating;
        }

        /// <summary>
        /// Skipped on an auto-loaded server and when the table is empty.
        /// </summary>
        private void UpdateRatingTable()
        {
            if (!AutoLoadedServer.IsAutoLoadedServer && PlayersCount > 0)
            {
                Team winTeam;
                List<KeyValuePair<int, RatingRecord>> ratingTable = GetRatingTable(out winTeam);
                GuiManager.Instance.UpdateRatingTable(ratingTable);
            }
        }
    }

    /// <summary>
    /// Mutable reference type, changed in place through the players dictionary.
    /// </summary>
    public class RatingRecord
    {
        public int DeathCount;
        public int HitCount;
        public Vector3 LastPosition;
        public float Rating;
    }

    public class RoundResult
    {
        public int DeathCount { get; set; }
        public float Experience { get; set; }
        public int HitCount { get; set; }
        public int Money { get; set; }
        public Rank Rank { get; set; }
        public Team Team { get; set; }
        public Color UserColor { get; set; }
        public string UserName { get; set; }
    }

    public class UserHitEventArgs : EventArgs
    {
        public Helicopter Helicopter { get; set; }
        public Helicopter OpponentHelicopter { get; set; }
    }

    public class UserStartDetails
    {
        public UserStartDetails()
        {
            RespawnPoint = Vector3.zero;
            UserId = 0;
            Team = Team.Undefined;
        }

        public Vector3 RespawnPoint { get; set; }
        public Team Team { get; set; }
        public int UserId { get; set; }
    }
}

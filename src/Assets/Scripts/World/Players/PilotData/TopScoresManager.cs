/*
 * Serves leaderboards and the current pilot's own score per sort order from static caches, loading
 * them on demand. GetBy creates or refreshes a TopScores per order and returns it at once.
 * GetMineScoreBy returns a cached score or null, starting a load that OnLoadedHandler later stores
 * under loadingOrderBy.
 */
#region using

using System;
using System.Collections.Generic;
using Assets.Scripts.Utils.Network.Web;

#endregion

namespace Assets.Scripts.World.Players.PilotData
{
    /// <summary>
    /// Manager for Scores tables
    /// </summary>
    public class TopScoresManager
    {
        public const int Top = 100;

        public static readonly TimeSpan ObsoleteTime = new TimeSpan(0, 5, 0);
        public static Dictionary<OrderBy, PilotScore> MineScoresCache;

        public static Dictionary<OrderBy, TopScores> TopScoresCache;

        /// <summary>
        /// Shared between LoadMineScoreBy and OnLoadedHandler: it records which order the single
        /// pending request belongs to.
        /// </summary>
        private static OrderBy loadingOrderBy;

        static TopScoresManager()
        {
            ClearCashe();
        }

        public static bool IsLoadingMineScore { get; private set; }

        public static void ClearCashe()
        {
            TopScoresCache = new Dictionary<OrderBy, TopScores>();
            ClearUserDataCashe();
        }

        public static void ClearUserDataCashe()
        {
            MineScoresCache = new Dictionary<OrderBy, PilotScore>();
            IsLoadingMineScore = false;
        }

        public static TopScores GetBy(OrderBy orderBy)
        {
            TopScores topScores;
            if (!TopScoresCache.TryGetValue(orderBy, out topScores))
            {
                topScores = new TopScores(Top, orderBy);
                TopScoresCache.Add(orderBy, topScores);
            }

            // Returns without waiting, so a refreshing table shows an empty ScoresTable until its
            // reply arrives.
            if (topScores.IsObsolete)
            {
                topScores.Refresh();
            }

            return topScores;
        }

        /// <summary>
        /// Return current pilot score.
        /// </summary>
        public static PilotScore GetMineScoreBy(OrderBy orderBy)
        {
            PilotScore mineScore;
            // Null tells the caller to ask again later; a missing or obsolete entry starts a load.
            if (!MineScoresCache.TryGetValue(orderBy, out mineScore) || mineScore.IsObsolete)
            {
                mineScore = null;
                LoadMineScoreBy(orderBy);
            }
            
            return mineScore;
        }

        private static void LoadMineScoreBy(OrderBy orderBy)
        {
            // A request for another order while one is pending is dropped, and that order keeps
            // returning null until it is asked for again after the load ends.
            if (IsLoadingMineScore) return;
            IsLoadingMineScore = true;
            MineScoresCache.Remove(orderBy);

            loadingOrderBy = orderBy;

            string url = string.Format("https://server.scores-host.example/GetTopScores.ashx?id={0}&name={1}&order={2}", Options.DeviceUniqueId, Uri.EscapeDataString(Profile.Pilot.Name ?? string.Empty), (int)loadingOrderBy);
            WebRequestManager.AddWebRequest(url, 20, OnLoadedHandler);
        }

        private static void OnLoadedHandler(WwwRequest sender, string result)
        {
            var mineScore = new PilotScore(result);

            // Remove before Add avoids a duplicate-key exception; the score is stored even when
            // its UniqueId does not match, which is only logged.
            MineScoresCache.Remove(loadingOrderBy);
            MineScoresCache.Add(loadingOrderBy, mineScore);

            if (mineScore.UniqueId != Options.DeviceUniqueId)
            {
                UnityBehaviour.WriteToLog("MineScoreLoadingError", result);
            }

            IsLoadingMineScore = false;
        }
    }
}

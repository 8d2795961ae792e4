/*
 * Caches one leaderboard for a single sort order and reloads it from the web. Refresh sets
 * IsLoading and queues a request; OnLoadedHandler parses the reply, replaces the list, stamps
 * loadedTime and clears IsLoading.
 */
#region using

using System;
using System.Collections.Generic;
using Assets.Scripts.Utils.Network.Web;

#endregion

namespace Assets.Scripts.World.Players.PilotData
{
    /// <summary>
    /// Representation of Scores table
    /// </summary>
    public class TopScores
    {
        private DateTime loadedTime = DateTime.MinValue;

        private List<PilotScore> topScoresCache = new List<PilotScore>();

        public TopScores(int top, OrderBy orderBy)
        {
            Top = top;
            OrderBy = orderBy;
        }

        public bool IsLoading { get; private set; }

        public bool IsObsolete
        {
            get { return (DateTime.Now - loadedTime) > TopScoresManager.ObsoleteTime; }
        }

        public OrderBy OrderBy { get; private set; }

        public List<PilotScore> ScoresTable
        {
            // During a refresh callers get a new empty list, not the old cache.
            get { return IsLoading ? new List<PilotScore>() : topScoresCache; }
        }

        public int Top { get; private set; }

        public void Refresh()
        {
            // One request at a time; repeat calls are ignored until the handler clears IsLoading.
            if (IsLoading) return;
            IsLoading = true;

			var url = string.Format("http://server.scores-host.example/GetTopScores.ashx?top={0}&order={1}", Top, (int)OrderBy);
            WebRequestManager.AddWebRequest(url, 20, OnLoadedHandler);
        }

        private void OnLoadedHandler(WwwRequest sender, string result)
        {
            var topScores = PilotScore.ParseScores(result);
            // An empty parse keeps the old table and loadedTime, so the table stays obsolete and
            // the next GetBy retries.
            if (topScores.Count > 0)
            {
                topScoresCache = topScores;
                loadedTime = DateTime.Now;
            }
            else
            {
                UnityBehaviour.WriteToLog("TopScoresLoadingError", result);
            }

            IsLoading = false;
        }
    }
}

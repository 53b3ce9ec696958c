/*
 * Drives one Steam leaderboard by polling. InitSteam looks the board up by ID and key, Refresh
 * starts a score download, and Tick calls ParseScores once Steam reports leaderboards ready.
 * Scores posted before then are held as a pending value and sent from a later Tick. Paging moves
 * the base rank by 50 and reuses Refresh, keeping Friends on friends and sending every other
 * filter to the overall list. Tick does nothing until InitSteam has been called.
 */
using System;
using Newtonsoft.Json;
using Paris.Engine.System.Leaderboards;

namespace Paris.Engine
{
    public class Leaderboard : LeaderboardBase
    {
        bool m_bRefreshing = false;
        bool m_bHasNextPage = false;
        bool m_bInitialized = false;
        int m_leaderboardID = -1;
        /// <summary>
        /// Pending score to post, -1 when none. PostScore keeps the highest value seen.
        /// </summary>
        int m_iScoreToPos = -1;
        /// <summary>
        /// Base rank of the last Refresh, used by ParseScores to fall back to the top when a page
        /// comes back empty.
        /// </summary>
        int m_iRequestedBaseRank = 0;

        string m_sKey = "";
        public Leaderboard(int i_iName, string i_sKey, SortMode i_sortMode, DisplayType i_displayType)
            : base(i_iName, i_sortMode, i_displayType)
        {
            m_sKey = i_sKey;
        }

        public bool Initialized
        {
            get { return m_bInitialized; }
        }

        public override bool Refreshing
        {
            get
            {
                return base.Refreshing || m_bRefreshing;
            }
        }
        public override bool HasNextPage
        {
            get
            {
                return m_bHasNextPage;
            }
        }

        public int ID
        {
            get { return m_leaderboardID; }
            set { m_leaderboardID = value; }
        }

        string Key
        {
            get { return m_sKey; }
        }

        public override void Tick()
        {
            base.Tick();
            if (m_bInitialized)
            {
                if (m_bRefreshing)
                {
                    if (Paris.Engine.Steam.SteamWorks.Singleton.LeaderboardsReady())
                    {
                        ParseScores();
                    }
                }
                else
                {
                    if (m_iScoreToPos >= 0)
                    {
                        if (Paris.Engine.Steam.SteamWorks.Singleton.LeaderboardsReady())
                        {
                            PostScore(m_iScoreToPos);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// ID must be set before this call, since the lookup uses it. The call also enables Tick's
        /// polling.
        /// </summary>
        public void InitSteam()
        {
            m_bInitialized = true;
            Paris.Engine.Steam.SteamWorks.Singleton.FindLeaderboard(ID, Key, m_sortMode, m_displayType);
        }

        public void ParseScores()
        {
            string myName = LeaderboardManagerBase.Singleton.Username;
            int scoreCount = Paris.Engine.Steam.SteamWorks.Singleton.GetScoreCount();
            // Reads at most 50 rows although Refresh asks for 51, so a count above 50 marks a
            // further page.
            int scoresToRead = Math.Min(scoreCount, 50);
            if (scoresToRead > 0)
            {
                if (FetchType == LeaderboardManagerBase.FilterType.Overall)
                {
                    // For the overall list, the page's base rank is the rank of its first row.
                    int startRange = Paris.Engine.Steam.SteamWorks.Singleton.GetScorerRank(0);
                    FetchedBaseRank = startRange;
                }
                for (int i = 0; i < scoresToRead; i++)
                {
                    int score = Paris.Engine.Steam.SteamWorks.Singleton.GetScore(i);
                    string ssScorer = Paris.Engine.Steam.SteamWorks.Singleton.GetScorerName(i);
                    int rank = Paris.Engine.Steam.SteamWorks.Singleton.GetScorerRank(i);
                    m_highScores.Add(new HighScoreInfo(ssScorer, score, rank));
                    if (ssScorer == myName && FetchType == LeaderboardManagerBase.FilterType.Overall)
                    {
                        // Position is row index plus base rank; for example, row 3 on a page based
                        // at 100 gives 103.
                        UserPosition = i + FetchedBaseRank;
                    }
                }
            }
            else
            {
                // An empty overall page past the start, such as a next page at base rank 150, is
                // replaced by a request from rank 0. The early return keeps Refreshing true for
                // that new request.
                if (FetchType == LeaderboardManagerBase.FilterType.Overall && m_iRequestedBaseRank != 0)
                {
                    Refresh(0, LeaderboardManagerBase.FilterType.Overall);
                    return;
                }
            }
            m_bHasNextPage = scoreCount > 50;
            m_bRefreshing = false;
        }

        public override void Refresh(int i_baseRank, LeaderboardManagerBase.FilterType i_fetchType)
        {
            base.Refresh(i_baseRank, i_fetchType);
            m_iRequestedBaseRank = i_baseRank;
            int startRange = i_baseRank;
            // The range covers 51 entries from the base rank; for example, base 100 asks for 100
            // to 151.
            int endRange = i_baseRank + 50 + 1;
            Paris.Engine.Steam.SteamWorks.FetchType fetch = Paris.Engine.Steam.SteamWorks.FetchType.Global;
            switch (i_fetchType)
            {
                case LeaderboardManagerBase.FilterType.Friends:
                    fetch = Paris.Engine.Steam.SteamWorks.FetchType.Friends;
                    break;
                case LeaderboardManagerBase.FilterType.MyScore:
                    fetch = Paris.Engine.Steam.SteamWorks.FetchType.AroundUsers;
                    // MyScore instead asks for 25 entries on either side of the user, from -25 to
                    // 26.
                    startRange = -25;
                    endRange = 25 + 1;
                    break;
            }
            Paris.Engine.Steam.SteamWorks.Singleton.DownloadScores(ID, fetch, startRange, endRange);
            m_bRefreshing = true;
        }
        public override void PostScore(int i_iScore)
        {
            base.PostScore(i_iScore);
            // The pending value only rises, so a lower score never replaces a higher one still
            // waiting.
            if (i_iScore > m_iScoreToPos)
            {
                m_iScoreToPos = i_iScore;
            }
            if (Paris.Engine.Steam.SteamWorks.Singleton.LeaderboardsReady())
            {
                // Once Steam is ready, the score is sent at once and the pending value cleared;
                // otherwise Tick retries later.
                Paris.Engine.Steam.SteamWorks.Singleton.PostScore(ID, i_iScore);
                m_iScoreToPos = -1;
            }
        }
        public override void GetNextPage()
        {
            base.GetNextPage();
            if (FetchType == LeaderboardManagerBase.FilterType.Friends)
            {
                Refresh(FetchedBaseRank + 50, LeaderboardManagerBase.FilterType.Friends);
            }
            else
            {
                // Any filter other than Friends, MyScore included, pages through the overall list.
                Refresh(FetchedBaseRank + 50, LeaderboardManagerBase.FilterType.Overall);
            }
        }
        public override void GetPreviousPage()
        {
            base.GetPreviousPage();
            if (FetchType == LeaderboardManagerBase.FilterType.Friends)
            {
                Refresh(FetchedBaseRank - 50, LeaderboardManagerBase.FilterType.Friends);
            }
            else
            {
                Refresh(FetchedBaseRank - 50, LeaderboardManagerBase.FilterType.Overall);
            }
        }
    }
}

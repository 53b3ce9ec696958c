/*
 * Platform-neutral leaderboard: it keeps the fetched page of scores, the rank that page starts at,
 * the filter used and the user's position. Fetching, paging and posting are left to subclasses
 * through virtual methods that do nothing here. Refresh resets the page state, which a subclass
 * then fills.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Paris.Engine;
using Paris.Engine.System.Localisation;

namespace Paris.Engine.System.Leaderboards
{
    public class LeaderboardBase
    {
        public enum SortMode
        {
            None,
            Ascending,
            Descending,
        }

        public enum DisplayType
        {
            None,
            Numeric,
            TimeSeconds,
            TimeMilliseconds,
        }

        /// <summary>
        /// One score row; names pass through the manager's ValidateUsername, so
        /// LeaderboardManagerBase.Singleton must exist before rows are built. The two-argument form
        /// sets the rank to -1.
        /// </summary>
        public struct HighScoreInfo
        {
            public string m_sName;
            public int m_value;
            public int m_iRank;
            public HighScoreInfo(string i_sName, int i_value, int i_rank)
            {
                m_sName = LeaderboardManagerBase.Singleton.ValidateUsername(i_sName);
                m_value = i_value;
                m_iRank = i_rank;
            }

            public HighScoreInfo(string i_sName, int i_value)
            {
                m_sName = LeaderboardManagerBase.Singleton.ValidateUsername(i_sName);
                m_value = i_value;
                m_iRank = -1;
            }
        }

        /// <summary>
        /// Localisation string id; Name looks the text up on each read.
        /// </summary>
        int m_iName;
        // main 
        int m_iFetchedBaseRank;
        LeaderboardManagerBase.FilterType m_fetchType;
        protected SortMode m_sortMode = SortMode.Ascending;
        protected DisplayType m_displayType = DisplayType.Numeric;
        protected List<HighScoreInfo> m_highScores = new List<HighScoreInfo>();
        DateTime m_lastRefresh = new DateTime();

        /// <summary>
        /// Stays -1 while the user's position is unknown; Refresh resets it.
        /// </summary>
        int m_iUserPosition = -1;

        // methods
        public LeaderboardBase(int i_iName, SortMode i_sortMode, DisplayType i_displayType)
        {
            m_iName = i_iName;
            m_sortMode = i_sortMode;
            m_displayType = i_displayType;
        }

        public virtual bool Refreshing
        {
            get { return false; }
        }

        public virtual bool HasPreviousPage
        {
            // True once the fetched page starts past rank 0.
            get { return FetchedBaseRank > 0; }
        }

        public virtual bool HasNextPage
        {
            get { return false; }
        }



        public string Name
        {
            get { return LocManager.Singleton.GetString(m_iName); }
        }

        public List<HighScoreInfo> HighScores
        {
            get { return m_highScores; }
        }

        public DateTime LastRefresh
        {
            get { return m_lastRefresh; }
        }

        public int UserPosition
        {
            get { return m_iUserPosition; }
            protected set { m_iUserPosition = value; }
        }

        public int FetchedBaseRank
        {
            get { return m_iFetchedBaseRank; }
            // Negative ranks clamp to 0, so paging back to -10 lands on the first page.
            protected set
            {

                m_iFetchedBaseRank = value;
                if (m_iFetchedBaseRank < 0)
                {
                    m_iFetchedBaseRank = 0;
                }
            }
        }

        public LeaderboardManagerBase.FilterType FetchType
        {
            get { return m_fetchType; }
            protected set
            {

                m_fetchType = value;
            }
        }


        /// <summary>
        /// Clears rows and user position and records the requested start rank, clamped, and the
        /// filter; subclass overrides can call this to reset state before fetching.
        /// </summary>
        public virtual void Refresh(int i_baseRank, LeaderboardManagerBase.FilterType i_fetchType)
        {
            m_highScores.Clear();
            m_iUserPosition = -1;
            FetchedBaseRank = i_baseRank;
            FetchType = i_fetchType;
        }

        public virtual void GetNextPage()
        {
        }

        public virtual void GetPreviousPage()
        {
        }

        public virtual void PostScore(int i_iScore)
        {

        }


        public virtual void Tick()
        {
        }


    }
}

/*
 * Owns the list of leaderboards, indexed by the id Add returns, and exposes the most recently
 * constructed manager through Singleton. The current filter cycles within MyScore to Friends.
 * Refresh forwards a reload to one leaderboard, Tick forwards to all of them, and ValidateUsername
 * strips characters the loaded fonts cannot draw. The Username members return empty defaults for
 * subclasses to replace.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Paris.Engine.Graphics;
using Paris.Engine;

namespace Paris.Engine.System.Leaderboards
{
    public class LeaderboardManagerBase
    {
        public const int LEADERBOARDMANAGER_NB_RANKS = 10;
        public const int LEADERBOARDMANAGER_NB_RANKS_TO_RETRIEVE = 50;
        private const float LEADERBOARDMANAGER_MIN_REFRESH_TIME = 45;

        public enum FilterType
        {
            MyScore,
            Overall,
            Friends,
            /// <summary>
            /// Count is a bound, not a filter; CurrentFilter wraps values at or beyond it.
            /// </summary>
            Count,
        }

        protected static LeaderboardManagerBase ms_singleton;

        List<LeaderboardBase> m_leaderboards = new List<LeaderboardBase>();
        FilterType m_currentFilter;
   
        public LeaderboardManagerBase()
        {
            // Each construction overwrites the static instance, so the last manager created is the
            // one that Singleton and HighScoreInfo use.
            ms_singleton = this;

        }

        public static LeaderboardManagerBase Singleton
        {
            get
            {
                return ms_singleton;
            }
        }


        public List<LeaderboardBase> Leaderboards
        {
            get
            {
                return m_leaderboards;
            }
        }


        public FilterType CurrentFilter
        {

            get
            {
                return m_currentFilter;
            }

            // Out-of-range values wrap to MyScore: stepping past Friends gives Count, which
            // becomes MyScore, and values below zero also become MyScore.
            set
            {
                
                m_currentFilter = value;
                if (m_currentFilter >= FilterType.Count)
                    m_currentFilter = FilterType.MyScore;

                if (m_currentFilter < 0)
                    m_currentFilter = FilterType.MyScore;

            }
        }

        public virtual string Username
        {
            get { return ""; }
            set { }
        }

        public virtual string DefaultUsername
        {
            get { return ""; }

        }

        public virtual string UserUniqueID
        {
            get { return ""; }
        }
        
        public virtual void Init()
        {
            // Clears the list so the ids returned by Add restart at 0.
            m_leaderboards.Clear();
        }

        public virtual int Add(LeaderboardBase i_newLeaderboard)
        {
            m_leaderboards.Add(i_newLeaderboard);
            return m_leaderboards.Count-1;
        }

        public virtual void Refresh(int i_leaderboardID)
        {
            // Ids at or past the count are ignored; reloads start at rank 0 with CurrentFilter.
            if (i_leaderboardID < m_leaderboards.Count)
            {
                m_leaderboards[i_leaderboardID].Refresh(0, CurrentFilter);
            }
        }

        public virtual void Tick()
        {
            foreach (LeaderboardBase leaderboard in this.Leaderboards)
            {
                leaderboard.Tick();
            }
        }
        #region helper functions
        /// <summary>
        /// Keeps, in order, only the characters that every loaded font can draw, and returns
        /// 'Player' when none remain. With no fonts loaded, every character is kept.
        /// </summary>
        public string ValidateUsername(string i_sUsername)
        {
            Renderer renderer = Renderer.Singleton;
            string name = "";
            for (int i = 0; i < i_sUsername.Length; i++)
            {
                char c = i_sUsername[i];
                bool bContains = true;
                for (int p = 0; p < renderer.Fontmanager.Count; p++)
                {
                    if (renderer.Fontmanager.FontContainsChar(p, c))
                    {
                    }
                    else
                    {
                        bContains = false;
                    }

                }
                if (bContains)
                {
                    name += c;
                }
            }
            if (name.Length == 0)
            {
                return "Player";
            }
            return name;
        }
        #endregion

        public virtual void Refresh(int i_leaderboardID, int i_baseRank)
        {
            if (i_leaderboardID < m_leaderboards.Count)
            {
                // The paged refresh always uses the Overall filter, whatever CurrentFilter is.
                m_leaderboards[i_leaderboardID].Refresh(i_baseRank, FilterType.Overall);
            }
        }

    }
}

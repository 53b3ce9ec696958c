/*
 * Holds per-session game state behind a singleton: whether the game has started, tries and
 * batteries left, and the current mission rank, mission ID and hunting ground. ResetLevel returns
 * the counters to their starting values. It clears the current mission to INVALID_MISSION only
 * inside a hunting-grounds level.
 */
#region Using directives
using System.IO;

using Paris.Game.Data;
using Paris.Engine.Scene;
using Paris.Engine.System;
#endregion

namespace Paris.Game
{
    public class GameInfo
    {
        public const int GAMEINFO_MAX_NB_PLAYERS = 4;
        /// <summary>
        /// Marks that no mission is selected; CurrentMission starts at this value.
        /// </summary>
        public const int INVALID_MISSION = -1;

        #region Enumerators

        public enum DifficultyLevels
        {
            Easy,
            Normal,
            Hard,

            Count
        }

        #endregion

        #region Members

        /// <summary>
        /// Set by the constructor, so the most recently constructed instance is the one the
        /// singleton returns.
        /// </summary>
        private static GameInfo ms_singleton = null;

        private bool m_bGameStarted = false;

        private int m_iCurrentMissionRank = 0;
        private int m_iCurrentMission = INVALID_MISSION;
        private int m_iCurrentHuntingGround = 0;
        
        /// <summary>
        /// These are the starting values. ResetLevel restores both to the same numbers, so a change
        /// here must be matched there.
        /// </summary>
        private int m_iTriesLeft = 3;
        private int m_iBPLeft = 8;


        #endregion

        #region Accessors

        public GameInfo()
        {
            GameInfo.ms_singleton = this;
        }

        /// <summary>
        /// The first access creates an instance, whose constructor stores it. Later accesses return
        /// that stored instance.
        /// </summary>
        public static GameInfo Singleton
        {
            get
            {
                if (ms_singleton == null) return new GameInfo();
                else return ms_singleton;
            }
        }

        public bool GameStarted
        {
            get
            {
                return m_bGameStarted;
            }
            set
            {
                m_bGameStarted = value;
            }
        }

        public int NumberOfTriesLeft
        {
            get
            {
                return m_iTriesLeft;
            }
            set
            {
                m_iTriesLeft = value;
            }
        }

        public int BatteriesLeft
        {
            get
            {
                return m_iBPLeft;
            }
            set
            {
                m_iBPLeft = value;
            }
        }

        public int CurrentMissionRank
        {
            get
            {
                return m_iCurrentMissionRank;
            }
            set
            {
                m_iCurrentMissionRank = value;
            }
        }
        public int CurrentMission
        {
            get
            {
                return m_iCurrentMission;
            }
            set
            {
                m_iCurrentMission = value;
            }
        }
        public int CurrentHuntingGround
        {
            get
            {
                return m_iCurrentHuntingGround;
            }
            set
            {
                m_iCurrentHuntingGround = value;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Prepares for a new attempt at a level. With no active scene, or outside hunting grounds,
        /// the current mission is kept.
        /// </summary>
        public void ResetLevel()
        {
            m_bGameStarted = false;
            m_iTriesLeft = 3;
            m_iBPLeft = 8;
            
            if (Scene2d.Active != null && Scene2d.Active.TypeOfLevel == Scene2d.LevelType.HuntingGrounds) m_iCurrentMission = INVALID_MISSION;
        }

        #endregion

        #region Load/Save Methods


        public void Write(BinaryWriter i_writer)
        {
        }

        public void Read(BinaryReader i_reader)
        {
        }

        #endregion
    }
}

namespace Paris.Engine.Save
{
    using Paris.Engine.System;
    using Paris.Engine.System.Achievements;
    using global::System;
    using global::System.Collections.Generic;

    /// <summary>
    /// PlayerSave contains all information relating to a player. Eg: level unlocks, stats
    /// </summary>
    public class PlayerSave : SaveBase
    {

        /// <summary>
        /// A list of stats for this player
        /// </summary>
        private List<Stat> m_stats;
        /// <summary>
        /// "KING" is the default name, and Reset puts it back.
        /// </summary>
        protected string m_playerName = "KING";
        private LockState[] m_achivementLockState;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="i_iPlayerIndex">0 for first player, 1 for second</param>
        public PlayerSave(int i_iPlayerIndex)
            : base(i_iPlayerIndex)
        {
            // Stat 0 is used as time played by TimePlayed and Tick, so the generated list must not
            // be empty.
            m_stats = StatsManagerBase.Singleton.GenerateStatList();
        }

        public List<Stat> Stats
        {
            get { return m_stats; }
            set { m_stats = value; }
        }

        /// <summary>
        /// The player name for this profile.
        /// </summary>
        public string PlayerName
        {
            get { return m_playerName; }
            set { m_playerName = value; }
        }

        public LockState[] AchievementLockState
        {
            get { return m_achivementLockState; }
        }

        /// <summary>
        /// Resets this profile to its default
        /// </summary>
        public override void Reset()
        {
            base.Reset();
            m_playerName = "KING";
            foreach (Stat s in m_stats)
            {
                s.Reset();
            }

            // The lock array is created only by Reset, so AchievementLockState is null until Reset
            // has run. Its size follows the achievement count at the moment of the reset.
            m_achivementLockState = new LockState[AchievementManager.Singleton.Achievements.Count];
            for (int i = 0; i < m_achivementLockState.Length; i++)
                m_achivementLockState[i] = LockState.Locked;
        }

        public float TimePlayed
        {
            get { return m_stats[0].GetValue(); }
        }

        public virtual void Tick(float i_fDeltaTime)
        {
            /// For now PlayerSave uses this to track the amount of time played.
            m_stats[0].Increment(i_fDeltaTime);
        }

        /// <summary>
        /// Reads stat data of file and updates the stats
        /// </summary>
        protected void ReadStats(global::System.IO.BinaryReader i_reader)
        {
            foreach (Stat s in m_stats)
            {
                // Each stat is stored before loading; the flag passed is true only for player
                // index 0.
                s.Store(m_iPlayerIndex == 0);
            }
            StatsManagerBase.Singleton.Load(m_stats, i_reader);
        }

        /// <summary>
        /// Writes stats to file
        /// </summary>
        protected void WriteStats(global::System.IO.BinaryWriter i_writer)
        {
            StatsManagerBase.Singleton.Save(m_stats, i_writer);
        }

        /// <summary>
        /// Sends this save to the other machines: the stats, read back by ReadPacket. The player
        /// is the one this save belongs to.
        /// </summary>
        public virtual void WritePacket(global::System.IO.BinaryWriter i_writer, PlayerInfo i_playerInfo = null)
        {
            WriteStats(i_writer);
        }

        /// <summary>
        /// Reads a save sent by WritePacket; the save then counts as loaded.
        /// </summary>
        public virtual void ReadPacket(global::System.IO.BinaryReader i_reader)
        {
            StatsManagerBase.Singleton.Load(m_stats, i_reader);
            m_bLoaded = true;
            m_bSaveUpdated = true;
        }
    }
}

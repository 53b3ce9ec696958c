/*
 * Keeps one player's saved progress and options, with per-rank mission tables sized from
 * MissionData.MISSION_INFO, and turns them into a versioned binary stream appended after the
 * PlayerSave data. Write emits every field in a fixed order, and Read must consume them in exactly
 * that order, skipping blocks that older versions lack and reading, then dropping, array entries
 * beyond the current sizes. Merge reads a second stream into a temporary SaveGame and takes its
 * data only when its write timestamp is newer. WritePacket and ReadPacket exchange a smaller
 * profile between players, and Reset restores defaults for a new save.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Paris.Engine.Save;
using Paris.Engine;
using Paris.Game.Actor;
using System.IO;
using Paris.Game.Data;
using Paris.Engine.System.Achievements;
using Paris.Engine.System.Leaderboards;
using Paris.Engine.System;
using Paris.Game.Controller;

namespace Paris.Game
{
    [Serializable]
    public class SaveGame : PlayerSave
    {
        /// <summary>
        /// Read gates each later field on the version found in the stream and then sets m_iVersion
        /// back to this value, as Merge does when it takes newer data, so the next Write uses the
        /// current layout.
        /// </summary>
        public const int SAVEGAME_CURRENTVERSION = ( int )18;
        public int m_iVersion = SAVEGAME_CURRENTVERSION;

        /// <summary>
        /// UTC ticks stamped by Write just before they are stored; Merge compares these to pick the
        /// newer of two saves.
        /// </summary>
        private Int64 m_timestamp = 0;

        public int m_difficulty = ( int )GameInfo.DifficultyLevels.Normal;
        public int m_iRankPoints = 0;
        Inventory m_inventory = new Inventory();
        public byte m_playerPalette = 0;
        public PlayerType m_playerType = PlayerType.King;
        /// <summary>
        /// Per-rank tables indexed [rank][mission]. A rank's row stays null when
        /// MissionData.MISSION_INFO has no entry for it, and Write records such a rank as a
        /// zero-length row.
        /// </summary>
        float[][] m_fBestClearTimes = new float[ ( int )Ranks.Count ][];
        /// <summary>
        /// Indexed [rank][mission][slot], with six slots per mission that Reset fills with
        /// ItemType.None.
        /// </summary>
        ItemType[][][] m_missionClearGun = new ItemType[ ( int )Ranks.Count ][][];
        int[][] m_iMissionCompletionCount = new int[ ( int )Ranks.Count ][];
        LockState[][] m_missionLockstate = new LockState[ ( int )Ranks.Count ][];
        LockState[] m_proficiencyLockState = new LockState[ ( int )ProficiencyType.Count ];
        bool[] m_bBackersSaved = new bool[ ( int )Hostage.BackerHostage.Count ];
        /// <summary>
        /// One entry per palette in the first row of PlayerPalettes.PALETTES.
        /// </summary>
        LockState[] m_colorPaletteLockState = new LockState[ PlayerPalettes.PALETTES[ 0 ].Length ];
        LockState[] m_cutsceneLockState = new LockState[ CutsceneData.CUTSCENES.Length ];
        bool[] m_npcTutorials = new bool[ ( int )NPC.Types.Count ];
        bool[] m_craftedItem = new bool[ ( int )ItemType.Count ];
        bool[] m_appliedModFX = new bool[ ( int )ModFX.Count ];
        bool[][] m_missionClearedWithBolt45 = new bool[ ( int )Ranks.Count ][];
        bool[][] m_missionClearedWithoutFirstAid = new bool[ ( int )Ranks.Count ][];

        PlayerController.QuickItemMapping m_quickItemMapping = PlayerController.QuickItemMapping.Off;        
        bool m_bVibrate = true;
        bool m_bPadSpeaker = true;
        bool m_bDoubleTapToRoll = false;
        /// <summary>
        /// Dialog IDs in the order they were first heard; SetNPCDialogSeen keeps duplicates out.
        /// </summary>
        List<LocID> m_heardNPCDialogs = new List<LocID>();
        List<ItemType> m_shopMissionMats = new List<ItemType>();

        /// <summary>
        /// The field initialisers create only the outer rank arrays. Each rank with mission data
        /// gets its inner arrays here, sized to its mission count, before Reset fills them with
        /// defaults.
        /// </summary>
        public SaveGame( int i_iPlayerIndex ) : base( i_iPlayerIndex )
        {
            for( int i = 0; i < ( int )Ranks.Count; ++i )
            {
                if( MissionData.MISSION_INFO[i] != null )
                {
                    m_fBestClearTimes[i] = new float[ MissionData.MISSION_INFO[i].Length ];
                    m_missionClearGun[i] = new ItemType[ MissionData.MISSION_INFO[i].Length ][];
                    for( int j = 0; j < MissionData.MISSION_INFO[i].Length; ++j )
                        m_missionClearGun[i][j] = new ItemType[ 6 ];
                    m_iMissionCompletionCount[i] = new int[ MissionData.MISSION_INFO[i].Length ];
                    m_missionLockstate[i] = new LockState[ MissionData.MISSION_INFO[i].Length ];
                    m_missionClearedWithBolt45[i] = new bool[ MissionData.MISSION_INFO[i].Length ];
                    m_missionClearedWithoutFirstAid[i] = new bool[ MissionData.MISSION_INFO[i].Length ];
                }
            }

            Reset();
        }

        /// <summary>
        /// Returns the live Inventory object, so callers change the saved data directly.
        /// </summary>
        public Inventory PlayerInventory { get { return m_inventory; } }

        public bool DoubleTapToRoll 
        {
            get { return m_bDoubleTapToRoll; } 
            set { m_bDoubleTapToRoll = value; }
        }

        public List<ItemType> MatsForSale { get { return m_shopMissionMats; } }
        public bool Vibration { get { return m_bVibrate; } set { m_bVibrate = value; } }
        public PlayerController.QuickItemMapping QuickItemSetting { get { return m_quickItemMapping; } set { m_quickItemMapping = value; } }
        public bool PadSpeaker { get { return m_bPadSpeaker; } set { m_bPadSpeaker = value; } }
        /// <summary>
        /// These setters swap in whole tables. Reset, Write and Read index them by MISSION_INFO
        /// lengths and six gun slots, so a replacement must keep that shape.
        /// </summary>
        public float[][] BestTime { get { return m_fBestClearTimes; } set { m_fBestClearTimes = value; } }
        public ItemType[][][] MissionClearGun { get { return m_missionClearGun; } set { m_missionClearGun = value; } }
        public int[][] MissionCompletionCount { get { return m_iMissionCompletionCount; } set { m_iMissionCompletionCount = value; } }
        public LockState[][] MissionLockState { get { return m_missionLockstate; } set { m_missionLockstate = value; } }
        public LockState[] ProficiencyLockState { get { return m_proficiencyLockState; } }
        public LockState[] CutsceneLockState { get { return m_cutsceneLockState; } }
        public bool[][] CompletedWithBolt45 { get { return m_missionClearedWithBolt45; } }
        public bool[][] CompletedWithoutFirstAid { get { return m_missionClearedWithoutFirstAid; } }
        public bool[] CraftedItems { get { return m_craftedItem; } }
        public bool[] AppliedModFX { get { return m_appliedModFX; } }

        public override string Filename
        {
            // For example, player index 1 in slot 0 gives "GameSave1_0.sav".
            get { return string.Format( "GameSave{0}_{1}.sav", PlayerIndex, SaveSlot ); }            
        }

        public bool[] BackersSaved { get { return m_bBackersSaved; } }

        public bool[] NpcTalkedTo { get { return m_npcTutorials; } }

        public LockState[] ColorPalettesStates { get { return m_colorPaletteLockState; } }

        public ItemType TentOrnament { get; set; }

        public ItemType TentBanner { get; set; }

        /// <summary>
        /// Arrays are cleared in place rather than reallocated, so their lengths and the null rank
        /// rows set by the constructor stay as they are.
        /// </summary>
        public override void Reset()
        {
            base.Reset();

            m_timestamp = 0;

            m_inventory.Reset();
            m_iRankPoints = 0;
            TentOrnament = ItemType.None;
            TentBanner = ItemType.None;
            m_quickItemMapping = PlayerController.QuickItemMapping.Off;
            m_bVibrate = true;
            m_bPadSpeaker = true;
            m_bDoubleTapToRoll = false;
            for( int i = 0; i < ( int )ProficiencyType.Count; ++i ) m_proficiencyLockState[i] = LockState.Locked;
            for( int i = 0; i < ( int )Hostage.BackerHostage.Count; ++i ) m_bBackersSaved[i] = false;
            for( int i = 0; i < m_npcTutorials.Length; ++i ) m_npcTutorials[i] = false;

            m_shopMissionMats.Clear();

            // Null rows are skipped, matching the ranks the constructor left without mission data.
            for( int i = 0; i < MissionData.MISSION_INFO.Length; ++i )
            {
                if( m_fBestClearTimes[i] != null )
                {
                    for( int k = 0; k < MissionData.MISSION_INFO[i].Length; ++k )
                    {
                        m_fBestClearTimes[i][k] = 0.0f;
                        m_iMissionCompletionCount[i][k] = 0;
                        // A mission starts unlocked only when it is not the rank's last and has no
                        // requirement. In a rank of five missions, indices 0 to 3 open unless they
                        // carry a requirement, and index 4 is always locked.
                        m_missionLockstate[i][k] = ( k != MissionData.MISSION_INFO[i].Length - 1 && ! MissionData.MISSION_INFO[i][k].HasRequirement ) ? LockState.Unlocked : LockState.Locked;
                        m_missionClearedWithBolt45[i][k] = false;
                        m_missionClearedWithoutFirstAid[i][k] = false;

                        for ( int x = 0; x < 6; ++x ) m_missionClearGun[i][k][x] = ItemType.None;
                    }
                }
            }

            for( int i = 0; i < m_cutsceneLockState.Length; ++i )
            {
                // LocID.Count in the requirement table means no requirement, so the cutscene
                // starts just unlocked: the prologue, played and marked seen on the intro.
                m_cutsceneLockState[i] = ( CutsceneData.CUTSCENE_UNLOCK_REQUIREMENT[i] == LocID.Count ) ? LockState.JustUnlocked : LockState.Locked;
            }

            for( int i = 0; i < m_colorPaletteLockState.Length; ++i )
            {
                // Indices 0 to 3, the first four palettes, start unlocked.
                m_colorPaletteLockState[i] = ( i < 4 ) ? LockState.Unlocked : LockState.Locked;
            }

            for( int i = 0; i < ( int )ItemType.Count; ++i )
                m_craftedItem[i] = false;
            for( int i = 0; i < ( int )ModFX.Count; ++i )
                m_appliedModFX[i] = false;

            m_playerPalette = 0;

            m_heardNPCDialogs.Clear();
        }

        public bool WasNPCDialogSeen( LocID id )
        {
            // A linear search of the list, so the cost grows with the number of dialogs heard.
            return m_heardNPCDialogs.Contains( id );
        }

        public void ResetDialogs()
        {
            m_heardNPCDialogs.Clear();
        }

        public void SetNPCDialogSeen( LocID id )
        {
            if( ! WasNPCDialogSeen( id ) )
                m_heardNPCDialogs.Add( id );
        }

        /// <summary>
        /// Looks the mission up by Title across every rank with data and returns the first match's
        /// completion state. Returns false when no mission carries that title.
        /// </summary>
        public bool IsMissionCompleted( int i_missionName )
        {
            // auto-pass town gate
            if( i_missionName == ( int )LocID.MIS_TOWNGATE )
                return true;

            for( int rank = 0; rank < ( int )Ranks.Count; ++rank )
            {
                if( MissionData.MISSION_INFO[rank] != null )
                {
                    for( int i = 0; i < MissionData.MISSION_INFO[rank].Length; ++i )
                    {
                        if( MissionData.MISSION_INFO[rank][i].Title == i_missionName )
                        {
                            return IsMissionCompleted( ( Ranks )rank, i );
                        }
                    }
                }
            }

            return false;
        }

        public bool IsMissionCompleted( Ranks i_missionRank, int i_iMissionID )
        {
            // Completed means a completion count above zero. The rank row must be non-null and the
            // index must lie within it, since nothing here checks either.
            return m_iMissionCompletionCount[( int )i_missionRank][i_iMissionID] > 0;
        }

        public override void Write( BinaryWriter i_writer )
        {
            // If base fails we stay in unloaded state
            base.Write( i_writer );

            // save version
            i_writer.Write( m_iVersion );

            // save timestamp
            m_timestamp = DateTime.UtcNow.Ticks;
            // The stamp is also kept in m_timestamp, so a later Merge in the same session compares
            // against the time of this write.
            i_writer.Write( m_timestamp );

            // leaderboard name
            if( LeaderboardManagerBase.Singleton != null )
                i_writer.Write( LeaderboardManagerBase.Singleton.Username );
            
            // Achievements go out as a count followed by one int per state, enumerated while
            // holding AchievementManager.Singleton.ThreadLock. The leaderboard name just before is
            // written only when a leaderboard manager exists, and Read applies the same test, so
            // both sides must agree on it for the stream to line up.
            i_writer.Write( AchievementLockState.Length );
            lock( AchievementManager.Singleton.ThreadLock )
            {
                foreach( LockState lockState in AchievementLockState )
                {
                    i_writer.Write( ( int )lockState );
                }
            }
            
            i_writer.Write( m_difficulty );

            // GameInfo writes its own block in the middle of this stream; Read calls
            // GameInfo.Singleton.Read at the matching point.
            GameInfo.Singleton.Write( i_writer );

            m_inventory.Write( i_writer );

            i_writer.Write( m_iRankPoints );

            i_writer.Write( m_playerName );
            i_writer.Write( m_playerPalette );
            i_writer.Write( ( byte )m_playerType );

            // Each array below is written length first, so Read can take in a file saved with more
            // or fewer entries than the current tables hold.
            i_writer.Write( m_proficiencyLockState.Length );
            for( int i = 0; i < m_proficiencyLockState.Length; ++i ) i_writer.Write( ( byte )m_proficiencyLockState[i] );

            i_writer.Write( ( int )Hostage.BackerHostage.Count );
            for( int i = 0; i < ( int )Hostage.BackerHostage.Count; ++i ) i_writer.Write( m_bBackersSaved[i] );

            i_writer.Write( m_colorPaletteLockState.Length );
            for( int i = 0; i < m_colorPaletteLockState.Length; ++i ) i_writer.Write( ( byte )m_colorPaletteLockState[i] );

            i_writer.Write( m_cutsceneLockState.Length );
            for( int i = 0; i < m_cutsceneLockState.Length; ++i ) i_writer.Write( ( byte )m_cutsceneLockState[i] );

            i_writer.Write( ( int )TentOrnament );
            i_writer.Write( ( int )TentBanner );

            // Each rank starts with an int mission count, which is 0 for a null rank. Each mission
            // record then holds a float time, an int count, a lock byte, two flags and six ints
            // for guns: 4 + 4 + 1 + 1 + 1 + 24 = 35 bytes.
            i_writer.Write( m_fBestClearTimes.Length );
            for ( int rank = 0; rank < m_fBestClearTimes.Length; ++rank )
            {
                if( m_fBestClearTimes[rank] == null )
                    i_writer.Write( ( int )0 );
                else
                {
                    i_writer.Write( m_fBestClearTimes[rank].Length );
                    for( int i = 0; i < m_fBestClearTimes[rank].Length; ++i )
                    {
                        i_writer.Write( m_fBestClearTimes[rank][i] );
                        i_writer.Write( m_iMissionCompletionCount[rank][i] );
                        i_writer.Write( ( byte )m_missionLockstate[rank][i] );
                        i_writer.Write( m_missionClearedWithBolt45[rank][i] );
                        i_writer.Write( m_missionClearedWithoutFirstAid[rank][i] );

                        for ( int j = 0; j < 6; ++j ) i_writer.Write( ( int )m_missionClearGun[rank][i][j] );
                    }
                }
            }

            i_writer.Write( m_appliedModFX.Length );
            for( int i = 0; i < m_appliedModFX.Length; ++i )
                i_writer.Write( m_appliedModFX[i] );

            i_writer.Write( m_craftedItem.Length );
            for( int i = 0; i < m_craftedItem.Length; ++i )
                i_writer.Write( m_craftedItem[i] );

            // The enum is narrowed to a byte here and read back with ReadByte.
            i_writer.Write( ( byte )m_quickItemMapping );
            i_writer.Write( m_bVibrate );
            i_writer.Write( m_bPadSpeaker );
            i_writer.Write( m_bDoubleTapToRoll );

            WriteStats( i_writer );

            i_writer.Write( m_npcTutorials.Length );
            for( int i = 0; i < m_npcTutorials.Length; ++i ) i_writer.Write( m_npcTutorials[i] );

            // Dialog IDs and shop items are stored by enum name rather than by value. Read
            // therefore matches them by name with Enum.TryParse and drops names that no longer
            // parse.
            i_writer.Write( m_heardNPCDialogs.Count );
            for( int i = 0; i < m_heardNPCDialogs.Count; ++i )
                i_writer.Write( m_heardNPCDialogs[i].ToString() );

            i_writer.Write( m_shopMissionMats.Count );
            for( int i = 0; i < m_shopMissionMats.Count; ++i )
                i_writer.Write( m_shopMissionMats[i].ToString() );

            // Marks the save as loaded once every field has been written.
            m_bLoaded = true;
        }

        public override bool Read( BinaryReader i_reader )
        {
            // When the base data cannot be read, the else branch resets this save to defaults and
            // reports false.
            if( base.Read( i_reader ) )
            {
                // Read savegame version
                m_iVersion = i_reader.ReadInt32();
                
                if( m_iVersion >= 15 )
                {
                    // Read savegame timestamp
                    m_timestamp = i_reader.ReadInt64();
                }
                else
                {
                    // Older save files don't have timestamp so just use current one
                    m_timestamp = DateTime.UtcNow.Ticks;
                }

                // Read leaderboard name
                if( LeaderboardManagerBase.Singleton != null )
                    LeaderboardManagerBase.Singleton.Username = i_reader.ReadString();

                // Every stored entry is read to keep the stream aligned, but only those that fit
                // the current achievement array are kept.
                int numAchievements = i_reader.ReadInt32();
                lock( AchievementManager.Singleton.ThreadLock )
                {
                    for( int i = 0; i < numAchievements; ++i )
                    {
                        LockState lockState = ( LockState )i_reader.ReadInt32();
                        if( i < AchievementLockState.Length )
                            AchievementLockState[i] = lockState;
                    }
                }

                m_difficulty = i_reader.ReadInt32();

                GameInfo.Singleton.Read( i_reader );

                // The inventory gets the file version so it can parse its own older layouts.
                m_inventory.Read( i_reader, m_iVersion );

                m_iRankPoints = i_reader.ReadInt32();

                m_playerName = i_reader.ReadString();
                m_playerPalette = i_reader.ReadByte();
                m_playerType = ( PlayerType )i_reader.ReadByte();

                // Version gates are: proficiencies after 2, backers after 4, palettes after 5,
                // cutscenes after 8, tent ornament after 6 and banner after 10. The order of the
                // reads still follows Write, not the version numbers.
                if( m_iVersion > 2 )
                {
                    int numProficiencies = i_reader.ReadInt32();
                    for( int i = 0; i < numProficiencies; ++i )
                    {
                        LockState proficiencyLockState = ( LockState )i_reader.ReadByte();
                        if( i < m_proficiencyLockState.Length )
                            m_proficiencyLockState[i] = proficiencyLockState;
                    }
                }

                if( m_iVersion > 4 )
                {
                    int numBackers = i_reader.ReadInt32();
                    for( int i = 0; i < numBackers; ++i )
                    {
                        bool backerSaved = i_reader.ReadBoolean();
                        if( i < m_bBackersSaved.Length )
                            m_bBackersSaved[i] = backerSaved;
                    }
                }

                if( m_iVersion > 5 )
                {
                    int numColorPalettes = i_reader.ReadInt32();
                    for( int i = 0; i < numColorPalettes; ++i )
                    {
                        LockState paletteLockState = ( LockState )i_reader.ReadByte();
                        if( i < m_colorPaletteLockState.Length )
                            m_colorPaletteLockState[i] = paletteLockState;
                    }
                }

                if( m_iVersion > 8 )
                {
                    int numCutscenes = i_reader.ReadInt32();
                    for( int i = 0; i < numCutscenes; ++i )
                    {
                        LockState cutsceneLockState = ( LockState )i_reader.ReadByte();
                        if( i < m_cutsceneLockState.Length )
                            m_cutsceneLockState[i] = cutsceneLockState;
                    }
                }

                if( m_iVersion > 6 )
                    TentOrnament = ( ItemType )i_reader.ReadInt32();
                if( m_iVersion > 10 )
                    TentBanner = ( ItemType )i_reader.ReadInt32();

                // A stored palette that is out of range or locked falls back to 0; for example, a
                // saved palette 6 whose lock entry reads Locked.
                if( m_playerPalette >= m_colorPaletteLockState.Length || m_colorPaletteLockState[m_playerPalette] == LockState.Locked )
                    m_playerPalette = 0;

                // The player's rank from the points just read; the backward-compatible unlock
                // below applies only to ranks below it.
                int rank = ( int )PlayerSettings.GetRank( m_iRankPoints );

                int numRanks = i_reader.ReadInt32();
                for( int i = 0; i < numRanks; ++i )
                {
                   int numMissions = i_reader.ReadInt32();
                    for( int j = 0; j < numMissions; ++j )
                    {
                        float fClearTime = i_reader.ReadSingle();
                        int iCompletionCount = i_reader.ReadInt32();

                        // 255 marks a file of version 1 or older, which has no lock byte. For such
                        // records the time, count, lock state and clear flags are all left as they
                        // were.
                        byte byteLockState = 255;
                        if( m_iVersion > 1 )
                            byteLockState = i_reader.ReadByte();

                        bool missionClearedWithBolt45 = false;
                        bool missionClearedWithoutFirstAid = false;
                        if( m_iVersion >= 12 )
                        {
                            missionClearedWithBolt45 = i_reader.ReadBoolean();
                            missionClearedWithoutFirstAid = i_reader.ReadBoolean();
                        }                       

                        ItemType[] clearGun = new ItemType[6];
                        if( m_iVersion > 9 )
                        {
                            for( int k = 0; k < 6; ++k )
                                clearGun[k] = ( ItemType )i_reader.ReadInt32();
                        }

                        int missionId = j;


                        // Ranks and missions beyond the current tables are read and discarded.
                        if( i < m_fBestClearTimes.Length && m_fBestClearTimes[i] != null && missionId < m_fBestClearTimes[i].Length )
                        {
                            if( byteLockState != 255 )
                            {
                                m_fBestClearTimes[i][missionId] = fClearTime;
                                m_iMissionCompletionCount[i][missionId] = iCompletionCount;

                                // Backwards compat
                                if( byteLockState == ( byte )LockState.Locked && i < rank && MissionData.MISSION_INFO[i] != null && missionId == MissionData.MISSION_INFO[i].Length - 1 && IsMissionCompleted( MissionData.MISSION_INFO[i][missionId].MissionRequirement ) )
                                    byteLockState = ( byte )LockState.Unlocked;

                                // Stores the lock state read from the file, unless the test just
                                // above opened it: a Locked last mission of a rank below the
                                // player's rank turns Unlocked once its requirement is completed.
                                // That test sees only completion counts already read in this loop
                                // or held before Read.
                                m_missionLockstate[i][missionId] = ( LockState )byteLockState;

                                m_missionClearedWithBolt45[i][missionId] = missionClearedWithBolt45;
                                m_missionClearedWithoutFirstAid[i][missionId] = missionClearedWithoutFirstAid;
                            }

                            // A mission that is still Locked and has a requirement is rechecked
                            // even for old records, so it opens on load if its requirement mission
                            // is completed.
                            if( m_missionLockstate[i][missionId] == LockState.Locked && MissionData.MISSION_INFO[i][missionId].HasRequirement )
                                m_missionLockstate[i][missionId] = ( IsMissionCompleted( MissionData.MISSION_INFO[i][missionId].MissionRequirement ) ) ? LockState.Unlocked : LockState.Locked;

                            if( m_iVersion > 9 )
                            {
                                // Files of version 9 or older keep the gun slots already in
                                // memory.
                                for ( int k = 0; k < 6; ++k ) m_missionClearGun[i][missionId][k] = clearGun[k];
                            }
                        }
                    }
                }

                if( m_iVersion >= 12 )
                {
                    int appliedModFXCount = i_reader.ReadInt32();
                    for( int i = 0; i < appliedModFXCount; ++i )
                    {
                        bool applied = i_reader.ReadBoolean();
                        if( i < m_appliedModFX.Length )
                            m_appliedModFX[i] = applied;
                    }

                    int craftedItemCount = i_reader.ReadInt32();
                    for( int i = 0; i < craftedItemCount; ++i )
                    {
                        bool crafted = i_reader.ReadBoolean();
                        if( i < m_craftedItem.Length )
                            m_craftedItem[i] = crafted;
                    }

                    // Any item held in the inventory counts as crafted, whatever the stored flags
                    // said.
                    for ( int i = 0; i < ( int )ItemType.Count; ++i )
                    {
                        if( m_inventory.ItemQty[i] > 0 )
                            m_craftedItem[i] = true;
                    }
                }

                if( m_iVersion >= 13 )
                {
                    byte quickItemMapping = i_reader.ReadByte();
                    QuickItemSetting = ( PlayerController.QuickItemMapping )quickItemMapping;
                    m_bVibrate = i_reader.ReadBoolean();
                    m_bPadSpeaker = i_reader.ReadBoolean();
                    m_bDoubleTapToRoll = i_reader.ReadBoolean();                 
                }

                // Stats are read without a version gate, at the same point where Write places
                // them.
                ReadStats( i_reader );

                if( m_iVersion >= 14 )
                {
                    // The stored count is read, and entries beyond the current array length are
                    // read and thrown away so the rest of the stream stays aligned.
                    int numNPCTutorials = i_reader.ReadInt32();
                    for( int i = 0; i < numNPCTutorials; ++i )
                    {
                        bool talkedTo = i_reader.ReadBoolean();
                        if( i < m_npcTutorials.Length )
                            m_npcTutorials[i] = talkedTo;
                    }
                }

                if( m_iVersion >= 16 )
                {
                    // The list is cleared first so it matches the file; duplicates are dropped by
                    // SetNPCDialogSeen.
                    m_heardNPCDialogs.Clear();
                    int size = i_reader.ReadInt32();
                    for( int i = 0; i < size; ++i )
                    {
                        string value = i_reader.ReadString();
                        LocID id = LocID.Count;
                        if( Enum.TryParse(value, out id ) )
                        {
                            SetNPCDialogSeen( id );
                        }
                    }
                }

                if( m_iVersion >= 17 )
                {
                    m_shopMissionMats.Clear();
                    int size = i_reader.ReadInt32();
                    for( int i = 0; i < size; ++i )
                    {
                        string value = i_reader.ReadString();
                        ItemType matID = ItemType.None;
                        // Names that no longer match an ItemType are skipped.
                        if( Enum.TryParse( value, out matID ) )
                        {
                            m_shopMissionMats.Add( matID );
                        }
                    }
                }

                // Save after read it will be up to date version
                m_iVersion = SAVEGAME_CURRENTVERSION;

                return true;
            }
            else
            {
                // Reset leaves m_timestamp at 0, so in Merge a save that failed to read never
                // counts as newer.
                Reset();
                return false;
            }
        }

        public override void Merge( BinaryReader i_reader )
        {
            // Load second file
            SaveGame otherSave = new SaveGame( m_iPlayerIndex );
            // The temporary save takes this save's slot, so its Filename matches this one.
            otherSave.SaveSlot = SaveSlot;

            // Keep the leaderboard name so an older copy does not replace it
            string username = ( LeaderboardManagerBase.Singleton != null ) ? LeaderboardManagerBase.Singleton.Username : null;

            // Read it, will return false on error
            otherSave.Read( i_reader );

            // Reading the other save replaced the leaderboard name. It is put back unless the
            // other save is newer.
            if( otherSave.m_timestamp <= m_timestamp && LeaderboardManagerBase.Singleton != null )
                LeaderboardManagerBase.Singleton.Username = username;

            // Just compare if second save is newer than current save
            if( otherSave.m_timestamp > m_timestamp )
            {
                // Update all the data that needs updating from second save
                // Copy other lock states
                lock( AchievementManager.Singleton.ThreadLock )
                {
                    // Copies the other save's states over this array, starting at index 0.
                    Array.Copy( otherSave.AchievementLockState, AchievementLockState, otherSave.AchievementLockState.Length );
                }

                m_difficulty = otherSave.m_difficulty;
                m_inventory.Merge( otherSave.m_inventory );
                m_iRankPoints = otherSave.m_iRankPoints;
                m_playerName = otherSave.m_playerName;
                m_playerPalette = otherSave.m_playerPalette;
                m_playerType = otherSave.m_playerType;
                Array.Copy( otherSave.m_proficiencyLockState, m_proficiencyLockState, otherSave.m_proficiencyLockState.Length );
                Array.Copy( otherSave.m_bBackersSaved, m_bBackersSaved, otherSave.m_bBackersSaved.Length );
                Array.Copy( otherSave.m_colorPaletteLockState, m_colorPaletteLockState, otherSave.m_colorPaletteLockState.Length );
                Array.Copy( otherSave.m_cutsceneLockState, m_cutsceneLockState, otherSave.m_cutsceneLockState.Length );
                TentOrnament = otherSave.TentOrnament;
                TentBanner = otherSave.TentBanner;

                if( m_playerPalette >= m_colorPaletteLockState.Length || m_colorPaletteLockState[m_playerPalette] == LockState.Locked )
                    m_playerPalette = 0;

                // Array.Copy on these jagged tables copies row references, so after a merge this
                // save shares its rank rows with the temporary SaveGame.
                Array.Copy( otherSave.m_fBestClearTimes, m_fBestClearTimes, otherSave.m_fBestClearTimes.Length );
                Array.Copy( otherSave.m_iMissionCompletionCount, m_iMissionCompletionCount, otherSave.m_iMissionCompletionCount.Length );
                Array.Copy( otherSave.m_missionLockstate, m_missionLockstate, otherSave.m_missionLockstate.Length );
                Array.Copy( otherSave.m_missionClearedWithBolt45, m_missionClearedWithBolt45, otherSave.m_missionClearedWithBolt45.Length );
                Array.Copy( otherSave.m_missionClearedWithoutFirstAid, m_missionClearedWithoutFirstAid, otherSave.m_missionClearedWithoutFirstAid.Length );
                Array.Copy( otherSave.m_missionClearGun, m_missionClearGun, otherSave.m_missionClearGun.Length );
                Array.Copy( otherSave.m_appliedModFX, m_appliedModFX, otherSave.m_appliedModFX.Length );
                Array.Copy( otherSave.m_craftedItem, m_craftedItem, otherSave.m_craftedItem.Length );

                m_quickItemMapping = otherSave.m_quickItemMapping;
                m_bVibrate = otherSave.m_bVibrate;
                m_bPadSpeaker = otherSave.m_bPadSpeaker;
                m_bDoubleTapToRoll = otherSave.m_bDoubleTapToRoll;

                // Stats go through StatsManagerBase.Singleton.Merge instead of a plain copy.
                StatsManagerBase.Singleton.Merge( otherSave.Stats, Stats );
                Array.Copy( otherSave.m_npcTutorials, m_npcTutorials, otherSave.m_npcTutorials.Length );
                
                // Save after merge it is up to date version
                m_iVersion = SAVEGAME_CURRENTVERSION;
            }

            // Set whether or not the other save was newer, so a merge with an older or unreadable
            // file still leaves this save marked loaded and merged.
            m_bLoaded = true;
            m_bMerged = true;
        }

        // Other player save game, copy inventory so not writing empty shop
        public override void WritePacket( BinaryWriter i_writer, PlayerInfo i_playerInfo )
        {
            // The packet order is name, type, palette, tent items, rank points, inventory, then
            // base data. Type comes before palette here, unlike in Write, and ReadPacket must
            // follow this order.
            i_writer.Write( PlayerName );
            i_writer.Write( ( byte )m_playerType );
            i_writer.Write( m_playerPalette );
            i_writer.Write( ( int )TentOrnament );
            i_writer.Write( ( int )TentBanner );
            i_writer.Write( m_iRankPoints );
            
            m_inventory.WritePacket( i_writer );

            base.WritePacket( i_writer, i_playerInfo );
        }

        public override void ReadPacket( BinaryReader i_reader )
        {
            // Reads the fields back in the same order WritePacket wrote them.
            m_playerName = i_reader.ReadString();
            m_playerType = ( PlayerType )i_reader.ReadByte();
            m_playerPalette = i_reader.ReadByte();
            TentOrnament = ( ItemType )i_reader.ReadInt32();
            TentBanner = ( ItemType )i_reader.ReadInt32();
            m_iRankPoints = i_reader.ReadInt32();

            m_inventory.ReadPacket( i_reader );

            // Base packet data comes last, as WritePacket writes it.
            base.ReadPacket( i_reader );
        }

    }
}

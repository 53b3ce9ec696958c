/*
 * Describes one playable mission and runs it: MissionLootItem is a plain loot-table entry, and
 * MissionInfo holds the mission's text, level, scene, time limits, loot and its main, secondary
 * and optional secret MissionType objects. Every constructor ends in Init, which stores these
 * values, formats the two time strings and sets a priority on each mission object. GoToMission
 * resets the run, adds minimap overrides from the host's save, stops music, sends LevelEnded and
 * switches to the mission's scene. After that, Tick counts the timer down and ProcessMessage
 * forwards events to each mission object. InitLeaderboard must run before UpdateLeaderboard, which
 * posts nothing while the stored id is still -1.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Paris.Engine;
using Paris.Engine.Context;
using Paris.Engine.Scene;
using Paris.Engine.Messaging;
using Paris.Engine.System;
using Paris.Engine.System.Localisation;
using Paris.Engine.System.Networking;
using Paris.Engine.Audio;
using Paris.Game.Actor.Objects;
using Paris.Game.Mission.MissionTypes;
using Paris.Engine.System.Leaderboards;

namespace Paris.Game.Data
{
    /// <summary>
    /// One loot-table entry stored as a plain value. Chance and maximum quantity are bytes, so each
    /// lies in 0 to 255, and nothing in this class reads or interprets them.
    /// </summary>
    public struct MissionLootItem
    {
        public MissionLootItem(ItemType i_itemType, byte i_chance, byte i_qtyMax)
        {
            m_itemType = i_itemType;
            m_chance = i_chance;
            m_qtyMax = i_qtyMax;
        }

        public ItemType m_itemType;
        public byte m_chance;
        public byte m_qtyMax;
    }

    public class MissionInfo
    {
        /// <summary>
        /// Takes literal strings. Title and description ids are set to None, so TitleString
        /// and Description return these strings as they are. The leaderboard key stays empty, so no
        /// leaderboard is ever registered for this mission.
        /// </summary>
        public MissionInfo( string l_missionTitle, 
                            string l_missionDescription, Level i_level, 
                            string i_sSceneName, float i_fTimeLimit, float i_fTimeToBeat,
                            MissionType i_primaryMission, MissionType[] i_secondaryMissions, MissionType i_secretMission,
                            MissionLootItem[] i_lootTable,LocID i_requirement,string i_sMusicTrack)
        {
            Init((int)LocID.None, l_missionTitle, (int)LocID.None, l_missionDescription, i_level,
                                                            i_sSceneName, i_fTimeLimit, i_fTimeToBeat,
                                                            i_primaryMission, i_secondaryMissions, i_secretMission,
                                                            i_lootTable, (int)i_requirement, i_sMusicTrack);
        }

        /// <summary>
        /// A mission with no prerequisite and no music of its own ("" plays nothing).
        /// </summary>
        public MissionInfo(LocID l_missionTitle, LocID l_missionDescription, Level i_level, 
                            string i_sSceneName, float i_fTimeLimit, float i_fTimeToBeat,
                            MissionType i_primaryMission, MissionType[] i_secondaryMissions, MissionType i_secretMission,
                            MissionLootItem[] i_lootTable) : this( l_missionTitle, l_missionDescription, i_level, 
                                                            i_sSceneName, i_fTimeLimit, i_fTimeToBeat,
                                                            i_primaryMission, i_secondaryMissions, i_secretMission,
                                                            i_lootTable, LocID.None, "")
        {

        }

        /// <summary>
        /// Chains on with no minimap override, so GoToMission adds only the overrides that come
        /// from the save game.
        /// </summary>
        public MissionInfo(LocID l_missionTitle, LocID l_missionDescription, Level i_level, 
                            string i_sSceneName, float i_fTimeLimit, float i_fTimeToBeat,
                            MissionType i_primaryMission, MissionType[] i_secondaryMissions, MissionType i_secretMission,
                            MissionLootItem[] i_lootTable, LocID i_requirement, string i_sMusicTrack) : this( l_missionTitle, l_missionDescription, i_level, 
                                                            i_sSceneName, i_fTimeLimit, i_fTimeToBeat,
                                                            i_primaryMission, i_secondaryMissions, i_secretMission,
                                                            i_lootTable, i_requirement, i_sMusicTrack, (MinimapOverride?)null)
        {

        }


        /// <summary>
        /// The LocID-based constructors all end here. Only this path builds a leaderboard key and
        /// stores a minimap override; the string-title constructor calls Init directly.
        /// </summary>
        public MissionInfo(LocID l_missionTitle, LocID l_missionDescription, Level i_level, 
                            string i_sSceneName, float i_fTimeLimit, float i_fTimeToBeat,
                            MissionType i_primaryMission, MissionType[] i_secondaryMissions, MissionType i_secretMission,
                            MissionLootItem[] i_lootTable, LocID i_requirement, string i_sMusicTrack, MinimapOverride? minimapOverride )
        {
            // Every "MSN" in the enum name is removed, for example msnGunsNBlades gives
            // TIMEATTACK_GUNSNBLADES. Renaming the LocID changes the leaderboard key.
            m_sLeaderboardKey = "TIMEATTACK_" + l_missionTitle.ToString().ToUpper().Replace("MSN","");

            // A null value means GoToMission adds no mission-specific override.
            m_mapOverride = minimapOverride;

            // The literal strings are passed as "" because the ids are used instead. If the title
            // id is LocID.None, TitleString therefore returns "".
            Init((int)l_missionTitle, "", (int)l_missionDescription, "", i_level,
                                                            i_sSceneName, i_fTimeLimit, i_fTimeToBeat,
                                                            i_primaryMission, i_secondaryMissions, i_secretMission,
                                                            i_lootTable, (int)i_requirement, i_sMusicTrack);
        }

        /// <summary>
        /// Holds a LocID value as an int, not text; TitleString turns it into the title to show.
        /// </summary>
        public int Title { get; private set; }
        /// <summary>
        /// None marks a literal title: the stored string is used instead of a lookup.
        /// </summary>
        public string TitleString { get { return (Title == (int)LocID.None) ? m_sTitleLoc:LocManager.Singleton.GetString(Title); } }
        public string MusicTrack { get; private set; }
        public int MissionRequirement { get; private set; }
        /// <summary>
        /// MissionRequirement holds a LocID cast to int, so None means there is no prerequisite.
        /// </summary>
        public bool HasRequirement { get { return MissionRequirement != (int)LocID.None; } }
        /// <summary>
        /// Counts down from TimeLimit: Reset sets it to TimeLimit and Tick lowers it until it
        /// reaches 0.
        /// </summary>
        public float Timer { get; private set; }
        public MissionLootItem[] LootTable { get; private set; }
        /// <summary>
        /// Elapsed time. With TimeLimit 600 and Timer 455.5 this gives 144.5. With no time limit
        /// Timer stays 0, so this is 0 (assuming Reset has run).
        /// </summary>
        public float CompletionTime { get { return TimeLimit - Timer; } }
        /// <summary>
        /// Set only by Tick, and only when TimeLimit is above 0. Reset clears it.
        /// </summary>
        public bool TimeUp { get; private set; }
        /// <summary>
        /// Follows the same None rule as TitleString, using the stored description string.
        /// </summary>
        public string Description { get { return (m_iDescriptionLocId == (int)LocID.None) ? m_sDescription : LocManager.Singleton.GetString(m_iDescriptionLocId); } }
        /// <summary>
        /// Indexes MissionData.LEVEL_NAME_LOC_ID by the integer value of m_level, which is HQ
        /// unless Init set it.
        /// </summary>
        public string LocationName { get { return LocManager.Singleton.GetString(MissionData.LEVEL_NAME_LOC_ID[(int)m_level]); } }
        /// <summary>
        /// Formatted once in Init. Changing TimeLimit any other way would leave this string stale.
        /// </summary>
        public string TimeLimitString { get; private set; }
        public float TimeToBeat { get; private set; }
        public string TimeToBeatString { get; private set; }
        public float TimeLimit { get; private set; }
        /// <summary>
        /// Reads MsnType from MainMission, so it needs a non-null main mission.
        /// </summary>
        public string TypeName { get { return MainMission.MsnType; } }
        public MissionType MainMission { get; private set; }
        public MissionType[] SecondaryMissions { get; private set; }
        public MissionType SecretMission { get; private set; }

        /// <summary>
        /// Overwrites every field except the leaderboard key and the minimap override. It also
        /// writes Priority (and IsSecret) on the mission objects passed in. If one MissionType
        /// instance is shared by two MissionInfo objects, the priority from the later Init is the
        /// one that stays.
        /// </summary>
        public void Init(int i_titleLocId, string l_missionTitle, int i_missionDescId, string l_missionDescription, Level i_level, 
                            string i_sSceneName, float i_fTimeLimit, float i_fTimeToBeat,
                            MissionType i_primaryMission, MissionType[] i_secondaryMissions, MissionType i_secretMission, 
                            MissionLootItem[] i_lootTable, int i_requirement, string i_sMusicTrack)
        {
            Title = i_titleLocId;
            m_sTitleLoc = l_missionTitle;

            m_iDescriptionLocId = i_missionDescId;
            m_sDescription = l_missionDescription;

            MainMission = i_primaryMission;
            SecondaryMissions = i_secondaryMissions;
            SecretMission = i_secretMission;
            // Both flags are set on the secret mission: IsSecret here, and Priority below.
            if(SecretMission != null)
                SecretMission.IsSecret = true;
            m_level = i_level;
            m_sSceneName = i_sSceneName;
            LootTable = i_lootTable;
            MissionRequirement = i_requirement;
            MusicTrack = i_sMusicTrack;
            TimeLimit = i_fTimeLimit;
            TimeLimitString = ConvertTimeToString(TimeLimit);
            TimeToBeat = i_fTimeToBeat;
            TimeToBeatString = ConvertTimeToString(i_fTimeToBeat);
            // The primary mission is dereferenced with no null check, so it must not be null.
            // Secondary and secret missions may be null.
            i_primaryMission.Priority = MissionPriority.MainMission;
            if ( i_secondaryMissions != null )
            {
                // For example, three secondaries get SubMissionA, SubMissionB and SubMissionB.
                for ( int i = 0; i < i_secondaryMissions.Length; ++i )
                {
                    // Only index 0 becomes SubMissionA; every later secondary mission shares
                    // SubMissionB.
                    i_secondaryMissions[i].Priority = i == 0 ? MissionPriority.SubMissionA : MissionPriority.SubMissionB;
                }
            }
            if(i_secretMission != null)
                i_secretMission.Priority = MissionPriority.Secret;

            
        }

        /// <summary>
        /// Registers an ascending, time-in-seconds leaderboard and keeps the index that Add
        /// returns. String-title missions have an empty key, so nothing is registered for them. A
        /// second call adds another leaderboard and replaces the stored index.
        /// </summary>
        public void InitLeaderboard()
        {
            if ( m_sLeaderboardKey.Length > 0 )
                m_iLeaderboardID = LeaderboardManagerBase.Singleton.Add(new Engine.Leaderboard( 0, m_sLeaderboardKey, LeaderboardBase.SortMode.Ascending, LeaderboardBase.DisplayType.TimeSeconds));

        }

        public void UpdateLeaderboard()
        {
            // The cast drops the fraction, so a completion time of 144.9 s is posted as 144.
            if ( m_iLeaderboardID >= 0 )
                LeaderboardManagerBase.Singleton.Leaderboards[m_iLeaderboardID].PostScore((int)CompletionTime);
        }

        /// <summary>
        /// Forwards each message in a fixed order: the main mission first, then the secondaries by
        /// index, then the secret mission if there is one.
        /// </summary>
        public void ProcessMessage(ParisObject i_sender, int i_messageType, MessageExtraInfo i_param)
        {
            MainMission.ProcessMessage(i_sender, i_messageType, i_param);
            if ( SecondaryMissions != null )
            {
                for ( int i = 0; i < SecondaryMissions.Length; ++i )
                {
                    SecondaryMissions[i].ProcessMessage(i_sender, i_messageType, i_param);
                }
            }
            if(SecretMission != null)
                SecretMission.ProcessMessage(i_sender, i_messageType, i_param);
        }

        /// <summary>
        /// The order matters: Reset restarts the timer and mission state, then the run is set up,
        /// and the context switch comes last.
        /// </summary>
        public void GoToMission()
        {
            Reset();
            PlayerManager.Singleton.ResetReady();

            // Only a connected host closes joining. Clients and offline play skip this step.
            if ( NetworkManagerBase.Singleton.IsConnected && NetworkManagerBase.Singleton.IsHost )
                NetworkManagerBase.Singleton.AllowPlayersToJoin = false;

            if(m_mapOverride != null)
            {
                // Added before the save-based overrides below, into the static Scene2d list.
                Engine.Scene.Scene2d.MinimapOverride.Add(m_mapOverride.Value);
            }

            // If there is no host player or no save, none of the save-based overrides are added.
            var h = PlayerManager.Singleton.HostPlayer;
            if(h != null)
            {
                SaveGame i = (SaveGame)h.Save;
                if(i != null)
                {
                    // The two JunglePath overrides exclude each other: "Complete" wins, and
                    // "Biologist" is used only when the first mission is not done. The three
                    // checks that follow are independent.
                    if(i.IsMissionCompleted((int)LocID.MSN_THEFALLENCONTINENT))
                    {
                        Engine.Scene.Scene2d.MinimapOverride.Add(new MinimapOverride("JunglePath", "Complete"));
                    }
                    else if(i.IsMissionCompleted((int)LocID.MSN_CALLOUTTOCALIGO))
                    {
                        Engine.Scene.Scene2d.MinimapOverride.Add(new MinimapOverride("JunglePath", "Biologist"));
                    }
                    if(i.IsMissionCompleted((int)LocID.MSN_DESPOTSNIGHTMARE))
                    {
                        Engine.Scene.Scene2d.MinimapOverride.Add(new MinimapOverride("Facility", "Complete"));
                    }
                    if(i.IsMissionCompleted((int)LocID.MSN_SETTINGTHEAKIAANDBAKU))
                    {
                        Engine.Scene.Scene2d.MinimapOverride.Add(new MinimapOverride("CityArea", "Complete"));
                    }
                    if(i.IsMissionCompleted((int)LocID.MSN_ARETURNTOTEPUI))
                    {
                        Engine.Scene.Scene2d.MinimapOverride.Add(new MinimapOverride("Temple", "Complete"));
                    }
                }

            }

            ContextManager i_context = ContextManager.Singleton;
            // Loading animation and text are set before SwitchToContext uses them.
            i_context.LoadingType = ContextManager.LoadingAnimType.MovingOut;
            i_context.LoadingText = (int)LocID.mnuMovingOutToDestination;

            AudioManager.Singleton.StopMusic(false);


            // Sent with a null sender, after the music stops and before the context switch.
            MessageSystem.Singleton.SendMessage(null, (int)MessageType.LevelEnded, null, false, false);


            // Only a GameContextManager has UpdateMissionInfo; other context managers skip this
            // step.
            if(i_context is GameContextManager)
               ((GameContextManager)i_context).UpdateMissionInfo();
               

            // Builds the scene path from the stored name; a scene name "Town" loads
            // "2d\Level\Scene2d\Town".
            i_context.SwitchToContext("2d\\Level\\Scene2d\\" + m_sSceneName, 1f, Color.Black, false, false, null);
        }

        /// <summary>
        /// Returns true if the object is a target of any sabotage, assassination or capture mission
        /// in this MissionInfo. Sabotage matches on BreakableType; the other two match on exact
        /// runtime type.
        /// </summary>
        public bool IsMissionObjective(ParisObject obj)
        {
            // The list order does not change the result, because the first match returns.
            List<MissionType> l_types = new List<MissionType>();
            l_types.Add(MainMission);
            if(SecretMission != null)
                l_types.Add(SecretMission);
            if(SecondaryMissions != null)
                l_types.AddRange(SecondaryMissions.ToList());

            BreakableObject i_sabotage = obj as BreakableObject;
            Actor.Character i_target = obj as Actor.Character;

            foreach(MissionType l_type in l_types)
            {
                // A breakable object whose type is None never matches a sabotage mission.
                if(i_sabotage != null && i_sabotage.BreakableType != BreakableObjectType.None && l_type is MissionSabotage)
                {
                    MissionSabotage l_saboMsn = l_type as MissionSabotage;

                    if(i_sabotage.BreakableType == l_saboMsn.TargetType)
                        return true;
                }
                else if(i_target != null && l_type is MissionAssassination)
                {
                    MissionAssassination l_killMsn = l_type as MissionAssassination;

                    // GetType equality is exact, so a subclass of EnemyType does not count as a
                    // match.
                    if(i_target.GetType() == l_killMsn.EnemyType)
                        return true;
                }
                else if(i_target != null && l_type is MissionCapture)
                {
                    MissionCapture l_captureMsn = l_type as MissionCapture;

                    if(i_target.GetType() == l_captureMsn.EnemyType)
                        return true;
                }
            }

            return false;
            
        }

        /// <summary>
        /// Splits whole seconds into minutes and seconds, and into hours only above 60 minutes. For
        /// example, 3725.7 drops .7 to give 3725, takes 5 seconds and 62 minutes, and prints
        /// "1:02:05". An input of 3600 gives exactly 60 minutes, which is not above 60, so it
        /// prints "60:00".
        /// </summary>
        public static string ConvertTimeToString( double i_fTime )
        {
            // Removes the fractional part, so 125.4 is handled as 125.
            double l_fTmpTime = i_fTime % 1.0;

            i_fTime -= l_fTmpTime;

            // Keeps the leftover seconds, such as 5 from 125, so that the remaining value divides
            // into whole minutes.
            l_fTmpTime = i_fTime % 60;

            i_fTime -= l_fTmpTime;

            double l_minutes = i_fTime / 60;

            if( l_minutes > 60 )
            {
                int l_hours = (int) (l_minutes / 60);

                l_minutes = l_minutes % 60;

                return String.Format("{0}:{1:D2}:{2:D2}", l_hours, (int)l_minutes, (int)l_fTmpTime);
            }
            

            return String.Format("{0}:{1:D2}", (int)l_minutes, (int)l_fTmpTime);
        }

        /// <summary>
        /// Restarts the countdown and resets every mission object. GoToMission calls it, so each
        /// run starts from TimeLimit.
        /// </summary>
        public void Reset()
        {
            Timer = TimeLimit;
            TimeUp = false;
            MainMission.Reset();
            if ( SecondaryMissions != null )
            {
                for (int index = 0; index < SecondaryMissions.Length; ++index)
                {
                    SecondaryMissions[index].Reset();
                }
            }
            if(SecretMission != null)
                SecretMission.Reset();
        }

        /// <summary>
        /// Stops doing anything once time is up or the main mission is completed or failed. At that
        /// point secondaries stop ticking and Timer freezes, so CompletionTime keeps its final
        /// value. The delta is used only by the timer; mission objects are ticked without it.
        /// </summary>
        public void Tick( float i_fDeltaTime )
        {
            if (!TimeUp && !MainMission.Completed && !MainMission.Failed)
            {
                MainMission.Tick();
                if (SecondaryMissions != null)
                {
                    for (int index = 0; index < SecondaryMissions.Length; ++index)
                    {
                        SecondaryMissions[index].Tick();
                    }
                }
                if(SecretMission != null)
                    SecretMission.Tick();
                if ( TimeLimit > 0 )    //if no limit, no timer
                {
                    // Records whether the timer was already at or below 60 s, so the alarm plays
                    // only on the frame the timer crosses that mark. For example, 60.01 minus 0.02
                    // gives 59.99 and the alarm plays once. If TimeLimit is 60 or less, the timer
                    // starts already past the mark and the alarm never plays.
                    Boolean bPlayedTime = Timer <= 60.0;
                    Timer -= (float)(i_fDeltaTime);
                    if ( !bPlayedTime && Timer <= 60.0 )
                        AudioManager.Singleton.PlaySound( (int)SndID.AlarmTimer );
                    if ( Timer <= 0 )
                    {
                        TimeUp = true;
                        // Clamped to 0 so that CompletionTime ends at exactly TimeLimit.
                        Timer = 0;
                    }
                }
            }
        }

        string  m_sTitleLoc = "";
        int m_iDescriptionLocId = (int)LocID.None;
        string  m_sDescription = "";
        Level m_level = Level.HQ;
        string m_sSceneName = "";

        /// <summary>
        /// Stays -1 until InitLeaderboard registers a leaderboard; UpdateLeaderboard checks for
        /// this value.
        /// </summary>
        int m_iLeaderboardID = -1;
        /// <summary>
        /// Stays empty for string-title missions, which keeps InitLeaderboard from registering one.
        /// </summary>
        string m_sLeaderboardKey = "";

        MinimapOverride? m_mapOverride = null;
    };
}

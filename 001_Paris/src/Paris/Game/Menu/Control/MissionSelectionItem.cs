/*
 * Shows one mission of a rank as a menu entry: its title text and a status icon, both chosen from
 * the player's save data. The constructor works out from the save whether the entry is the primary
 * mission, whether some mission requires this one (a key mission), and whether it is locked and
 * therefore disabled. The Save setter picks an icon that sums up the whole rank. When the mission
 * id is zero or more, Render picks a per-mission icon again every frame and overrides the setter's
 * choice. UpdateUnlockedState writes back into the shared save.
 */
using System;

using Microsoft.Xna.Framework;

using Paris;
using Paris.Game;
using Paris.Game.Data;
using Paris.Game.HUD.SubMenu;
using Paris.Engine;
using Paris.Engine.Graphics;
using Paris.Engine.Graphics.Animations;
using Paris.AnimationData;


namespace Paris.Game.Menu.Control
{
	/// <summary>
	/// Mission name selection item
	/// </summary>
    public class MissionSelectionItem : SelectionItem
    {
        /// <summary>
        /// Subtracted from the item position, so the icon sits 12 px left of and 8 px above the
        /// text origin; an item at (100,50) gets its icon at (88,42).
        /// </summary>
        static readonly Vector2 ITEM_ICON_OFFSET = new Vector2(12, 8); 
        const string STATE_ICON = "2d\\Animations\\Menu\\MenuItemIcon\\Menuitemicon";

        string m_sText = "";

        int m_iRank = 0;
        int m_iMissionID = 0;        

        bool m_isKeyMission = false;
        bool m_bPrimaryMission = false;
        AnimatedObject2d m_stateIcon = new AnimatedObject2d();

        SaveGame m_save = null;

        /// <summary>
        /// Rank-only entry with mission id -1 and no save, so it is never primary or disabled, and
        /// Render skips its per-mission icon logic.
        /// </summary>
        public MissionSelectionItem(string i_sText, int i_rank)
            : this(i_sText, i_rank, -1, false, null)
        {
        }

        public MissionSelectionItem(string i_sText, int i_rank, int i_missiondid, bool i_bPrimaryMission, SaveGame i_save)
            : base()
        {
            m_sText = i_sText;
            m_iRank = i_rank;
            m_iMissionID = i_missiondid;

            m_stateIcon.AnimationSetPath = STATE_ICON;
            m_save = i_save;

            // Short-circuit order matters: the null check on the save comes before any save arrays
            // are indexed. The entry counts as primary only when requested and either the player's
            // current rank equals this rank or the mission has never been completed.
            m_bPrimaryMission = i_bPrimaryMission && m_save != null && ((int)PlayerSettings.GetRank(m_save.m_iRankPoints) == m_iRank || m_save.MissionCompletionCount[m_iRank][m_iMissionID] == 0);
            m_isKeyMission = false;

            if (!m_bPrimaryMission)
            {
                // Key-mission scan, only for non-primary entries.
                MissionInfo mi = MissionData.GetMissionInfo(m_iRank, m_iMissionID);

                if (mi != null)
                {
                    // Visits every rank and skips ranks whose mission array is null. The inner
                    // bound stops at Length - 1, so the last mission of each rank is never
                    // compared. The entry is flagged if any compared mission lists this mission's
                    // title as its requirement.
                    for (int j = 0; j < MissionData.MISSION_INFO.Length; ++j)
                    {
                        for (int i = 0; MissionData.MISSION_INFO[j] != null && i < MissionData.MISSION_INFO[j].Length - 1; ++i)
                        {
                            if (MissionData.MISSION_INFO[j][i].MissionRequirement == mi.Title) m_isKeyMission = true;
                        }
                    }
                }
            }

            // Uses the requested primary flag, not the computed one. The entry is disabled only
            // with a save, requirements not ignored, and a Locked state.
            Disabled = (i_save != null && !m_save.PlayerInventory.IsIgnoringRequirement) && i_bPrimaryMission && m_save.MissionLockState[m_iRank][m_iMissionID] == LockState.Locked;

            // A locked primary entry hides its title behind an upper-cased localized label.
            if (i_bPrimaryMission && Disabled) m_sText = LocUtils.GetText(LocID.mnuPrimaryMission).ToUpper();

        }


		/// <summary>
		/// Get the selection text
		/// </summary>
        public string Text
        {
            get { return m_sText; }
            set { m_sText = value; }
        }

        public SaveGame Save
        {
            get { return m_save; }
            set
            {
                // A null save leaves the icon as it was.
                m_save = value;

                if( m_save != null )
                {
                    Ranks playerRank = PlayerSettings.GetRank(m_save.m_iRankPoints);

                    m_stateIcon.Visible = true;

                    // Shows the Primary icon when this is the player's rank, that rank is below
                    // 10, and the rank's last mission is not locked. It also needs either rank 9
                    // with points at or above GENERAL_PRIMARY_UNLOCK, or points exactly one short
                    // of the next rank's requirement. For example, if the next rank needs 500, a
                    // player with 499 qualifies.
                    if( m_iRank == (int)playerRank && (int)playerRank < 10 && ( ( m_iRank == 9 && ( m_save.m_iRankPoints >= MissionData.GENERAL_PRIMARY_UNLOCK ) ) || m_save.m_iRankPoints == MissionData.RANK_RP_REQUIREMENT[(int)playerRank + 1] - 1 ) && MissionData.MISSION_INFO[m_iRank] != null && MissionData.MISSION_INFO[m_iRank].Length != 0 && m_save.MissionLockState[m_iRank][MissionData.MISSION_INFO[m_iRank].Length - 1] != LockState.Locked )
                    {
                        m_stateIcon.CurrentAnimation = (int)MenuitemiconAnimList.Primary;
                    }
                    else if( MissionData.MISSION_INFO[m_iRank] != null && m_iRank <= (int)playerRank )
                    {
                        // For ranks at or below the player's rank, the icon is set as follows.
                        // Done means every mission in the rank has been completed at least once.
                        // Star additionally needs each best time to be above zero and under
                        // TimeToBeat. Otherwise any JustUnlocked mission gives New, and the icon
                        // is hidden if none.
                        bool completedKeyMissions = true;
                        bool missionAvailable = false;

                        bool beatMissions = true;

                        for( int i = 0; i < MissionData.MISSION_INFO[m_iRank].Length; ++i )
                        {
                            if( m_save.MissionCompletionCount[m_iRank][i] <= 0 )
                                completedKeyMissions = false;

                            if( m_save.MissionLockState[m_iRank][i] == LockState.JustUnlocked ) missionAvailable = true;

                            // Check for beaten missions
                            if( m_save.BestTime[m_iRank][i] <= 0 || m_save.BestTime[m_iRank][i] >= MissionData.MISSION_INFO[m_iRank][i].TimeToBeat ) beatMissions = false;
                        }

                        if( completedKeyMissions )
                        {
                            if( beatMissions ) m_stateIcon.CurrentAnimation = (int)MenuitemiconAnimList.Star;
                            else m_stateIcon.CurrentAnimation = (int)MenuitemiconAnimList.Done;
                        }
                        else if( missionAvailable ) m_stateIcon.CurrentAnimation = (int)MenuitemiconAnimList.New;
                        else m_stateIcon.Visible = false;
                    }
                    else
                    {
                        m_stateIcon.Visible = false;
                    }
                }
            }
        }

#region Methods

        public override void Tick( bool i_bSelected, float i_fDeltaTime )
        {
            base.Tick(i_bSelected, i_fDeltaTime);

            m_stateIcon.Tick( i_fDeltaTime );
        }

        /// <summary>
        /// Needs a non-null save whenever the mission id is zero or more. Once the state becomes
        /// Unlocked, Render stops choosing the New icon for this mission.
        /// </summary>
        public void UpdateUnlockedState()
        {
            // Mark as unlocked
            if( m_iMissionID >= 0 && m_save.MissionLockState[m_iRank][m_iMissionID] == LockState.JustUnlocked ) m_save.MissionLockState[m_iRank][m_iMissionID] = LockState.Unlocked;
        }

        /// <summary>
        /// Icon priority, first match wins: requirements ignored hides the icon, then disabled
        /// gives Locked, then completed gives Star or Done, then primary gives Primary with red
        /// text, then key mission, then JustUnlocked gives New, otherwise hidden. Render only ever
        /// hides the icon; only the Save setter makes it visible again.
        /// </summary>
        public override void Render(Vector2 i_vPos, bool i_bSelected, bool i_bCentered)
        {
            base.Render(i_vPos, i_bSelected, i_bCentered);

            Color currentColor = Disabled ? HUDSubMenu.TEXT_COLOR_GREYED : HUDSubMenu.TEXT_COLOR;

            // Decide what icon to display
			if (m_iMissionID >= 0)
			{
				if( m_save.PlayerInventory.IsIgnoringRequirement )
                    m_stateIcon.Visible = false;
				else if( Disabled )
                    m_stateIcon.CurrentAnimation = (int)MenuitemiconAnimList.Locked;
				else if( m_save.MissionCompletionCount[m_iRank][m_iMissionID] > 0 && ( !m_bPrimaryMission || m_iRank < (int)PlayerSettings.GetRank(m_save.m_iRankPoints) ) )
				{
					// If the player has beaten the target time, then show the icon
					if( m_save.BestTime[m_iRank][m_iMissionID] > 0 && m_save.BestTime[m_iRank][m_iMissionID] < MissionData.MISSION_INFO[m_iRank][m_iMissionID].TimeToBeat ) m_stateIcon.CurrentAnimation = (int)MenuitemiconAnimList.Star;
					// Otherwise just show that its complete
					else m_stateIcon.CurrentAnimation = (int)MenuitemiconAnimList.Done;
				}
				else if ( m_bPrimaryMission ) {
					m_stateIcon.CurrentAnimation = (int)MenuitemiconAnimList.Primary;
					currentColor = HUDSubMenu.TEXT_COLOR_RED;
				}
				else if ( m_isKeyMission ) 
					m_stateIcon.CurrentAnimation = (int)MenuitemiconAnimList.Keymissions;
				else if ( m_save.MissionLockState[m_iRank][m_iMissionID] == LockState.JustUnlocked )
					m_stateIcon.CurrentAnimation = (int)MenuitemiconAnimList.New;
				else
					m_stateIcon.Visible = false;
			}

            // The icon is drawn only for unselected entries.
            if (!i_bSelected)
            {
                m_stateIcon.SetPosition(i_vPos + Position2D - ITEM_ICON_OFFSET);
                m_stateIcon.Render();
            }

            // The text is drawn after the icon, in grey when disabled and red for a primary
            // mission.
            Renderer.Singleton.DrawTextAligned((int)FontData.FontType.Game, i_vPos + Position2D, m_sText, currentColor, i_bCentered ? Renderer.Alignement.Centered : Renderer.Alignement.Left);
        }

		/// <summary>
		/// Get the selection text when the mission title is displayed in a list
		/// </summary>
        public override string ToString()
        {
            return m_sText;
        }

#endregion
    }
}

/*
 * Builds the colonel NPC menu, where the player picks a rank, then a mission of that rank, reads
 * its briefing and reward odds, and confirms it. Each screen is an FSM state added after the base
 * NPCMenu states. Accept moves one step forward and Cancel moves one step back. Confirming writes
 * the rank and mission index into GameInfo, sends a packet when connected, and closes the menu. If
 * the player is already ready when the menu is shown, it jumps to a waiting state. That state
 * refreshes the briefing from MissionData.CurrentMission through the same SetMissionInfo used by
 * the info screen.
 */
using System;
using Paris.System.FSM;
using Paris.Game.Menu.Control;
using Paris.Engine.Menu.Control;
using Paris.Engine.System;
using Paris.Engine.System.Localisation;
using Paris.Engine.Context;
using Paris.Game.Data;
using Paris.Engine.Audio;
using Paris.Engine;
using Paris.Game.Actor;
using Paris.Engine.System.Networking;
using Paris.Menu;

namespace Paris.Game.HUD.SubMenu
{
	public class ColonelMenu : NPCMenu
	{
		private enum MainMenuItems
		{
			Missions,
			Talk,
			Leave,
			Count
		}

		protected enum ColonelStates
		{
			/// <summary>
			/// The custom states are numbered from NPCMenu.States.Count, so their byte values never
			/// clash with the base states they share one FSM with.
			/// </summary>
			SelectRank = (int)NPCMenu.States.Count,
			SelectMission,
			MissionInfo,
			ConfirmMission,
			WaitForMission,
			Rewards,
			Count,
			Custom = Count
		}

		#region Localisation
		
		/// <summary>
		/// MAIN_MENU_LOC and MAIN_MENU_DESCRIPTION_LOC are read by MainMenuItems index, one entry
		/// per item in enum order.
		/// </summary>
		private static readonly int[] MAIN_MENU_LOC = new int[]
		{
			195, 
			20, 
			21,
		};
		
		private static readonly int[] MAIN_MENU_DESCRIPTION_LOC = new int[]
		{
			196,
			25,
			26
		};
		#endregion 
		
		#region MenuElements
		private const string GAME_MENU = "Menu\\Project\\Colonel";
		
		public const string RANK_SELECTION_GROUP = "RankSelectionGroup";
		public const string RANK_SELECTION = "RankSelection";
		public const string RANK_SELECTION_DIALOG = "RankSelectionDlg";
		public const string RANK_SELECTION_WINDOW = "RankSelectSubGroup";
		
		public const string MISSION_SELECTION_GROUP = "MissionSelectionGroup";
		public const string MISSION_SELECTION = "MissionSelection";
		public const string MISSION_SELECTION_TITLE = "MissionSelectTitle";
		
		public const string MISSION_INFO_GROUP = "MissionInfoGroup";
		private const string MISSION_INFO_DIALOG = "BriefingDlg";
		private const string MISSION_MAIN_OBJ = "MsnMainObjText";
		private const string MISSION_TITLE = "MsnName";
		private const string MISSION_SUB_OBJ_A = "MsnSubAText";
		private const string MISSION_SUB_OBJ_B = "MsnSubBText";
		private const string MISSION_TYPE = "MsnType";
		private const string MISSION_LOCATION = "MsnLocation";
		private const string MISSION_TIMELIMIT = "MsnTimeLimit";
		private const string MISSION_REWARD = "MsnReward";
		private const string CONFIRM_DESCRIPTION = "ConfirmMissionDescription";
		private const string PRIMARY_MISSION_REQUIRED_DIALOG = "PrimaryMissionDialog";
		
		private const string MISSION_REWARDS_WINDOW = "MissionRewards";
		private const string MISSION_REWARDS_NAME = "RewMat";
		private const string MISSION_REWARDS_ODDS = "RewOdds";
		/// <summary>
		/// This is the number of reward slots in the menu layout. Init looks up controls named
		/// RewMat0 to RewMat5 and RewOdds0 to RewOdds5, and StateRewards shows at most this many
		/// loot entries.
		/// </summary>
		private const int MAX_MAT_REWARDS = 6;
		
		private GroupControl m_rankSelectionGroup = null;
		private SelectionMenuControl m_rankSelection = null;
		private DialogControl m_rankSelectionDescription = null;
		private GroupControl m_rankSelectWindow = null;
		
		private GroupControl m_missionSelectionGroup = null;
		private SelectionMenuControl m_missionListSelection = null;
		private MenuTextControl m_missionSelectTitle = null;
		
		private GroupControl m_missionInfoGroup = null;	
		private DialogControl m_missionDescription = null;
		private DialogControl m_confirmDescription = null;
		private MenuTextControl m_missionTitle = null;
		private MenuTextControl m_mainObj = null;
		private MenuTextControl m_subObjA = null;
		private MenuTextControl m_subObjB = null;
		private MenuTextControl m_missionType = null;
		private MenuTextControl m_missionLocation = null;
		private MenuTextControl m_missionTimeLimit = null;
		private MenuTextControl m_missionReward = null;
		private DialogControl m_primaryRequired = null;
		
		private MenuTextureControl m_rewards = null;
		private MenuTextControl[] m_rewardName = new MenuTextControl[MAX_MAT_REWARDS];
		private FloatTextControl[] m_rewardOdds = new FloatTextControl[MAX_MAT_REWARDS];
		
		/// <summary>
		/// These hold the rank and mission index last drawn by SetMissionInfo, so repeated calls
		/// during waiting can skip a redraw. A value of -1 means nothing has been drawn yet.
		/// </summary>
		private int m_iDisplayedMissionRank = -1;
		private int m_iDisplayedMission = -1;
		
		#endregion
		
		#region Cheats
		private bool m_cheatMode = false;
		#endregion
		
		#region NPCMenu methods
		protected override LocID[][] TalkList
		{
			get
			{
				return NPCTalkLines.COLONELNPCLINES; 
			}
		}
		#endregion
		
		public override void Init()
		{
			// Get the context from the manager
			ContextManager manager = ContextManager.Singleton;
			m_menu = manager.LoadContent<GameMenu>(GAME_MENU);
			
			base.Init();
			
			#region MainSelection
			for (int i = 0; i < (int)MainMenuItems.Count; ++i)
			{
				LockStateSelectionItem item = new LockStateSelectionItem((LocID)MAIN_MENU_LOC[i], FontData.FontType.Game, 
					HUDSubMenu.TEXT_COLOR, HUDSubMenu.TEXT_COLOR, HUDSubMenu.TEXT_COLOR_GREYED, TextCase.Uppercase);	
				item.Tag = MAIN_MENU_DESCRIPTION_LOC[i];
				// Every main entry starts unlocked. Show later disables Missions for players who
				// are not the host.
				item.State = Engine.LockState.Unlocked;
				m_mainSelection.Add(item);
			}		
			#endregion
			
			
			#region MissionControls
			m_rankSelectionGroup = (GroupControl)m_menu.GetGameObjectByName(RANK_SELECTION_GROUP);
			m_rankSelection = (SelectionMenuControl)m_menu.GetGameObjectByName(RANK_SELECTION);
			m_rankSelectionDescription = (DialogControl)m_menu.GetGameObjectByName(RANK_SELECTION_DIALOG);
			m_rankSelectWindow = (GroupControl)m_menu.GetGameObjectByName(RANK_SELECTION_WINDOW);
			
			// Rank items are created in Ranks order, so the item index equals the rank value.
			// StateSelectRank and the confirm step both rely on this.
			for ( int i = 0; i < (int)Ranks.Count; ++i )
			{
				MissionSelectionItem item = new MissionSelectionItem(LocManager.Singleton.GetString(PlayerSettings.RANK_LOC_ID[i]).ToUpper(), i);
				m_rankSelection.Add(item);
			}
			// Special Agent is unreachable (well, reachable by cheats, but is not a real rank)
			m_rankSelection.Items[(int)Ranks.General5Star].Hidden = true;
			
			m_missionSelectionGroup = (GroupControl)m_menu.GetGameObjectByName(MISSION_SELECTION_GROUP);
			m_missionListSelection = (SelectionMenuControl)m_menu.GetGameObjectByName(MISSION_SELECTION);
			m_missionSelectTitle = (MenuTextControl)m_menu.GetGameObjectByName(MISSION_SELECTION_TITLE);
			
			m_missionInfoGroup = (GroupControl)m_menu.GetGameObjectByName(MISSION_INFO_GROUP);
			m_missionDescription = (DialogControl)m_menu.GetGameObjectByName(MISSION_INFO_DIALOG);
			m_mainObj = (MenuTextControl)m_menu.GetGameObjectByName(MISSION_MAIN_OBJ);
			m_subObjA = (MenuTextControl)m_menu.GetGameObjectByName(MISSION_SUB_OBJ_A);
			m_subObjB = (MenuTextControl)m_menu.GetGameObjectByName(MISSION_SUB_OBJ_B);
			m_missionTitle = (MenuTextControl)m_menu.GetGameObjectByName(MISSION_TITLE);
			m_missionType = (MenuTextControl)m_menu.GetGameObjectByName(MISSION_TYPE);
			m_missionLocation = (MenuTextControl)m_menu.GetGameObjectByName(MISSION_LOCATION);
			m_missionTimeLimit = (MenuTextControl)m_menu.GetGameObjectByName(MISSION_TIMELIMIT);
			m_missionReward = (MenuTextControl)m_menu.GetGameObjectByName(MISSION_REWARD);
			m_confirmDescription = (DialogControl)m_menu.GetGameObjectByName(CONFIRM_DESCRIPTION);
			m_primaryRequired = (DialogControl)m_menu.GetGameObjectByName(PRIMARY_MISSION_REQUIRED_DIALOG);
			
			
			m_rewards = (MenuTextureControl)m_menu.GetGameObjectByName(MISSION_REWARDS_WINDOW);
			// The control names are the base name plus the slot index, for example "RewMat0" or
			// "RewOdds5".
			for ( int i = 0; i < MAX_MAT_REWARDS; ++i )
			{
				m_rewardName[i] = (MenuTextControl)m_menu.GetGameObjectByName(MISSION_REWARDS_NAME + i.ToString());
				m_rewardOdds[i] = (FloatTextControl)m_menu.GetGameObjectByName(MISSION_REWARDS_ODDS + i.ToString());
			}
			#endregion
		}

		#region FSM
		protected override void AddStates()
		{
			base.AddStates();
			
			// The six states are added right after the base states, in the same order as
			// ColonelStates, whose values are passed to ChangeState.
			m_fsm.AddState(new FSM.State(StateSelectRank));
			m_fsm.AddState(new FSM.State(StateSelectMission));
			m_fsm.AddState(new FSM.State(StateMissionInfo));
			m_fsm.AddState(new FSM.State(StateConfirmMission));
			m_fsm.AddState(new FSM.State(StateWaitingForMission));
			m_fsm.AddState(new FSM.State(StateRewards));
		}
		#endregion
		
		
		public override void Tick(Player i_owner, float i_fDeltaTime)
		{
			base.Tick(i_owner, i_fDeltaTime);
		}

		protected override bool Cancel()
		{
			bool handled = base.Cancel();
			
			// Each case steps back one screen. Rewards returns to MissionInfo because it opens
			// from there. Leaving the wait state goes to Idle instead of back to the list.
			switch ((ColonelStates)m_fsm.CurrentState)
			{
				case ColonelStates.SelectRank:
					m_fsm.ChangeState((byte)NPCMenu.States.Main);
					handled = true;
					break;
				case ColonelStates.SelectMission:
					m_fsm.ChangeState((byte)ColonelStates.SelectRank);
					handled = true;
					break;
				case ColonelStates.MissionInfo:
					m_fsm.ChangeState((byte)ColonelStates.SelectMission);
					handled = true;
					break;
				case ColonelStates.ConfirmMission:
					m_fsm.ChangeState((byte)ColonelStates.MissionInfo);
					handled = true;
					break;
				case ColonelStates.Rewards:
					m_fsm.ChangeState((byte)ColonelStates.MissionInfo);
					handled = true;
					break;
				case ColonelStates.WaitForMission:
					m_fsm.ChangeState((byte)NPCMenu.States.Idle);
					handled = true;
					break;
			}
			
			return handled;
		}
		
		protected override bool Accept()
		{
			bool handled = base.Accept();
			
			switch ((ColonelStates)m_fsm.CurrentState)
			{
				// The base Main state is cast to ColonelStates only so it can share this switch
				// with the custom states.
				case (ColonelStates)NPCMenu.States.Main:
					switch ((MainMenuItems)m_mainSelection.Selection)
					{
						case MainMenuItems.Missions:
							m_fsm.ChangeState((byte)ColonelStates.SelectRank);
							handled = true;
							break;
						case MainMenuItems.Talk:
							Talk();
							handled = true;
							break;
						case MainMenuItems.Leave:
							Close();
							handled = true;
							break;
					}
					break;
				case ColonelStates.SelectRank:
					m_fsm.ChangeState((byte)ColonelStates.SelectMission);
					handled = true;
					break;
				case ColonelStates.SelectMission:
					// With an empty mission list Accept does nothing here, and the result stays
					// what base.Accept returned. This matches the Confirm button hidden by
					// StateSelectMission.
					if ( m_missionListSelection.Items.Count > 0 )
					{
						if (m_cheatMode == false)
						{
							m_fsm.ChangeState((byte)ColonelStates.MissionInfo);
						}
						else
						{
							int missionNum = m_missionListSelection.Selection;
							
							// useful for unlocking secondaries
							bool cheated = CompleteMissionCheat();
							
							// Select again to go over the cheat and display any unlocks
							m_fsm.ChangeState((byte)ColonelStates.SelectRank);
							
							// Restore mission list selection if cheat failed
							if (cheated == false)
							{
								// Entering SelectMission from SelectRank rebuilds the list and
								// resets the selection, so the saved index has to be written back
								// afterwards.
								m_fsm.ChangeState((byte)ColonelStates.SelectMission);
								m_missionListSelection.Selection = missionNum;
							}
						}
						
						handled = true;
					}
					break;
				case ColonelStates.MissionInfo:
					m_fsm.ChangeState((byte)ColonelStates.ConfirmMission);
					handled = true;
					break;
				case ColonelStates.ConfirmMission:
					// confirm mission
					if ( m_confirmSelection.Selection == 0 && m_missionListSelection.Items.Count > 0 )
					{
						GameInfo.Singleton.CurrentMissionRank = m_rankSelection.Selection;
						// The list selection can serve directly as the mission index because
						// UpdateMissionList adds every mission, hidden ones included, in
						// MISSION_INFO order.
						GameInfo.Singleton.CurrentMission = m_missionListSelection.Selection;
						
						AudioManager.Singleton.PlaySound(196);
						NetworkManagerBase network = (NetworkManagerBase)NetworkManagerBase.Singleton;
						if (network.IsConnected)
							network.PacketMan.Write((byte)10, null, true);
						
						// The packet is written only when a network session is connected. The menu
						// closes in both cases.
						Close();
					}
					else
					{
						m_fsm.ChangeState((byte)ColonelStates.MissionInfo);
					}
					handled = true;
					break;
			}
			
			return handled;
		}

		private bool CompleteMissionCheat()
		{
			bool cheated = false;
			return cheated;	
		}
		
		public override void Show(Player i_player)
		{
			base.Show(i_player);

			// Only the host may open mission selection. This runs after base.Show and reads
			// m_player instead of the i_player argument.
			m_mainSelection.Items[(int)MainMenuItems.Missions].Disabled = m_player.IsHost == false;
			m_mainSelection.ResetSelection();

			// A player who is already ready for a mission or a recon skips the main options and
			// goes straight to the waiting screen.
			if ( i_player.IsReadyForMission || i_player.IsReadyForRecon )
				m_fsm.ChangeState((byte)ColonelStates.WaitForMission);
		}

		#region MissionInfoFormation
		private void UpdateMissionList()
		{
			// The list is rebuilt from scratch for the rank currently selected in m_rankSelection.
			m_missionListSelection.Clear();
			
			m_missionSelectTitle.OverrideString =string.Format( 
				LocManager.Singleton.GetString(3873), 
				LocManager.Singleton.GetString(PlayerSettings.RANK_LOC_ID[m_rankSelection.Selection]),
				LocManager.Singleton.GetString(925)).ToUpper();
			
			for ( int i = 0; i < MissionData.MISSION_INFO[m_rankSelection.Selection].Length; ++i )
			{
				// The last mission of each rank is the primary one. For example, if a rank has 4
				// missions, index 3 is primary and is always shown.
				bool primary = (i == (MissionData.MISSION_INFO[m_rankSelection.Selection].Length - 1));
				
				// A mission is shown if the player ignores requirements, if it is the primary, or
				// if the save's lock state for that rank and mission is non-zero. Locked missions
				// are still added but hidden, so item indices stay equal to MISSION_INFO indices.
				bool active = m_player.IsIgnoringRequirement || 
					primary || (int)m_player.CurrentSave.MissionLockState[m_rankSelection.Selection][i] != 0; 
				
				MissionInfo info = MissionData.MISSION_INFO[m_rankSelection.Selection][i];
				MissionSelectionItem item = new MissionSelectionItem(
					info.TitleString, m_rankSelection.Selection, i, primary, m_player.CurrentSave );
				item.Tag = info;
				item.Hidden = !active;
				
				m_missionListSelection.Add(item);
			}
		}	
		
		private void UpdateMissionTypeDescription()
		{
			// The dialog is only updated when there is an item, because the mission type is read
			// from the selected item's Tag.
			if ( m_missionListSelection.Items.Count > 0 )
			{
				MissionInfo missionInfo = (MissionInfo)m_missionListSelection.SelectedItem.Tag;
				m_rankSelectionDescription.Dlg.Play(
					string.Format( LocManager.Singleton.GetString(258), missionInfo.TypeName.ToLower()) , null);
			}
		}
		
		private void SetMissionInfo()
		{
			// This flag is true only during waiting, when a current mission exists and differs
			// from the last one drawn. It lets Tick call this method every frame and redraw only
			// on a change.
			bool currentMissionChanged = ((m_fsm.CurrentState == (byte)ColonelStates.WaitForMission) &&
				MissionData.CurrentMission != null &&
				(m_iDisplayedMission != GameInfo.Singleton.CurrentMission || m_iDisplayedMissionRank != GameInfo.Singleton.CurrentMissionRank));
			
			// Update mission list or existing mission options
			if ((!(m_fsm.PreviousState == (byte)ColonelStates.SelectMission)) && (!currentMissionChanged))
				return;
			
			// Primary Objective Msg
			if (m_fsm.CurrentState == (byte)ColonelStates.WaitForMission &&
				(int)m_player.Rank < (int)Ranks.General5Star && m_player.RankPoints == MissionData.RANK_RP_REQUIREMENT[(int)m_player.Rank + 1] - 1 &&
				!(GameInfo.Singleton.CurrentMissionRank == (int)m_player.Rank &&
				GameInfo.Singleton.CurrentMission == MissionData.MISSION_INFO[GameInfo.Singleton.CurrentMissionRank].Length - 1))
			{
				m_primaryRequired.Dlg.Play(string.Format(
					LocManager.Singleton.GetString(4042), 
					LocManager.Singleton.GetString( PlayerSettings.RANK_LOC_ID[(int)m_player.Rank] )), null);
				m_primaryRequired.Dlg.GoToEndOfBlock();
			}
			
			// Outside the changed-mission case, an empty list gives no selected item to read, so
			// nothing is drawn.
			if (currentMissionChanged == false && m_missionListSelection.Items.Count <= 0)
				return;

			// These are recorded before drawing, so the next waiting tick for the same mission
			// finds no change and returns early.
			m_iDisplayedMission = currentMissionChanged ? GameInfo.Singleton.CurrentMission : m_missionListSelection.Selection;
			m_iDisplayedMissionRank = currentMissionChanged ? GameInfo.Singleton.CurrentMissionRank : m_rankSelection.Selection;
			
			// While waiting, the mission comes from MissionData.CurrentMission. Otherwise it comes
			// from the MissionInfo stored in the selected list item's Tag.
			MissionInfo missionInfo = currentMissionChanged ? 
				MissionData.CurrentMission : (MissionInfo)m_missionListSelection.SelectedItem.Tag;
			if ( missionInfo == null )
				return;
			
			m_missionDescription.Dlg.Play(missionInfo.Description, null);
			
			m_mainObj.OverrideString = missionInfo.MainMission.Description;
			
			m_missionTitle.OverrideString = missionInfo.TitleString;
			
			// When there are no secondary missions, the override is cleared and the text falls
			// back to the "none" loc ID. Slot B also falls back when there are fewer than two
			// secondaries.
			m_subObjA.OverrideString = (missionInfo.SecondaryMissions != null) ?
				missionInfo.SecondaryMissions[0].Description : "";
			if ( missionInfo.SecondaryMissions == null  )
				m_subObjA.Text = LocID.mnuNone;
			
			m_subObjB.OverrideString = (missionInfo.SecondaryMissions != null 
				&& missionInfo.SecondaryMissions.Length >= 2) ? 
				missionInfo.SecondaryMissions[1].Description : "";
			if ( missionInfo.SecondaryMissions == null || missionInfo.SecondaryMissions.Length < 2 )
				m_subObjB.Text = LocID.mnuNone;
			
			m_missionType.OverrideString = missionInfo.TypeName;
			m_missionLocation.OverrideString = missionInfo.LocationName;
			m_missionTimeLimit.OverrideString = missionInfo.TimeLimitString;

			m_missionReward.OverrideString = missionInfo.MainMission.RewardString;
		}
		#endregion
		
		#region States
		
		public void StateSelectRank(FSM.StateStep i_stateStep, float i_fDeltaTime)
		{
			switch ( i_stateStep )
			{
				case FSM.StateStep.Constructor:
					m_menu.Focus = m_rankSelection;
					
					m_talkWnd.Visible = false;
					
					m_rankSelectionGroup.Visible = true;
					m_rankSelectWindow.Visible = true;
					m_missionSelectionGroup.Visible = false;
					
					// The rank selection resets only when coming from the main menu. Backing out
					// of mission selection keeps the rank that was picked.
					if ( m_fsm.PreviousState == (byte)NPCMenu.States.Main )
						m_rankSelection.ResetSelection();
					
                    m_rankSelectionDescription.Dlg.Play(LocManager.Singleton.GetString(242), null);
					
					// Each rank item gets the current save. Ranks above the player's own are
					// disabled: at rank index 2, for example, items 3 and up cannot be chosen.
					for(int i = 0; i < (int)Ranks.Count; ++i )
					{
						((MissionSelectionItem)m_rankSelection.Items[i]).Save = m_player.CurrentSave;
						m_rankSelection.Items[i].Disabled = (int)m_player.Rank < i;
					}

					break;
				case FSM.StateStep.Tick:
					
					break;
				case FSM.StateStep.Destructor:
					
					break;
			}
		}
		
		public void StateSelectMission(FSM.StateStep i_stateStep, float i_fDeltaTime)
		{
			switch ( i_stateStep )
			{
				case FSM.StateStep.Constructor:
					m_menu.Focus = m_missionListSelection;
					
					m_rankSelectWindow.Visible = false;
					
					m_missionSelectionGroup.Visible = true;
					m_missionInfoGroup.Visible = false;
					
					m_rankSelectionDescription.Visible = true;
					m_rankSelectionGroup.Visible = true;
					
					// The list is rebuilt only when arriving from rank selection. Returning from
					// the briefing keeps the list and its selection.
					if (m_fsm.PreviousState == (byte)ColonelStates.SelectRank)
					{
						UpdateMissionList();
						m_missionListSelection.ResetSelection();
					}

					// Confirm is offered only when the list has an item, matching the check in
					// Accept. The destructor puts Confirm back for the next screens.
					if (m_missionListSelection.Items.Count == 0 )
						m_buttonDisplay.ActiveButtons = MenuButtons.Cancel;
					else
						m_buttonDisplay.ActiveButtons = MenuButtons.Confirm|MenuButtons.Cancel;
					
					UpdateMissionTypeDescription();
					
					break;
				case FSM.StateStep.Tick:
					// The type description is refreshed whenever the highlighted mission changes.
					if ( m_missionListSelection.Changed )
						UpdateMissionTypeDescription();
					
					break;
				case FSM.StateStep.Destructor:
					m_buttonDisplay.ActiveButtons = MenuButtons.Confirm|MenuButtons.Cancel;
					break;
			}
		}
		
		public void StateRewards(FSM.StateStep i_stateStep, float i_fDeltaTime)
		{
			switch ( i_stateStep )
			{
				case FSM.StateStep.Constructor:
					m_menu.Focus = null;
					
					m_rewards.Visible = true;
					
					ActiveButtons = MenuButtons.Cancel;
					// The briefing text is greyed while the reward panel covers it.
					// StateMissionInfo clears this colour again on entry.
					m_missionDescription.ForcedTextColor = HUDSubMenu.TEXT_COLOR_GREYED;
					
					// The rewards come from the highlighted list item, so this state depends on
					// MissionInfo having been opened from a filled list.
					MissionInfo info = (MissionInfo)m_missionListSelection.SelectedItem.Tag;
					for ( int i = 0; i < MAX_MAT_REWARDS; ++i )
					{
						
						// Slots past the end of the loot table, or all slots when there is no
						// table, are hidden. Loot entries beyond the sixth are not shown.
						if ( info == null || info.LootTable == null || i >= info.LootTable.Length )
						{
							m_rewardName[i].Visible = false;
							m_rewardOdds[i].Visible = false;
							continue;
						}
						
						ItemInfo itemInfo = ItemData.GetItemInfo(info.LootTable[i].m_itemType);
						
						m_rewardName[i].Visible = true;
						m_rewardOdds[i].Visible = true;
						
						m_rewardName[i].Text = (LocID)itemInfo.NameLocID;
						// The chance is scaled from 0–255 to a truncated percentage. For example,
						// 128 gives 128 / 255 × 100 ≈ 50.2, shown as 50, and 255 gives 100.
						m_rewardOdds[i].Value = (((int)(((float)(int)(info.LootTable[i].m_chance)/255.0f)*100.0f)));
					}
					break;
				case FSM.StateStep.Tick:
					break;
				case FSM.StateStep.Destructor:
					m_buttonDisplay.ActiveButtons = MenuButtons.Confirm|MenuButtons.Cancel;
					break;
			}
		}
		
		public void StateMissionInfo(FSM.StateStep i_stateStep, float i_fDeltaTime)
		{
			switch ( i_stateStep )
			{
				case FSM.StateStep.Constructor:
					// Clear pointer
					m_menu.Focus = null;
					// Accept to select mission - B to go back
					ActiveButtons = MenuButtons.Confirm | MenuButtons.Cancel | MenuButtons.MenuActionY;
					// Go to Mission Rewards
					m_rewards.Visible = false;
					// Y is labelled as the rewards action. Tick opens Rewards on the controller's
					// Abandon input, and the destructor drops Y from the active buttons again.
					m_buttonDisplay.SetLocID( MenuButtons.MenuActionY, LocID.mnuRewards );
					
					m_talkWnd.Visible = false;
					
					// Get description of selected specific mission
					SetMissionInfo();
					
					m_missionSelectionGroup.Visible = false;					
					m_missionInfoGroup.Visible = true;					
					m_rankSelectionGroup.Visible = false;

					// This undoes the grey colour set by StateRewards when returning from it.
					m_missionDescription.ForcedTextColor = null;

					MissionSelectionItem item = m_missionListSelection.SelectedItem as MissionSelectionItem;
					if (item != null)
					{
						item.UpdateUnlockedState( );
					}
					
					break;
				case FSM.StateStep.Tick:
					// Abandon is checked every tick while the briefing is up. Cancel and Accept
					// are handled separately by this class's Cancel and Accept methods.
					if (m_player.Controller.Abandon())
					{
						m_fsm.ChangeState((byte)ColonelStates.Rewards);
					}
					break;
				case FSM.StateStep.Destructor:
					ActiveButtons = MenuButtons.Confirm | MenuButtons.Cancel;
					break;
			}
		}
	
		public void StateConfirmMission(FSM.StateStep i_stateStep, float i_fDeltaTime)
		{
			switch ( i_stateStep )
			{
				case FSM.StateStep.Constructor:
					// The selection is reset to index 0, the option that Accept treats as
					// confirming the mission.
					m_confirmSelection.ResetSelection();
					m_confirmDescription.Dlg.Play(LocManager.Singleton.GetString(896), null);
					m_menu.Focus = m_confirmSelection;
					m_confirmDescription.Visible = true;	
					break;
				case FSM.StateStep.Tick:
					break;
				case FSM.StateStep.Destructor:
					m_confirmDescription.Visible = false;
					break;
			}
		}
		
		public void StateWaitingForMission(FSM.StateStep i_stateStep, float i_fDeltaTime)
		{
			switch (i_stateStep)
			{
				case FSM.StateStep.Constructor:
					//Display "Primary Mission Improves Rank!"
					m_primaryRequired.Visible = true;
					
					SetMissionInfo();
					m_talkWnd.Visible = false;
					ActiveButtons = MenuButtons.Cancel;
					m_rewards.Visible = false;
					
					// While waiting, the cancel prompt reads as exit standby. The destructor puts
					// back the normal back label.
					m_buttonDisplay.SetLocID( MenuButtons.Cancel, LocID.mnuExitStandby );
					
					m_menu.Focus = null;
					
					break;
				case FSM.StateStep.Tick:

					// Waiting ends and the menu goes to Idle once the player is no longer ready
					// for a mission or a recon.
					if ((!m_player.IsReadyForMission) && (!m_player.IsReadyForRecon))
						m_fsm.ChangeState((byte)NPCMenu.States.Idle);
					else
					{
                        // A host with no mission chosen (CurrentMission == -1) also drops back to
                        // Idle.
                        if (m_player.IsHost && GameInfo.Singleton.CurrentMission == -1)
                        {
                            m_fsm.ChangeState((byte)NPCMenu.States.Idle);
						}
						else
						{
							// Display Mission Information
							m_missionInfoGroup.Visible = (MissionData.CurrentMission != null);
							// This is called every tick, but SetMissionInfo only redraws when
							// GameInfo's mission or rank differs from the last one drawn.
							SetMissionInfo();
						}
					}
					break;
				case FSM.StateStep.Destructor:
					m_missionInfoGroup.Visible = false;
					
					m_primaryRequired.Visible = false;
					
					// Switch prompt back to exit 
					m_buttonDisplay.SetLocID( MenuButtons.Cancel, LocID.mnuBack );
					break;
			}
		}
		#endregion
		
	}
}

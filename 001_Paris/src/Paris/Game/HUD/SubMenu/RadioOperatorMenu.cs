/*
 * Drives the radio operator NPC's menu: a state machine layered on NPCMenu that lets the player
 * pick the network game mode, open the lobby invite window, talk, leave, or list and join found
 * games. Init loads the menu layout and builds the main selection, whose item order follows
 * MainMenuItems. Show and each StateMain tick repaint the mode item from the network manager's
 * connection state. Accept and Cancel dispatch on the current FSM state. Each extra state
 * registered in AddStates shows a window in its Constructor step, polls the network manager in
 * Tick and hides the window in Destructor. Choosing a mode disconnects, hosts unless offline was
 * chosen, then passes through a short delay state back to Main.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using System.Linq;
using Paris.Engine;
using Paris.Engine.Context;
using Paris.Engine.Menu.Control;
using Paris.Engine.System;
using Paris.Engine.System.Localisation;
using Paris.Engine.System.Networking;
using Paris.Game.Actor;
using Paris.Game.Controller;
using Paris.Game.Data;
using Paris.Game.Menu.Control;
using Paris.Menu;
using Paris.System;
using Paris.System.FSM;

namespace Paris.Game.HUD.SubMenu
{
    /// <summary>
    /// Uses the inherited FSM, main selection, description dialog and talk window; the members here
    /// add the network-specific windows and states on top of them.
    /// </summary>
    public class RadioOperatorMenu : NPCMenu
    {
        #region Constants
        /// <summary>
        /// Content path handed to ContextManager.LoadContent in Init; the other string constants
        /// are object names looked up in that loaded menu, so they must match the names it
        /// contains.
        /// </summary>
        private const string GAME_MENU = @"Menu\Project\RadioOperator";
        private const string REFRESH_WINDOW = "RefreshWindow";
        private const float REFRESH_DELAY = 1.0f;
        private const float MAX_SEARCH_FREQ = 12;

        // Joining window
        private const string JOINING_WINDOW = "JoiningGame";

        // Invite friend menu
        private const string INVITEFRIEND_WINDOW = "InviteFriendWindow";
        private const string INVITEFRIEND_SELECTION = "InviteFriendSelection";

        // Multi mode menu
        private const string MULTI_MODE_WINDOW = "MultiSelectWindow";
        private const string MULTI_MODE = "MultiMode";

        // Debug list games
        private const string DBG_GAME_WINDOW = "DBGShowGameList";
        private const string DBG_GAME_SELECTION = "DBGGameSelection";
        private const string DBG_GAME_NO_GAME_FOUND = "DBGNoGameFound";

        #endregion
        #region Private Members
        // Refresh window
        private MenuTextureControl m_refreshWindow = null;
        private float              m_refreshDelayTimer = 0.0f;

        // Joining window
        private MenuTextureControl m_joiningGame = null;

        // Invite friens menu
        private MenuTextureControl      m_inviteFriendWindow = null;
        private SelectionMenuControl    m_inviteFriendSelection = null;

        // Mutli mode menu
        private MenuTextureControl      m_multiModeWindow       = null;
        private MenuTextControl         m_multiMode             = null;
        /// <summary>
        /// Mirrors the mode the network manager reports: its GameType while connected,
        /// NetworkGameType.Count (offline) otherwise; RefreshMode rewrites it from that state.
        /// </summary>
        private int                     m_iCurrentMultiMode     = (int)NetworkGameType.Public; // default is public game.
        /// <summary>
        /// Pending choice in the mode picker; StateSelectMultiMode seeds it from
        /// m_iCurrentMultiMode and steps it, and Accept copies it back into m_iCurrentMultiMode.
        /// </summary>
        private int                     m_iSelectionMultiMode   = (int)NetworkGameType.Public; // default is public game.

        // Debug game list window
        private MenuTextureControl      m_dbgGameListWindow = null;
        private SelectionMenuControl    m_dbgGameList       = null;
        private MenuTextControl         m_dbgNoGames        = null;

        // Retry Cant connect
        private float           m_fRetryCantConnectTimer = 0.0f;

        // Misc
        private float           m_fLocalTimer   = 0.0f;

        private DateTime        m_lastSearch     = DateTime.Now;

        #endregion
        #region Constants
        /// <summary>
        /// The order gives each item's index in m_mainSelection, MAIN_MENU_LOC and
        /// MAIN_MENU_DESCRIPTION_LOC, and Accept casts the selection index back to this enum, so
        /// reordering means keeping all of them in step.
        /// </summary>
        private enum MainMenuItems
        {
            ModeSelect,
            InviteFriend,
            Talk,
            Leave,
            DGBListGames,

            /// <summary>
            /// Init builds exactly Count items from this enum, one per entry above.
            /// </summary>
            Count
        }

        /// <summary>
        /// Values start at the base States.Count so these states follow the inherited ones; Accept
        /// and Cancel cast them to States to compare against m_fsm.CurrentState.
        /// </summary>
        protected enum RadioOperatorStates
        {
            RefreshGameList = States.Count,
            JoiningGame,
            RefreshFriendlist,
            InviteFriend,
            SelectMultiMode,
            SelectDelay,
            DbgShowGameList,

            Count,
            /// <summary>
            /// Lets a further subclass number its own states after these.
            /// </summary>
            Custom = Count
        }
        #endregion

        #region Constructors
        public RadioOperatorMenu()
            : base()
        {
        }

        #endregion

        #region Static Accessors
        /// <summary>
        /// Localisation string ids for the item labels, one per MainMenuItems entry.
        /// </summary>
        static readonly int[] MAIN_MENU_LOC               = { 1515, 2706, 20, 21, 1514 };
        /// <summary>
        /// Description ids stored in each item's Tag; Show and StateMain compare the ModeSelect tag
        /// against entry 0 here and in MAIN_MENU_NETWORK_ERROR_LOC to tell which text is currently
        /// shown.
        /// </summary>
        static readonly int[] MAIN_MENU_DESCRIPTION_LOC   = { 1516, 2707, 25, 26, 1514 };
        /// <summary>
        /// Only entry 0 is read in this class, as the ModeSelect tag when the network can neither
        /// connect nor is connected.
        /// </summary>
        public static readonly int[] MAIN_MENU_NETWORK_ERROR_LOC =  { 3874, 3875, 3876, 3879, 3880 };

        /// <summary>
        /// Indexed directly by the integer mode value, including NetworkGameType.Count for offline,
        /// so the entry order must follow the NetworkGameType values.
        /// </summary>
        public static readonly LocID[] GAMETYPE_LOC = {
                                           LocID.netPrivate,
                                           LocID.netFriend,
                                           LocID.netPublic,
                                           LocID.netOffline } ;

        /// <summary>
        /// Parallel to GAMETYPE_LOC; the picker plays the matching description whenever the pending
        /// mode changes.
        /// </summary>
        public static readonly LocID[] GAMETYPE_LOC_DESC = {
                                           LocID.mnuNetPrivateDesc,
                                           LocID.mnuNetFriendsDesc,
                                           LocID.mnuNetPublicDesc,
                                           LocID.mnuNetOfflineDesc };
        #endregion
        #region Accessors
        /// <summary>
        /// Talk lines for this NPC, exposed through the inherited TalkList property.
        /// </summary>
        protected override LocID[][] TalkList { get { return NPCTalkLines.RADIOOPERATORNPCLINES; } }
        #endregion

        #region Methods

        /// <summary>
        /// Loads the menu layout before base.Init runs, then builds the main items and caches the
        /// named controls; each hard cast throws InvalidCastException if the named object has a
        /// different type.
        /// </summary>
        public override void Init()
        {
            ContextManager l_contextManager = ContextManager.Singleton;
            m_menu      = l_contextManager.LoadContent<GameMenu>(GAME_MENU);

            base.Init();

            // Set the main menu items
            for (int i = 0; i < (int)MainMenuItems.Count; ++i)
			{
                SelectionItem l_item = null;

                // Talk alone gets a LockStateSelectionItem built from a localisation id; Show and
                // StateMain cast item 0 to TextSelectionItem, which holds because ModeSelect is
                // built as a TextSelectionItem.
                if (i == (int) MainMenuItems.Talk)
                    l_item = new LockStateSelectionItem((LocID)MAIN_MENU_LOC[i], FontData.FontType.Game, HUDSubMenu.TEXT_COLOR, HUDSubMenu.TEXT_COLOR, HUDSubMenu.TEXT_COLOR_GREYED, TextCase.Uppercase);
                else
                    l_item = new TextSelectionItem(LocManager.Singleton.GetString(MAIN_MENU_LOC[i]).ToUpper(), 0, HUDSubMenu.TEXT_COLOR, HUDSubMenu.TEXT_COLOR, HUDSubMenu.TEXT_COLOR_GREYED);
                // Tag holds the description id that Show and StateMain read back as an int and
                // play through the description dialog.
                l_item.Tag = MAIN_MENU_DESCRIPTION_LOC[i];
			    m_mainSelection.Add(l_item);
			}

            // Setup refresh window
            m_refreshWindow     = (MenuTextureControl)m_menu.GetGameObjectByName(REFRESH_WINDOW);

            // Setup joining window
            m_joiningGame       = (MenuTextureControl)m_menu.GetGameObjectByName(JOINING_WINDOW);

            // Setup the invite friend menu
            m_inviteFriendWindow    = (MenuTextureControl)m_menu.GetGameObjectByName(INVITEFRIEND_WINDOW);
            m_inviteFriendSelection = (SelectionMenuControl)m_menu.GetGameObjectByName(INVITEFRIEND_SELECTION);

            // Setup the multimode menu
            m_multiModeWindow       = (MenuTextureControl)m_menu.GetGameObjectByName(MULTI_MODE_WINDOW);
            m_multiMode             = (MenuTextControl)m_menu.GetGameObjectByName(MULTI_MODE);

            // Setup the debug list game menu        
            m_dbgGameListWindow     = (MenuTextureControl)m_menu.GetGameObjectByName(DBG_GAME_WINDOW);
            m_dbgGameList           = (SelectionMenuControl)m_menu.GetGameObjectByName(DBG_GAME_SELECTION);
            m_dbgNoGames            = (MenuTextControl)m_menu.GetGameObjectByName(DBG_GAME_NO_GAME_FOUND);
        }
        /// <summary>
        /// Prepares the main page each time the menu opens: only the local host may change mode,
        /// and the mode item is greyed with the network error text when the manager can neither
        /// connect nor is connected.
        /// </summary>
        public override void Show(Player i_player)
        {
            base.Show(i_player);

            // Items[0] is ModeSelect, so mode changes are limited to the local host.
            m_mainSelection.Items[0].Disabled = !m_player.IsLocalHost;

            TextSelectionItem l_mode = (TextSelectionItem)m_mainSelection.Items[0];
            if (((NetworkManagerBase)NetworkManagerBase.Singleton).CanConnect || ((NetworkManagerBase)NetworkManagerBase.Singleton).IsConnected)
            {
                l_mode.SelectedColor = HUDSubMenu.TEXT_COLOR;
                l_mode.UnselectedColor = HUDSubMenu.TEXT_COLOR;
                l_mode.Tag = MAIN_MENU_DESCRIPTION_LOC[0];
            }
            else
            {
                l_mode.SelectedColor = HUDSubMenu.TEXT_COLOR_GREYED;
                l_mode.UnselectedColor = HUDSubMenu.TEXT_COLOR_GREYED;
                // Steam not running is the one reason Steam gives for not connecting: the sign-in error.
                l_mode.Tag = MAIN_MENU_NETWORK_ERROR_LOC[0];
            }

            // Plays whichever text the tag was just set to, so the dialog opens on either the mode
            // description or the error.
            m_descriptionDlg.Dlg.Play(LocManager.Singleton.GetString((int)l_mode.Tag), null);

            // Hidden again on every Show, before RefreshPositioning lays the items out.
            m_mainSelection.Items[(int)MainMenuItems.DGBListGames].Hidden = true;


            m_mainSelection.RefreshPositioning();
            m_mainSelection.ResetSelection();
        }

        /// <summary>
        /// Calls base.Accept first in every case; its result is returned only when the current
        /// state has no case here or the case ends with break.
        /// </summary>
        protected override bool Accept()
        {
            bool l_bRes = base.Accept();

            switch ((States)m_fsm.CurrentState)
            {
                case States.Main:
                    switch ((RadioOperatorMenu.MainMenuItems)m_mainSelection.Selection)
                    {
                        case MainMenuItems.DGBListGames:
                            m_fsm.ChangeState((byte)RadioOperatorStates.RefreshGameList);
                            return true;
                        // Opens the network manager's invite window rather than entering the
                        // in-menu InviteFriend state.
                        case MainMenuItems.InviteFriend:
                            ((NetworkManagerBase)NetworkManagerBase.Singleton).ShowLobbyInviteWindow();
                            return true;
                        case MainMenuItems.ModeSelect:
                            // Entering the picker needs the network to be able to connect and both
                            // create and join to be ready; otherwise Accept still returns true and
                            // nothing happens.
                            if (((NetworkManagerBase)NetworkManagerBase.Singleton).CanConnect && 
							    ((NetworkManagerBase)NetworkManagerBase.Singleton).IsCreateGameReady() && ((NetworkManagerBase)NetworkManagerBase.Singleton).IsJoinGameReady())
                                m_fsm.ChangeState((byte)RadioOperatorStates.SelectMultiMode);
                            return true;
                        case MainMenuItems.Talk:    Talk();           return true;
                        case MainMenuItems.Leave:   Close();          return true;
                    }
                    break;
                
                case (States)RadioOperatorStates.InviteFriend:
                    // With an empty friend list Accept falls through to the base result; otherwise
                    // the selection index is passed to InviteFriend.
                    if (m_inviteFriendSelection.Items.Count > 0)
                    {
                        ((NetworkManagerBase)NetworkManagerBase.Singleton).InviteFriend(m_inviteFriendSelection.Selection);
                        m_fsm.ChangeState((byte)States.Main);
                        return true;
                    }
                    break;

                case (States)RadioOperatorStates.SelectMultiMode:
                    // Commits the picker's value and drops any current connection before the new
                    // mode is set up.
                    m_iCurrentMultiMode = m_iSelectionMultiMode;
                    ((NetworkManagerBase)NetworkManagerBase.Singleton).Disconnect();

                    // Relies on offline (Count) being the highest game type; private, friends and
                    // public all compare below it and go through the hosting path, while offline
                    // only disconnects.
                    if (m_iCurrentMultiMode < (int)NetworkGameType.Count)
                    {
                        // Iterates from the end, which keeps the loop valid if RemovePlayer
                        // shrinks Players; every local player other than this menu's player is
                        // removed.
                        for (int i = PlayerManager.Singleton.Players.Count - 1; i >= 0; --i)
                        {
                            PlayerInfo info = PlayerManager.Singleton.Players[i];

                            if (info.IsLocalPlayer && m_player.PlayerInfo != info)
                                PlayerManager.Singleton.RemovePlayer((int)info.PlayerNetID);
                        }

                        // Public games also start a search, using the same rules as
                        // StateRefreshGameList, before hosting.
                        if (m_iCurrentMultiMode == (int)NetworkGameType.Public)
                        {
                            AddFindRules();
                            ((NetworkManagerBase)NetworkManagerBase.Singleton).FindGames();
                        }

                        ((NetworkManagerBase)NetworkManagerBase.Singleton).HostGame((NetworkGameType)m_iCurrentMultiMode, 4);
                        
                        // add the matchmaking info we need for matchmaking for this player
                        ((NetworkManagerBase)NetworkManagerBase.Singleton).AddMatchmakingInfo("SERVER_VERSION", 2);
                        ((NetworkManagerBase)NetworkManagerBase.Singleton).AddMatchmakingInfo("PLAYER_RANK", (int)m_player.Rank);
                        ((NetworkManagerBase)NetworkManagerBase.Singleton).AddMatchmakingInfo("TRIBUTE_ONLY", 0);
                        }
                        
                    // Every path through this case ends in SelectDelay, including offline, which
                    // only disconnected.
                    m_fsm.ChangeState((byte)RadioOperatorStates.SelectDelay);                           
                    return true;
            }
            return l_bRes;
        }

        /// <summary>
        /// Sets search rules with the same keys and values the host publishes through
        /// AddMatchmakingInfo in Accept; only PLAYER_RANK passes true as its third argument.
        /// </summary>
        private void AddFindRules()
        {
			((NetworkManagerBase)NetworkManagerBase.Singleton).AddRule("SERVER_VERSION", 2, false);
			((NetworkManagerBase)NetworkManagerBase.Singleton).AddRule("TRIBUTE_ONLY", 0, false);
			((NetworkManagerBase)NetworkManagerBase.Singleton).AddRule("PLAYER_RANK", (int)m_player.Rank, true);
        
        }

        /// <summary>
        /// Each extra state listed here returns to Main on cancel; JoiningGame, RefreshFriendlist
        /// and SelectDelay have no case and keep the base result.
        /// </summary>
        protected override bool Cancel()
        {
            bool l_bRes = base.Cancel();

            switch ((States)m_fsm.CurrentState)
            {
                case (States)RadioOperatorStates.DbgShowGameList:   m_fsm.ChangeState((byte)States.Main); return true;
                case (States)RadioOperatorStates.RefreshGameList:   m_fsm.ChangeState((byte)States.Main); return true;
                case (States)RadioOperatorStates.InviteFriend:
                case (States)RadioOperatorStates.SelectMultiMode:   m_fsm.ChangeState((byte)States.Main); return true;
            }
            return l_bRes;
        }

        protected override void Help()
        {
            base.Help();
        }

        /// <summary>
        /// Registers the states after the base ones, in the same order as RadioOperatorStates,
        /// whose numbering starts at States.Count; keep the two orders matched.
        /// </summary>
        protected override void AddStates()
        {
            base.AddStates();

            m_fsm.AddState(new FSM.State(StateRefreshGameList));
            m_fsm.AddState(new FSM.State(StateJoiningGame));
            m_fsm.AddState(new FSM.State(StateRefreshFriendList));
            m_fsm.AddState(new FSM.State(StateInviteFriend));
            m_fsm.AddState(new FSM.State(StateSelectMultiMode));
            m_fsm.AddState(new FSM.State(StateSelectDelay));
            m_fsm.AddState(new FSM.State(StateDBGShowGameList));
        }

        // ---------------------------------------------------------
        // Helper functions
        // ---------------------------------------------------------
        private void JoinSelectedGame(SelectionItem i_item)
        {
            ((NetworkManagerBase)NetworkManagerBase.Singleton).JoinGame((object)i_item.Tag);
            // Each debug list item uses this as its SelectCallback; JoiningGame then shows a
            // window until the network manager reports the join ready and closes the menu.
            m_fsm.ChangeState((byte)RadioOperatorStates.JoiningGame);
        }

        /// <summary>
        /// Syncs the mode item with the network manager. For example, while connected to a public
        /// game m_iCurrentMultiMode becomes Public and that mode's name is appended to the
        /// ModeSelect label. While not connected it becomes Count, which shows the offline name
        /// when create and join are ready and localisation string 5 otherwise.
        /// </summary>
        private void RefreshMode()
        {
            m_iCurrentMultiMode = (((NetworkManagerBase)NetworkManagerBase.Singleton).IsConnected ? (int)((NetworkManagerBase)NetworkManagerBase.Singleton).GameType : (int)NetworkGameType.Count);
            TextSelectionItem l_mode = (TextSelectionItem)m_mainSelection.Items[0];
            l_mode.TextLocId = LocID.Count;

            string l_strSelectMode = (m_iCurrentMultiMode != (int)NetworkGameType.Count) || (((NetworkManagerBase)NetworkManagerBase.Singleton).IsCreateGameReady() && ((NetworkManagerBase)NetworkManagerBase.Singleton).IsJoinGameReady()) ? LocManager.Singleton.GetString((int)GAMETYPE_LOC[m_iCurrentMultiMode]) :  LocManager.Singleton.GetString(5);
            l_mode.Text = LocManager.Singleton.GetString(1515).ToUpper() + " |[FDFFA6]" + l_strSelectMode;
            // Invite is available only while connected and while this player is the local host.
            m_mainSelection.Items[(int)MainMenuItems.InviteFriend].Disabled = (!((NetworkManagerBase)NetworkManagerBase.Singleton).IsConnected || !PlayerManager.Singleton.IsLocalHost(m_player.PlayerInfo));
            // If that leaves the highlighted item disabled, the selection moves forward by one
            // index.
            if (m_mainSelection.SelectedItem.Disabled)
                m_mainSelection.Selection++;
        }

        /// <summary>
        /// Extends the inherited main state; base.StateMain runs first on every step.
        /// </summary>
        public override void StateMain(FSM.StateStep i_stateStep, float i_fDeltaTime)
        {
            base.StateMain(i_stateStep, i_fDeltaTime);
            switch (i_stateStep)
            {
                case FSM.StateStep.Constructor:
                    // Only a previous state of 0 resets the selection and layout; returns from any
                    // other state skip this reset.
                    if (m_fsm.PreviousState == 0)
                    {
                        m_mainSelection.ResetSelection();
                        m_mainSelection.RefreshPositioning();
                    }

                    RefreshMode();

                    m_fRetryCantConnectTimer = 0.0f;
                    break;
                case FSM.StateStep.Tick:
                    // avoid the mode change between the update and the passive update and ensure we are switching back from custom if needed
                    if (m_iCurrentMultiMode != (((NetworkManagerBase)NetworkManagerBase.Singleton).IsConnected ? ((int)((NetworkManagerBase)NetworkManagerBase.Singleton).GameType) : (int)NetworkGameType.Count))
                        RefreshMode();

                    TextSelectionItem l_mode = (TextSelectionItem)m_mainSelection.Items[0];

                    // Colours and RefreshMode run every tick, while the Tag and dialog change only
                    // when the text actually switches, so the description is not restarted each
                    // frame.
                    if (((NetworkManagerBase)NetworkManagerBase.Singleton).CanConnect || ((NetworkManagerBase)NetworkManagerBase.Singleton).IsConnected)
                    {
                        l_mode.SelectedColor = HUDSubMenu.TEXT_COLOR;
					    l_mode.UnselectedColor = HUDSubMenu.TEXT_COLOR;

                        RefreshMode();

                        if ((int)l_mode.Tag != MAIN_MENU_DESCRIPTION_LOC[0])
                        {
                            l_mode.Tag = MAIN_MENU_DESCRIPTION_LOC[0];

                            if (m_mainSelection.SelectedItem == l_mode)
                                m_descriptionDlg.Dlg.Play(LocManager.Singleton.GetString((int)m_mainSelection.SelectedItem.Tag), null);
                        }
                    }
                    else
                    {
                        // Counts up to 15 seconds and wraps to zero; entering Main also resets it.
                        m_fRetryCantConnectTimer+=i_fDeltaTime;
                        if (m_fRetryCantConnectTimer > 15.0f)
                        {
                            m_fRetryCantConnectTimer = 0.0f;
                        }

                        l_mode.SelectedColor = HUDSubMenu.TEXT_COLOR_GREYED;
					    l_mode.UnselectedColor = HUDSubMenu.TEXT_COLOR_GREYED;

                        RefreshMode();

                        // Same rule as in Show: the sign-in error text, replayed only when it changes
                        // and the item is selected.
                        if ((int)l_mode.Tag != MAIN_MENU_NETWORK_ERROR_LOC[0])
                        {
                            l_mode.Tag = MAIN_MENU_NETWORK_ERROR_LOC[0];
                            if (m_mainSelection.SelectedItem == l_mode)
                                m_descriptionDlg.Dlg.Play(LocManager.Singleton.GetString((int)m_mainSelection.SelectedItem.Tag), null);
                        }
                    }
                    break;
                case FSM.StateStep.Destructor:
                    // Leaving Main hides the talk window; StateSelectMultiMode shows it again.
                    m_talkWnd.Visible = false;
                    break;
            }
        }

        /// <summary>
        /// Entered only from Accept on DGBListGames. Takes focus from the menu, shows the refresh
        /// window and starts a lobby search with the same rules used for public hosting.
        /// </summary>
        public void StateRefreshGameList(FSM.StateStep i_stateStep, float i_fDeltaTime)
        {
            switch (i_stateStep)
            {
                case FSM.StateStep.Constructor:
                    m_menu.Focus = null;
                    m_refreshWindow.Visible = true;
                    AddFindRules();
                    ((NetworkManagerBase)NetworkManagerBase.Singleton).FindGames();                
                    break;
                case FSM.StateStep.Tick:
                    // Polls until the lobby list is ready; with DGBListGames still selected it
                    // shows the list, otherwise it joins a found lobby and closes, or shows the
                    // empty list.
                    if (((NetworkManagerBase)NetworkManagerBase.Singleton).IsLobbyListReady())
                    {
                        switch ((MainMenuItems) m_mainSelection.Selection)
                        {
                            case MainMenuItems.DGBListGames:
                                m_fsm.ChangeState((byte)RadioOperatorStates.DbgShowGameList);
                                break;
                            default:
                                // Count is checked first because Values.First() throws on an empty
                                // dictionary; First takes whichever lobby the dictionary
                                // enumerates first.
                                if (((NetworkManagerBase)NetworkManagerBase.Singleton).LobbyList.Count > 0)
                                {
                                    ((NetworkManagerBase)NetworkManagerBase.Singleton).JoinGame(((NetworkManagerBase)NetworkManagerBase.Singleton).LobbyList.Values.First());
                                    this.Close();
                                }
                                else
                                {
                                    m_fsm.ChangeState((byte)RadioOperatorStates.DbgShowGameList);
                                }
                                break;
                        }
                    }
                    break;
                case FSM.StateStep.Destructor:
                    m_refreshWindow.Visible = false;
                    break;
            }
        }

        /// <summary>
        /// Keeps the joining window up with no menu focus until IsJoinGameReady, then closes the
        /// menu; Cancel has no case for this state.
        /// </summary>
        public void StateJoiningGame(FSM.StateStep i_stateStep, float i_fDeltaTime)
        {
            switch (i_stateStep)
            {
                case FSM.StateStep.Constructor:
                    m_menu.Focus = null;

                    m_joiningGame.Visible = true;
                    break;
                case FSM.StateStep.Tick:
                    if (((NetworkManagerBase)NetworkManagerBase.Singleton).IsJoinGameReady())
                    {
                        Close();
                    }
                    break;
                case FSM.StateStep.Destructor:
                    m_joiningGame.Visible = false;
                    break;
            }
        }

        /// <summary>
        /// Shows the refresh window while the friend list refreshes, then moves to InviteFriend
        /// once RefresingFriendList turns false.
        /// </summary>
        public void StateRefreshFriendList(FSM.StateStep i_stateStep, float i_fDeltaTime)
        {
            switch (i_stateStep)
            {
                case FSM.StateStep.Constructor:
                    m_refreshWindow.Visible = true;
                    m_menu.Focus = null;
                    ((NetworkManagerBase)NetworkManagerBase.Singleton).RefreshFriendList();
                    break;
                case FSM.StateStep.Tick:
                    if (!((NetworkManagerBase)NetworkManagerBase.Singleton).RefresingFriendList)
                        m_fsm.ChangeState((byte)RadioOperatorStates.InviteFriend);

                    break;
                case FSM.StateStep.Destructor:
                    m_refreshWindow.Visible = false;
                    break;
            }
        }

        /// <summary>
        /// Rebuilds the friend list each time the state is entered, clearing old items first, and
        /// gives it focus so Accept can read its Selection index.
        /// </summary>
        public void StateInviteFriend(FSM.StateStep i_stateStep, float i_fDeltaTime)
        {
            switch (i_stateStep)
            {
                case FSM.StateStep.Constructor:
                    m_inviteFriendWindow.Visible = true;
                    m_menu.Focus = m_inviteFriendSelection;

                    // fill the list
                    m_inviteFriendSelection.Items.Clear();
                    foreach (string s in ((NetworkManagerBase)NetworkManagerBase.Singleton).AvailableFriends)
                    {
                        m_inviteFriendSelection.Add(new TextSelectionItem(s, 0, Microsoft.Xna.Framework.Color.White, Microsoft.Xna.Framework.Color.White, Microsoft.Xna.Framework.Color.White));
                    }
                    m_inviteFriendSelection.RefreshPositioning();
                    break;
                case FSM.StateStep.Tick:
                    break;
                case FSM.StateStep.Destructor:
                    m_inviteFriendWindow.Visible = false;
                    m_menu.Focus = null;
                    break;
            }
        }
        
        /// <summary>
        /// Mode picker driven by horizontal input rather than a selection control, so focus is
        /// cleared and the talk window is shown for the description.
        /// </summary>
        public void StateSelectMultiMode(FSM.StateStep i_stateStep, float i_fDeltaTime)
        {
            switch (i_stateStep)
            {
                case FSM.StateStep.Constructor:
                    m_menu.Focus = null;
                    m_multiModeWindow.Visible = true;
                    m_talkWnd.Visible = true;
                    m_iSelectionMultiMode = m_iCurrentMultiMode;
                    m_multiMode.Text = GAMETYPE_LOC[m_iSelectionMultiMode];
                    m_descriptionDlg.Dlg.Play(LocManager.Singleton.GetString((int)GAMETYPE_LOC_DESC[m_iSelectionMultiMode]), null);
                    break;
                case FSM.StateStep.Tick:
                    // The (int) cast truncates toward zero, so only an X of magnitude 1 or more
                    // moves the choice.
                    Vector2 l_v = m_player.Controller.GetMenuDirection(true);
                    if (l_v.X != 0)
                    {
                        m_iSelectionMultiMode += (int)(l_v.X);
                        // Wraps inclusively between Private and Count. For example, a step of +1
                        // from Count gives Count+1, which wraps to Private, and a step of -1 from
                        // Private wraps to Count (offline).
                        if (m_iSelectionMultiMode > (int)NetworkGameType.Count)
                            m_iSelectionMultiMode = (int)NetworkGameType.Private;
                        else if (m_iSelectionMultiMode < (int)NetworkGameType.Private)
                            m_iSelectionMultiMode = (int)NetworkGameType.Count;
                        m_multiMode.Text = GAMETYPE_LOC[m_iSelectionMultiMode];
                        m_descriptionDlg.Dlg.Play(LocManager.Singleton.GetString((int)GAMETYPE_LOC_DESC[m_iSelectionMultiMode]), null);
                    }
                    break;
                case FSM.StateStep.Destructor:
                    m_multiModeWindow.Visible = false;
                    break;
            }
        }

        /// <summary>
        /// Builds one item per LobbyList entry, showing the key and keeping the value in Tag for
        /// JoinSelectedGame; the no-games text shows when the list ends up empty.
        /// </summary>
        public void StateDBGShowGameList(FSM.StateStep i_stateStep, float i_fDeltaTime)
        {
            switch (i_stateStep)
            {
                case FSM.StateStep.Constructor:
                    m_menu.Focus            = m_dbgGameList;
                    m_dbgGameListWindow.Visible = true;

                    Dictionary<string, object> l_gameList = ((NetworkManagerBase)NetworkManagerBase.Singleton).LobbyList;
                    m_dbgGameList.Items.Clear();
                    foreach(KeyValuePair<string, object> res in l_gameList)
                    {
                        String l_strDisplay = res.Key;
                        TextSelectionItem l_item = new TextSelectionItem(l_strDisplay, 0, Microsoft.Xna.Framework.Color.White, Microsoft.Xna.Framework.Color.White, Microsoft.Xna.Framework.Color.White);
                        l_item.Tag = res.Value;
                        l_item.SelectCallback = JoinSelectedGame;
                        m_dbgGameList.Add(l_item);
                    }
                    m_dbgNoGames.Visible = (m_dbgGameList.Items.Count <= 0);
                    break;
                case FSM.StateStep.Tick:
                    break;
                case FSM.StateStep.Destructor:
		            m_dbgGameListWindow.Visible = false;
                    break;
            }
        }

        /// <summary>
        /// Short pause after a mode is accepted, before Main's Constructor calls RefreshMode again.
        /// 0.15 seconds is about nine to ten ticks at 60 per second, and the state leaves once the
        /// timer drops below zero.
        /// </summary>
        public void StateSelectDelay(FSM.StateStep i_stateStep, float i_fDeltaTime)
        {
            switch (i_stateStep)
            {
                case FSM.StateStep.Constructor:
                    m_fLocalTimer = 0.15f;
                    break;
                case FSM.StateStep.Tick:
                    m_fLocalTimer -= i_fDeltaTime;
                    if (m_fLocalTimer < 0)
                        m_fsm.ChangeState((byte)States.Main);
                    break;
                case FSM.StateStep.Destructor:
                    break;
            }
        }
        #endregion
    }
}

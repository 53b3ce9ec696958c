/*
 * Implements the in-game pause menu for one player: a main list of actions plus sub-screens for
 * achievements, options, keyboard remapping, voice-chat muting and an exit confirmation. Init
 * loads the menu layout, looks up its named controls and fills their item lists. Show then works
 * out which entries are enabled for the opening player and enters the Main state. A state machine
 * with one handler per StartStates value decides which window is visible and which selection has
 * focus, while Accept, Cancel and each state's Tick move between states. Settings edited in
 * sub-screens are written either live in Tick or when the state's Destructor runs, to the player's
 * save or to engine singletons.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Paris.Engine;
using Paris.Engine.Audio;
using Paris.Engine.Context;
using Paris.Engine.Graphics;
using Paris.Engine.Menu.Control;
using Paris.Engine.Save;
using Paris.Engine.Scene;
using Paris.Engine.System;
using Paris.Engine.System.Achievements;
using Paris.Engine.System.Localisation;
using Paris.Engine.System.Networking;
using Paris.Game.Actor;
using Paris.Game.Actor.Objects;
using Paris.Game.Controller;
using Paris.Game.Data;
using Paris.Game.Menu;
using Paris.Game.Menu.Control;
using Paris.Menu;
using Paris.System.FSM;
using Paris.System.Input;
using Paris.Engine.System.Input;

namespace Paris.Game.HUD.SubMenu
{
    #region == [V] Abstract HUD SubMenu Class ==

    /// <summary>
    /// Init builds the controls and item lists; Show prepares them for the player who opened the
    /// menu, and Close hides the menu and drops focus.
    /// </summary>
    public class StartMenu : HUDSubMenu
    {
        #region == [I] Private / Public Enums ==

        /// <summary>
        /// Order matches both the items Init adds to m_selection and the entries of
        /// MAINMENU_LOC_ID, so Accept can cast Selection straight back to this enum. Count is the
        /// number of entries and is not an item.
        /// </summary>
        private enum MainMenuItems
        {
            Resume,
            VoiceChat,
            Leaderboards,
            Achievements,
            HelpAndOptions,
            KeyboardMapping,
            UnlockFullGame,
            LeaveGame,
            ExitGame,
            Count,
        }

        /// <summary>
        /// Index order of the items Init adds to m_optionsSelection; Show, StateOptions and its
        /// Destructor index Items by these values.
        /// </summary>
        private enum PlayerOptions
        {
            DoubleTapRoll,
            QuickItemSelect,
            Vibration,
            FaceToFace,
            Count,
        }

        /// <summary>
        /// State ids passed to the state machine as bytes; AddStates registers handlers in this
        /// same order. Count is set equal to Custom (7), so it adds no value of its own, and
        /// neither Custom nor Count has a handler here.
        /// </summary>
        protected enum StartStates
        {
            Main = 0,
            Achievements,
            WarningExit,
            Options,
            KeyboardMapping,
            KeyboardMappingChangeKey,
            VoiceChat,
            Custom,
            Count = Custom

        };

        #endregion

        #region == [I] Static & Const Members ==

        /// <summary>
        /// Only the X component is used, as the horizontal distance of each option's value from its
        /// label.
        /// </summary>
        private static readonly Vector2 OPTIONS_VALUE_OFFSET = new Vector2(208f, 0f);
        /// <summary>
        /// Offset of the bound-key text from each action name in the keyboard mapping list.
        /// </summary>
        private static readonly Vector2 KEY_VALUE_OFFSET = new Vector2(310f, 0f);

        /// <summary>
        /// Sized by MainMenuItems.Count, so the compiler rejects the initializer if the number of
        /// entries and the enum drift apart; entry i is the label of main item i.
        /// </summary>
        private static readonly int[] MAINMENU_LOC_ID = new int[(int)(MainMenuItems.Count)]
        {
            (int)LocID.mnuResume,
            (int)LocID.mnuVoiceChat,
            (int)LocID.mnuLeaderboards,
            (int)LocID.mnuAchievements,
            (int)LocID.mnuHelpAndOptions,
            (int)LocID.mnuKeyboardMapping,
            (int)LocID.mnuUnlockFullGame,
            (int)LocID.mnuLeaveGame,
            (int)LocID.mnuExitGame,
        };

        /// <summary>
        /// Content path of the menu layout; the other names identify objects inside that layout,
        /// which Init fetches with GetGameObjectByName.
        /// </summary>
        private const string GAME_MENU = "Menu\\Project\\StartMenu";
        private const string MAIN_MENU = "MainMenu";
        private const string START_SELECTION = "StartMenuSelection";
        private const string ACHIEVEMENT_WINDOW = "AchievementWindow";
        private const string ACHIEVEMENT_SELECTION = "AchievementSelection";
        private const string ACHIEVEMENT_DESCRIPTION = "AchievementDesc";
        private const string ACHIEVEMENT_TEXT = "AchievementText";
        private const string EXITWARNING_WND = "WarningExit";
        private const string EXITWARNING_SEL = "WarningSelection";
        private const string OPTIONS_WINDOW = "OptionsWindow";
        private const string OPTIONS_SEL = "OptionsSelection";
        private const string KEYBOARD_MAPPING_WINDOW = "KeyboardMappingWindow";
        private const string KEYBOARD_MAPPING_SELECTION = "KeyboardMappingSelection";
        private const string VOICECHAT_MENU = "MuteMenu";
        private const string VOICECHAT_SELECTION = "MuteMenuSelection";

        #endregion

        #region == [I] Members ==

        // Menus and selections
        private MenuTextureControl m_mainWindow = null;
        private SelectionMenuControl m_selection = null;

        // Achievements
        private MenuTextureControl m_achievementWindow = null;
        private SelectionMenuControl m_achievementSelection = null;
        private MenuTextControl m_achievementText = null;
        private DialogControl m_achievementDescription = null;

        // Pop-ups
        // - Exit
        private DialogControl m_exitWarningDialog = null;
        private SelectionMenuControl m_exitWarningSelection = null;

        // Options
        private MenuTextureControl m_optionsWindow = null;
        private SelectionMenuControl m_optionsSelection = null;

        // Keyboard mapping
        private MenuTextureControl m_keyboardMappingWindow = null;
        private SelectionMenuControl m_keyboardMappingSelection = null;
        /// <summary>
        /// Keyboard keys bound to Cancel, Confirm and MenuAction, cached when the keyboard mapping
        /// screen opens. Keys.None means no binding, and the Tick checks skip it.
        /// </summary>
        private Keys m_backButton = Keys.None;
        private Keys m_confirmButton = Keys.None;
        private Keys m_menuActionButton = Keys.None;

        // Voice chat
        private MenuTextureControl m_voiceChatMenu = null;
        private SelectionMenuControl m_voiceChatSelection = null;

        #endregion

        #region == [A] HUDSubMenu Members ==

        public override void Init()
        {
            ContextManager l_cntmng = ContextManager.Singleton;

            // Every control below is fetched from this layout by name. An explicit cast throws
            // InvalidCastException if the named object has another type, so names and types must
            // match the layout.
            m_menu = l_cntmng.LoadContent<GameMenu>(GAME_MENU);

            base.Init();

            // Menus references
            // - Start
            m_mainWindow = (MenuTextureControl)m_menu.GetGameObjectByName(MAIN_MENU);
            m_selection = (SelectionMenuControl)m_menu.GetGameObjectByName(START_SELECTION);

            // Adds one item per MainMenuItems value, in enum order, so item index equals enum
            // value. Labels are localised and upper-cased once, here.
            for (int i = 0; i < (int)MainMenuItems.Count; ++i)
            {
                m_selection.Add(new TextSelectionItem(
                    LocManager.Singleton.GetString(MAINMENU_LOC_ID[i]).ToUpper(),
                    0,
                    TEXT_COLOR,
                    TEXT_COLOR,
                    TEXT_COLOR_GREYED));
            }

            // These two entries stay in the list so indices stay aligned, but they are never
            // shown, and Accept has no case for them.
            m_selection.Items[(int)MainMenuItems.UnlockFullGame].Hidden = true;
            m_selection.Items[(int)MainMenuItems.Leaderboards].Hidden = true;

            // - Achievements
            m_achievementWindow = (MenuTextureControl)m_menu.GetGameObjectByName(ACHIEVEMENT_WINDOW);
            m_achievementDescription = (DialogControl)m_menu.GetGameObjectByName(ACHIEVEMENT_DESCRIPTION);
            m_achievementSelection = (SelectionMenuControl)m_menu.GetGameObjectByName(ACHIEVEMENT_SELECTION);
            m_achievementText = (MenuTextControl)m_menu.GetGameObjectByName(ACHIEVEMENT_TEXT);

            // - Exit warning
            m_exitWarningDialog = (DialogControl)m_menu.GetGameObjectByName(EXITWARNING_WND);
            m_exitWarningSelection = (SelectionMenuControl)m_menu.GetGameObjectByName(EXITWARNING_SEL);

            // Yes is added first and No second; Accept treats Selection 0 as confirmation to quit.
            TextSelectionItem l_item = new TextSelectionItem(
                LocID.mnuYes,
                0,
                TEXT_COLOR,
                TEXT_COLOR,
                TEXT_COLOR);

            l_item.Case = TextCase.Uppercase;
            m_exitWarningSelection.Add(l_item);

            l_item = new TextSelectionItem(
                    LocID.mnuNo,
                    0,
                    TEXT_COLOR,
                    TEXT_COLOR,
                    TEXT_COLOR);
            l_item.Case = TextCase.Uppercase;
            m_exitWarningSelection.Add(l_item);

            m_exitWarningSelection.RefreshPositioning();
            // - Options
            m_optionsWindow = (MenuTextureControl)m_menu.GetGameObjectByName(OPTIONS_WINDOW);
            m_optionsSelection = (SelectionMenuControl)m_menu.GetGameObjectByName(OPTIONS_SEL);

            // Items are added in PlayerOptions order. For this item option 0 is No and option 1 is
            // Yes, matching the 0/1 that StateOptions loads from DoubleTapToRoll and writes back
            // to it.
            OptionSelectionItem l_optionSelectionItem = new OptionSelectionItem(
                    LocID.mnuAllowDoubleTapToRoll,
                    2,
                    (int)OPTIONS_VALUE_OFFSET.X,
                    TEXT_COLOR_GREEN,
                    Color.White,
                    Color.Gray);

            l_optionSelectionItem.ShowArrows = false;
            l_optionSelectionItem.AlignOptions = Renderer.Alignement.Right;
            m_optionsSelection.Add(l_optionSelectionItem);
            l_optionSelectionItem.AddOption(LocID.mnuNo);
            l_optionSelectionItem.AddOption(LocID.mnuYes);

            // Three values whose indices 0, 1 and 2 are cast directly to and from
            // PlayerController.QuickItemMapping in StateOptions.
            l_optionSelectionItem = new OptionSelectionItem(
                    LocID.mnuQuickItemSelect,
                    2,
                    (int)OPTIONS_VALUE_OFFSET.X,
                    TEXT_COLOR_GREEN,
                    Color.White,
                    Color.Gray);

            l_optionSelectionItem.ShowArrows = false;
            l_optionSelectionItem.AlignOptions = Renderer.Alignement.Right;
            m_optionsSelection.Add(l_optionSelectionItem);
            l_optionSelectionItem.AddOption(LocUtils.GetText(LocID.mnuOff));
            l_optionSelectionItem.AddOption("|[t]");    // show control scheme for XBox 360 controller
            l_optionSelectionItem.AddOption("|[u]");    // show control scheme for Xbox One controller

            // Off is option 0 and On is option 1; the Vibration and FaceToFace values are compared
            // with 1 wherever they are read.
            l_optionSelectionItem = new OptionSelectionItem(
                    LocID.mnuVibration,
                    2,
                    (int)OPTIONS_VALUE_OFFSET.X,
                    TEXT_COLOR_GREEN,
                    Color.White,
                    Color.Gray);

            l_optionSelectionItem.ShowArrows = false;
            l_optionSelectionItem.AlignOptions = Renderer.Alignement.Right;
            m_optionsSelection.Add(l_optionSelectionItem);
            l_optionSelectionItem.AddOption(LocUtils.GetText(LocID.mnuOff));
            l_optionSelectionItem.AddOption(LocUtils.GetText(LocID.mnuOn));

            l_optionSelectionItem = new OptionSelectionItem(
                    LocID.mnuFaceToFace,
                    2,
                    (int)OPTIONS_VALUE_OFFSET.X,
                    TEXT_COLOR_GREEN,
                    Color.White,
                    Color.Gray);

            l_optionSelectionItem.ShowArrows = false;
            l_optionSelectionItem.AlignOptions = Renderer.Alignement.Right;
            m_optionsSelection.Add(l_optionSelectionItem);
            l_optionSelectionItem.AddOption(LocUtils.GetText(LocID.mnuOff));
            l_optionSelectionItem.AddOption(LocUtils.GetText(LocID.mnuOn));

            // - Keyboad Mapping
            m_keyboardMappingWindow = (MenuTextureControl)m_menu.GetGameObjectByName(KEYBOARD_MAPPING_WINDOW);
            // Starts hidden; StateKeyboardMapping shows it and its Destructor hides it again.
            m_keyboardMappingWindow.Visible = false;
            m_keyboardMappingSelection = (SelectionMenuControl)m_menu.GetGameObjectByName(KEYBOARD_MAPPING_SELECTION);

            // One row per game key, in GameKeys order, so UpdateKeyMappings and
            // StateKeyboardMappingChangeKey can cast a row index straight to BaseGameKeys.
            for (int i = 0; i < (int)GameKeysData.GameKeys.Count; ++i)
            {
                m_keyboardMappingSelection.Add(new StringValueSelectionItem(
                    GameKeysData.KEY_LOC_IDS[i],
                    2,
                    KEY_VALUE_OFFSET,
                    TEXT_COLOR_GREEN,
                    Color.White,
                    Color.Gray)
                );
            }

            // - Voicechat
            m_voiceChatMenu = (MenuTextureControl)m_menu.GetGameObjectByName(VOICECHAT_MENU);
            m_voiceChatSelection = (SelectionMenuControl)m_menu.GetGameObjectByName(VOICECHAT_SELECTION);

            // Each achievement row is created with its index, and StateAchievements later picks
            // rows by casting AchievementID to an index, so both must follow the
            // AchievementManager list order. These rows go through Items.Add rather than Add,
            // unlike the other lists.
            for (int i = 0; i < AchievementManager.Singleton.Achievements.Count; ++i)
            {
                m_achievementSelection.Items.Add(new AchievementSelectionItem(i));
            }
        }

        public override void Reset()
        {
            base.Reset();
            
            // With no focus, GoBack reports true until a state constructor sets one again.
            if (m_menu != null)
                m_menu.Focus = null;

            // Puts the machine back on the top-level list.
            m_fsm.SetState((byte)StartStates.Main);
        }

        /// <summary>
        /// returns if the sub-menu want to go back (no popup visible for instance)
        /// </summary>
        public override bool GoBack()
        {
            // Focus is null only after Reset or Close. Each state constructor except
            // StateKeyboardMappingChangeKey assigns a focused selection, and that state keeps the
            // one it inherited, so any open sub-screen makes this false.
            return m_menu.Focus == null;
        }

        #endregion

        protected override bool Accept()
        {
            // The base result decides whether a sound plays. Cases that handle the press return
            // true themselves instead.
            bool l_bPlaySound = base.Accept();

            switch ((StartStates)m_fsm.CurrentState)
            {
                case StartStates.Main:
                    // Selection is an item index, which Init made equal to the enum value. The
                    // hidden entries have no case, so they break out and return the base result.
                    switch ((MainMenuItems)m_selection.Selection)
                    {
                        case MainMenuItems.Resume:
                            Close();
                            return true;
                        case MainMenuItems.Achievements:
                            m_fsm.ChangeState((byte)StartStates.Achievements);
                            return true;
                        case MainMenuItems.HelpAndOptions:
                            m_fsm.ChangeState((byte)StartStates.Options);
                            return true;
                        case MainMenuItems.KeyboardMapping:
                            m_fsm.ChangeState((byte)StartStates.KeyboardMapping);
                            return true;
                        case MainMenuItems.VoiceChat:
                            m_fsm.ChangeState((byte)StartStates.VoiceChat);
                            return true;
                        case MainMenuItems.LeaveGame:
                            {
                                // Online, this player leaves by disconnecting the session.
                                // Offline, only this menu's player is removed from the spawner
                                // before the menu closes.
                                if (NetworkManagerBase.Singleton.IsConnected)
                                {
                                    NetworkManagerBase.Singleton.Disconnect();
                                }
                                else
                                {
                                    PlayerSpawner.Singleton.RemovePlayer(m_player);
                                }
                                Close();
                            }
                            return true;
                        case MainMenuItems.ExitGame:
                            m_fsm.ChangeState((byte)StartStates.WarningExit);
                            return true;
                    }
                    break;
                case StartStates.WarningExit:
                    {
                        if (m_exitWarningSelection.Selection == 0)
                        {
                            // Quitting to the title starts the context switch to MainMenu, drops
                            // any network session and sets RequestSave on each local player that
                            // has a save; remote players' saves are not flagged.
                            ContextManager.Singleton.SwitchToContext(
                                    typeof(Game.Menu.MainMenu).AssemblyQualifiedName,
                                    1f, Color.Black
                                    );

                            if (NetworkManagerBase.Singleton.IsConnected)
                                NetworkManagerBase.Singleton.Disconnect();

                            // Query save for local players
                            foreach (var l_player in PlayerManager.Singleton.Players)
                            {
                                if (l_player.IsLocalPlayer && l_player.Save != null) l_player.Save.RequestSave = true;
                            }
                            Close();
                        }
                        else
                        {
                            // Any other choice, which is No at index 1, returns to the main list.
                            m_fsm.ChangeState((byte)StartStates.Main);
                        }
                        return true;
                    }
                case StartStates.KeyboardMapping:
                {
                    // With a keyboard, StateKeyboardMapping's Tick reads Enter and the confirm key
                    // itself, so this case only breaks and returns the base result. Other
                    // controllers start a rebind from here.
                    if (m_menu.Ctrl.GetControllerType() != ParisInputType.Keyboard)
                    {
                        m_fsm.ChangeState((byte)StartStates.KeyboardMappingChangeKey);
                        return true;
                    }
                }
                    break;
                default:
                    break;
            }

            return l_bPlaySound;
        }

        protected override bool Cancel()
        {
            bool l_bPlaySound = base.Cancel();

            // Every sub-screen returns to Main. KeyboardMappingChangeKey is not listed, so Cancel
            // while a new key is awaited stays in that state and returns the base result.
            switch ((StartStates)m_fsm.CurrentState)
            {
                // Cancel on the top-level list closes the whole menu.
                case StartStates.Main:
                    Close();
                    return true;
                case StartStates.Achievements:
                case StartStates.WarningExit:
                case StartStates.Options:
                case StartStates.KeyboardMapping:
                case StartStates.VoiceChat:
                    m_fsm.ChangeState((byte)StartStates.Main);
                    return true;
                default:
                    return l_bPlaySound;
            }
        }

        /// <summary>
        /// Runs the base close, then hides the main list and clears focus, which makes GoBack
        /// return true.
        /// </summary>
        public override void Close()
        {
            base.Close();
            m_mainWindow.Visible = false;
            m_menu.Focus = null;
        }

        public override void Show(Player i_player)
        {
            base.Show(i_player);

            // Counts only local players, so remote network players do not keep Leave Game enabled.
            int l_iLocalPlayerCount = 0;
            foreach (var p in PlayerSpawner.Singleton.Players)
            {
                if (p.PlayerInfo.IsLocalPlayer)
                    ++l_iLocalPlayerCount;
            }

            // disable 'Leave game' when networking is not used and 1 player
            m_selection.Items[(int)MainMenuItems.VoiceChat].Disabled = !NetworkManagerBase.Singleton.IsConnected;
            // Leave Game is disabled only when at most one local player is present and the level
            // is not an HQ with a live connection. Example: one local player online in the HQ
            // keeps it enabled, while the same player offline, or online outside the HQ, finds it
            // disabled.
            m_selection.Items[(int)MainMenuItems.LeaveGame].Disabled =
                l_iLocalPlayerCount <= 1 &&
                (Scene2d.Active.TypeOfLevel != Scene2d.LevelType.HQ || !NetworkManagerBase.Singleton.IsConnected);
            // Called after the Disabled flags above are set, so the reset selection sees the
            // current flags.
            m_selection.ResetSelection();

            // Menu navigation now follows the opening player's controller; later states read
            // m_menu.Ctrl to tell a keyboard from other devices.
            m_menu.Ctrl = m_player.Controller;

            // Vibration and quick item select are shown only for controller types between
            // Controller1 and Controller4 inclusive, which assumes those enum
            // values are contiguous.
            bool isValidController = (int)m_player.Controller.GetControllerType() >= (int)ParisInputType.Controller1 &&
                (int)m_player.Controller.GetControllerType() <= (int)ParisInputType.Controller4;

            // Hidden items keep their indices; RefreshPositioning then lays out only what remains
            // visible.
            m_optionsSelection.Items[(int)PlayerOptions.Vibration].Hidden = !isValidController;
            // Face-to-face is always hidden here, although StateOptions still loads its value and
            // applies changes to the renderer.
            m_optionsSelection.Items[(int)PlayerOptions.FaceToFace].Hidden = true; // +#49212# 
            m_optionsSelection.Items[(int)PlayerOptions.QuickItemSelect].Hidden = !isValidController;

            m_optionsSelection.RefreshPositioning();
           
            // Each opening starts on the top-level list.
            m_fsm.ChangeState((byte)StartStates.Main);
        }

        public override void Tick(Player i_owner, float i_fDeltaTime)
        {
            base.Tick(i_owner, i_fDeltaTime);

            // reset selection if option becomes disabled
            if (!m_selection.Items[(int)MainMenuItems.LeaveGame].Disabled)
            {
                // Unlike Show, this counts every player in the spawner, local or remote. It is
                // only re-evaluated while the entry is still enabled, so once disabled it stays
                // that way until the next Show.
                m_selection.Items[(int)MainMenuItems.LeaveGame].Disabled = 
                    PlayerSpawner.Singleton.Players.Count <= 1 &&
                (Scene2d.Active.TypeOfLevel != Scene2d.LevelType.HQ || !NetworkManagerBase.Singleton.IsConnected);

                if (m_selection.Items[(int)MainMenuItems.LeaveGame].Disabled)
                {
                    m_selection.ResetSelection();
                }
            }

            // to close start menu when player open it
            if(i_owner != null)
            {
                if(i_owner.Controller != null)
                {
                    // A pause press while the menu is open closes it; a null owner or controller
                    // skips the check.
                    if(i_owner.Controller.Pause())
                    {
                        Close();
                    }
                }
            }
        }

        #region == [I] FSM Methods ==

        /// <summary>
        /// Handlers are registered after the base states, in the same order as StartStates; keep
        /// the two in step when adding a state.
        /// </summary>
        protected override void AddStates()
        {
            base.AddStates();

            m_fsm.AddState(new FSM.State(StateMain));
            m_fsm.AddState(new FSM.State(StateAchievements));
            m_fsm.AddState(new FSM.State(StateWarningExit));
            m_fsm.AddState(new FSM.State(StateOptions));
            m_fsm.AddState(new FSM.State(StateKeyboardMapping));
            m_fsm.AddState(new FSM.State(StateKeyboardMappingChangeKey));
            m_fsm.AddState(new FSM.State(StateVoiceChat));
        }

        /// <summary>
        /// Refreshes each keyboard mapping row from the current keyboard configuration, storing the
        /// bound Keys value in Tag and showing its enum name as text. Row i is taken as game key i,
        /// as built in Init. This also overwrites the prompt that StateKeyboardMappingChangeKey
        /// left on a row.
        /// </summary>
        private void UpdateKeyMappings()
        {
            for (int i = 0; i < (int)GameKeysData.GameKeys.Count; ++i)
            {
                StringValueSelectionItem l_item = (StringValueSelectionItem)m_keyboardMappingSelection.Items[i];

                Keys l_key = InputManager.KeyboardCfg.GetConfigKey(((BaseGameKeys)i));
                l_item.Tag = l_key;
                l_item.Value = l_key.ToString();
            }
        }

        /// <summary>
        /// Top-level list, visible and focused while in Main with Cancel and Confirm prompts.
        /// StateWarningExit shows the same window again behind its dialog.
        /// </summary>
        public void StateMain(FSM.StateStep i_stateStep, float i_fDeltaTime)
        {
            switch (i_stateStep)
            {
                case FSM.StateStep.Constructor: // [P] FSM method
                {
                    m_mainWindow.Visible = true;
                    m_menu.Focus = m_selection;
                    ActiveButtons = MenuButtons.Cancel | MenuButtons.Confirm;
                }
                break;

                case FSM.StateStep.Tick: // [P] FSM method
                    break;

                case FSM.StateStep.Destructor: // [P] FSM method
                {
                    m_mainWindow.Visible = false;
                }
                break;
            }
        }

        public void StateAchievements(FSM.StateStep i_stateStep, float i_fDeltaTime)
        {
            switch (i_stateStep)
            {
                case FSM.StateStep.Constructor: // [P] FSM method
                {
                    // Only Cancel is offered; Accept has no Achievements case, so confirming does
                    // nothing beyond the base.
                    ActiveButtons = MenuButtons.Cancel;
                    
                    m_achievementWindow.Visible = true;
                    m_menu.Focus = m_achievementSelection;
                    // Reset before reading Selection, so the first description shown belongs to
                    // the highlighted row.
                    m_achievementSelection.ResetSelection();

                    // Set default desc
                    m_achievementDescription.Dlg.Play(
                        AchievementManager.Singleton.Achievements[m_achievementSelection.Selection].Description, null);

                    // update achievements
                    foreach (var l_item in m_achievementSelection.Items)
                    {
                        // Every row first gets the single-argument refresh. After this loop, the
                        // achievements with progress counters are updated again with values
                        // computed from the player's current save. Those rows are addressed by
                        // AchievementID cast to an index, which relies on Init adding rows in
                        // manager order.
                        AchievementSelectionItem l_achItem = (AchievementSelectionItem)l_item;
                        l_achItem.UpdateAchievement(m_player);
                    }

                    ((AchievementSelectionItem)m_achievementSelection.Items[(int)AchievementID.Coronation]).UpdateAchievement(
                        m_player,
                        MissionData.GetMissionsCompletedCount(m_player.CurrentSave));

                    ((AchievementSelectionItem)m_achievementSelection.Items[(int)AchievementID.Craftsmanship]).UpdateAchievement(
                        m_player,
                        AchievementsData.GetCraftsmanshipProgression(m_player.CurrentSave));

                    ((AchievementSelectionItem)m_achievementSelection.Items[(int)AchievementID.Foodie]).UpdateAchievement(
                        m_player,
                        AchievementsData.GetFoodieProgression(m_player.CurrentSave));

                    ((AchievementSelectionItem)m_achievementSelection.Items[(int)AchievementID.Decorator]).UpdateAchievement(
                        m_player,
                        AchievementsData.GetDecoratorProgression(m_player.CurrentSave));

                    ((AchievementSelectionItem)m_achievementSelection.Items[(int)AchievementID.MajorPain]).UpdateAchievement(
                        m_player,
                        AchievementsData.GetMajorPainProgression(m_player.CurrentSave));

                    ((AchievementSelectionItem)m_achievementSelection.Items[(int)AchievementID.PistolPro]).UpdateAchievement(
                        m_player,
                        AchievementsData.GetPistolProProgression(m_player.CurrentSave));

                    ((AchievementSelectionItem)m_achievementSelection.Items[(int)AchievementID.SpeedRunner]).UpdateAchievement(
                        m_player,
                        AchievementsData.GetSpeedRunnerProgression(m_player.CurrentSave));

                    ((AchievementSelectionItem)m_achievementSelection.Items[(int)AchievementID.BionicMerc]).UpdateAchievement(
                        m_player,
                        AchievementsData.GetBionicMercProgression(m_player.CurrentSave));

                    ((AchievementSelectionItem)m_achievementSelection.Items[(int)AchievementID.Liberator]).UpdateAchievement(
                        m_player,
                        AchievementsData.GetLiberatorProgression(m_player.CurrentSave));

                }
                    break;
                case FSM.StateStep.Tick: // [P] FSM method
                {
                    // The description is replayed only when the selection reports Changed, not on
                    // every tick.
                    if (m_achievementSelection.Changed)
                        m_achievementDescription.Dlg.Play(
                            AchievementManager.Singleton.Achievements[m_achievementSelection.Selection].Description, null);
                }
                    break;
                case FSM.StateStep.Destructor: // [P] FSM method
                {
                    // Hides only the achievement window; Main's constructor brings the main list
                    // back.
                    m_achievementWindow.Visible = false;
                }
                    break;
            }
        }

        public void StateWarningExit(FSM.StateStep i_stateStep, float i_fDeltaTime)
        {
            switch (i_stateStep)
            {
                // The main window stays visible behind the confirmation dialog, and the selection
                // is reset each time the dialog opens.
                case FSM.StateStep.Constructor: // [P] FSM method
                {
                    m_mainWindow.Visible = true;
                    m_exitWarningDialog.Visible = true;
                    m_menu.Focus = m_exitWarningSelection;
                    m_exitWarningSelection.ResetSelection();
                }
                    break;
                case FSM.StateStep.Tick: // [P] FSM method
                    break;
                case FSM.StateStep.Destructor: // [P] FSM method
                {
                    // Only the dialog is hidden here. Returning to Main shows the main window
                    // through its constructor, and after Yes, Close hides it.
                    m_exitWarningDialog.Visible = false;
                }
                    break;
            }
        }

        public void StateOptions(FSM.StateStep i_stateStep, float i_fDeltaTime)
        {
            switch (i_stateStep)
            {
                case FSM.StateStep.Constructor: // [P] FSM method
                {
                    // Values are loaded from the save each time the screen opens: booleans become
                    // option 0 or 1, and the quick item setting is cast to its option index.
                    // Face-to-face is read from the renderer, not the save.
                    ActiveButtons = MenuButtons.Cancel;
                    m_optionsWindow.Visible = true;
                    m_menu.Focus = m_optionsSelection;
                    ((OptionSelectionItem)m_optionsSelection.Items[(int)PlayerOptions.DoubleTapRoll]).Value = m_player.CurrentSave.DoubleTapToRoll ? 1 : 0;
                    ((OptionSelectionItem)m_optionsSelection.Items[(int)PlayerOptions.Vibration]).Value = m_player.CurrentSave.Vibration ? 1 : 0;
                    ((OptionSelectionItem)m_optionsSelection.Items[(int)PlayerOptions.FaceToFace]).Value = Renderer.Singleton.TwoPlayerFaceToFaceMode ? 1 : 0;
                    ((OptionSelectionItem)m_optionsSelection.Items[(int)PlayerOptions.QuickItemSelect]).Value = (int)m_player.CurrentSave.QuickItemSetting;
                    m_optionsSelection.ResetSelection();
                }
                    break;
                case FSM.StateStep.Tick: // [P] FSM method
                {
                    // Vibration and face-to-face take effect while the screen is open, and only
                    // for the highlighted row; the other options are applied in the Destructor.
                    if (m_optionsSelection.Selection == (int)PlayerOptions.Vibration)
                    {
                        bool vibration = ((OptionSelectionItem)m_optionsSelection.Items[(int)PlayerOptions.Vibration]).Value == 1;
                        // AllowRumble is indexed by controller type, so only types up to
                        // Controller4 are used as an index.
                        if ((int)m_player.Controller.GetControllerType() <= (int)ParisInputType.Controller4)
                        {
                            // Only a real change is written, and turning vibration on plays a
                            // rumble on that controller type.
                            if (vibration != InputManager.Singleton.AllowRumble[(int)m_player.Controller.GetControllerType()])
                            {
                                InputManager.Singleton.AllowRumble[(int)m_player.Controller.GetControllerType()] = vibration;
                                if (vibration) InputManager.Singleton.SetRumble(m_player.Controller.GetControllerType(), 0.15f, 0.4f);
                            }
                        }
                    }
                    else if (m_optionsSelection.Selection == (int)PlayerOptions.FaceToFace)
                    {
                        // Applied to the renderer straight away; the Destructor does not store
                        // this value in the save.
                        Renderer.Singleton.TwoPlayerFaceToFaceMode = ((OptionSelectionItem)m_optionsSelection.Items[(int)PlayerOptions.FaceToFace]).Value == 1;
                    }
                }
                    break;
                case FSM.StateStep.Destructor: // [P] FSM method
                {
                    m_optionsWindow.Visible = false;
                    // On leaving, the quick item, double-tap and vibration values are written into
                    // the save and pushed to the player through ApplySettings.
                    m_player.CurrentSave.QuickItemSetting = (PlayerController.QuickItemMapping)((OptionSelectionItem)m_optionsSelection.Items[(int)PlayerOptions.QuickItemSelect]).Value;
                    m_player.CurrentSave.DoubleTapToRoll = ((OptionSelectionItem)m_optionsSelection.Items[(int)PlayerOptions.DoubleTapRoll]).Value == 1;
                    m_player.CurrentSave.Vibration = ((OptionSelectionItem)m_optionsSelection.Items[(int)PlayerOptions.Vibration]).Value == 1;
                    m_player.ApplySettings();
                }
                    break;
            }
        }

        public void StateKeyboardMapping(FSM.StateStep i_stateStep, float i_fDeltaTime)
        {
            switch (i_stateStep)
            {
                case FSM.StateStep.Constructor: // [P] FSM method
                {
                    // Confirm triggers a rebind and MenuActionX restores defaults; the next line
                    // relabels MenuActionX for this screen.
                    ActiveButtons = MenuButtons.Cancel | MenuButtons.MenuActionX | MenuButtons.Confirm;

                    m_buttonDisplay.SetLocID(MenuButtons.MenuActionX, LocID.mnuResetToDefault);

                    m_keyboardMappingWindow.Visible = true;
                    m_menu.Focus = m_keyboardMappingSelection;
                    // Rows are refreshed on every entry, including the return from
                    // StateKeyboardMappingChangeKey, where this replaces the prompt with the new
                    // binding.
                    UpdateKeyMappings();

                    // Cached after the refresh, so a key rebound in StateKeyboardMappingChangeKey
                    // takes effect as soon as this state is entered again.
                    m_backButton = InputManager.KeyboardCfg.GetConfigKey((BaseGameKeys)GameKeysData.GameKeys.Cancel);
                    m_confirmButton = InputManager.KeyboardCfg.GetConfigKey((BaseGameKeys)GameKeysData.GameKeys.Confirm);
                    m_menuActionButton = InputManager.KeyboardCfg.GetConfigKey((BaseGameKeys)GameKeysData.GameKeys.MenuAction);
                }
                    break;
                case FSM.StateStep.Tick: // [P] FSM method
                {
                    // Keyboard input is read here directly. Enter always starts a rebind, and the
                    // configured confirm key does too when it is bound.
                    if (InputManager.Singleton.IsKeyJustPressed(Keys.Enter) || 
                        (m_confirmButton != Keys.None && InputManager.Singleton.IsKeyJustPressed(m_confirmButton)))
                    {
                        m_fsm.ChangeState((byte)StartStates.KeyboardMappingChangeKey);
                    }
                    else if ((m_menuActionButton != Keys.None && InputManager.Singleton.IsKeyJustPressed(m_menuActionButton)) ||
                             (m_menu.Ctrl.GetControllerType() != ParisInputType.Keyboard &&
                              ((PlayerController)m_menu.Ctrl).PressedFilter() // when mapping a key, the "GenericXButton" was pressed
                            )
                    )
                    {
                        // Restores the default keyboard configuration, then redraws the rows from
                        // it.
                        InputManager.KeyboardCfg.Reset();
                        UpdateKeyMappings();
                    }
                    else if (InputManager.Singleton.IsKeyJustPressed(Keys.Escape) ||
                             (m_backButton != Keys.None && InputManager.Singleton.IsKeyJustPressed(m_backButton)))
                    {
                        // Escape always leaves, and so does the configured cancel key when bound.
                        m_fsm.ChangeState((byte)StartStates.Main);
                    }
                    else if (m_menu.Ctrl.GetControllerType() != ParisInputType.Keyboard)
                    {
                        // With a non-keyboard controller, the cursor also moves here by testing
                        // the menu up and down bindings from PlayerController.Config.
                        if (InputManager.Singleton.IsKeyJustPressed(PlayerController.Config.MenuUp))
                            m_keyboardMappingSelection.PressedUp();
                        else if (InputManager.Singleton.IsKeyJustPressed(PlayerController.Config.MenuDown))
                            m_keyboardMappingSelection.PressedDown();
                    }
                }
                    break;

                case FSM.StateStep.Destructor: // [P] FSM method
                {
                    // Moving to StateKeyboardMappingChangeKey keeps the window open and skips the
                    // input reset. Any other exit hides the window and resets InputManager.
                    if (m_fsm.NextState != (byte)StartStates.KeyboardMappingChangeKey)
                    {
                        m_keyboardMappingWindow.Visible = false;
                        InputManager.Singleton.Reset();
                    }
                }
                    break;
            }
        }

        public void StateKeyboardMappingChangeKey(FSM.StateStep i_stateStep, float i_fDeltaTime)
        {
            switch (i_stateStep)
            {
                case FSM.StateStep.Constructor: // [P] FSM method
                {
                    // No button prompts are shown while a key is awaited; the selected row
                    // displays the enter-new-key text until UpdateKeyMappings overwrites it.
                    ActiveButtons = 0;
                    StringValueSelectionItem l_item = (StringValueSelectionItem)m_keyboardMappingSelection.SelectedItem;
                    l_item.Value = LocUtils.GetText(LocID.mnuEnterNewKey);
                }
                    break;
                case FSM.StateStep.Tick: // [P] FSM method
                {
                    // Waits until some key is just pressed, binds it to the game key at the
                    // selected row's index, then returns to StateKeyboardMapping, which refreshes
                    // the rows and cached keys.
                    Keys l_key = InputManager.Singleton.KeyboardJustPressedKey();
                    if (l_key != Keys.None)
                    {
                        InputManager.KeyboardCfg.SetConfigKey((BaseGameKeys)m_keyboardMappingSelection.Selection, l_key);

                        m_fsm.ChangeState((byte)StartStates.KeyboardMapping);
                    }
                }
                    break;
                case FSM.StateStep.Destructor: // [P] FSM method
                    break;
            }
        }

        public void StateVoiceChat(FSM.StateStep i_stateStep, float i_fDeltaTime)
        {
            switch (i_stateStep)
            {
                case FSM.StateStep.Constructor: // [P] FSM method
                {
                    // Entered only from Accept, and Show disables the entry when there is no
                    // connection.
                    m_voiceChatMenu.Visible = true;
                    m_menu.Focus = m_voiceChatSelection;

                    // Set up this pop-up dynamically
                    if (m_voiceChatSelection.Items.Count == 0)
                    {
                        // voice chat disable button
                        OptionSelectionItem l_mutedIcon = new OptionSelectionItem(LocID.mnuVoiceChat, 0, 120, Color.White, Color.White, TEXT_COLOR_GREYED);
                        // Runs only on first entry, while the list is empty: row 0 is the voice
                        // chat on/off toggle, and row 1 is a player row with empty text and id
                        // 255.
                        l_mutedIcon.AddOption(LocID.mnuOff);
                        l_mutedIcon.AddOption(LocID.mnuOn);
                        l_mutedIcon.ArrowOffset = new Vector2(0f, -3f);
                        m_voiceChatSelection.Add(l_mutedIcon);

                        // player 1 item, invisible text
                        PlayerMuteSelectionItem l_pmsi = new PlayerMuteSelectionItem("", 255);
                        m_voiceChatSelection.Add(l_pmsi);
                    }

                    // Rows after the first two are dropped on each entry and rebuilt below, so the
                    // list follows the current players.
                    while(m_voiceChatSelection.Items.Count > 2)
                        m_voiceChatSelection.Items.RemoveAt(2);
                    
                    ((OptionSelectionItem)m_voiceChatSelection.Items[0]).Value =
                        (AudioManager.Singleton.VoiceChatEnabled ? 1 : 0);

                    // Refresh player list
                    for (int i = 0; i < PlayerManager.Singleton.Players.Count; ++i)
                    {
                        // Lists network players whose save is loaded, labelled by save name and
                        // keyed by network id. The loop that follows disables every row except the
                        // toggle while voice chat is off.
                        if (PlayerManager.Singleton.Players[i].IsNetworkPlayer &&
                            PlayerManager.Singleton.Players[i].Save != null &&
                            PlayerManager.Singleton.Players[i].Save.Loaded)
                        {
                            m_voiceChatSelection.Add(new PlayerMuteSelectionItem(
                                PlayerManager.Singleton.Players[i].Save.PlayerName,
                                PlayerManager.Singleton.Players[i].PlayerNetID));
                        }
                    }

                    // Yeah, this sucks, but it works.
                    for (int i = 1; i < m_voiceChatSelection.Items.Count; ++i)
                        m_voiceChatSelection.Items[i].Disabled = !AudioManager.Singleton.VoiceChatEnabled;

                    m_voiceChatSelection.ResetSelection();
                }
                    break;

                case FSM.StateStep.Tick: // [P] FSM method
                    {
                        // Enable disable voice chat.
                        if (m_voiceChatSelection.Selection == 0 &&
                            ((OptionSelectionItem)m_voiceChatSelection.Items[0]).Changed)
                        {
                            // The toggle is applied to AudioManager as soon as it changes, and the
                            // player rows are enabled or disabled to match.
                            AudioManager.Singleton.VoiceChatEnabled = ((OptionSelectionItem)m_voiceChatSelection.Items[0]).Value == 1;

                            // Yeah, this sucks, but it works.
                            for (int i = 1; i < m_voiceChatSelection.Items.Count; ++i)
                                m_voiceChatSelection.Items[i].Disabled = !AudioManager.Singleton.VoiceChatEnabled;
                        }

                    }
                    break;
                case FSM.StateStep.Destructor: // [P] FSM method
                    {
                        m_voiceChatMenu.Visible = false;
                        // Leaving the screen requests a SettingsSaveGame save; nothing here writes
                        // the voice chat choice to the player save.
                        SaveSystemBase.Singleton.RequestSave(typeof(SettingsSaveGame));
                    }
                    break;
            }
        }
        #endregion
    }
    #endregion
}

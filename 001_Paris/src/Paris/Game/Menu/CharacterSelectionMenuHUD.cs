/*
 * Runs one local player's save-slot and character selection as a state machine over a menu layout
 * loaded from content. Init loads the layout, caches its controls and builds one selectable slot
 * for each save that is both a SaveGame and a PlayerSave. Reset then picks the entry state: Idle,
 * JoinGame, or straight into the join flow. Each Tick runs the current state handler, ticks the
 * menu, greys out slots other players hold, and sends Confirm, Cancel and Overwrite presses on.
 * The usual path is JoinGame, SelectSlotLoading, SelectSlot, then either a commit for an intact
 * save or SelectCharacter, SelectColor and SelectName for a new or overwritten one. Picking a slot
 * links its save to the shared PlayerInfo and marks it Used, and backing out clears both.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

using Paris.Engine;
using Paris.Engine.Context;
using Paris.Engine.Menu.Control;
using Paris.Engine.Save;
using Paris.Engine.Scene.HUD;
using Paris.Engine.System;
using Paris.Engine.System.Localisation;
using Paris.Engine.System.Networking;
using Paris.Game.Data;
using Paris.Game.HUD.SubMenu;
using Paris.Game.Menu.Control;
using Paris.Menu;
using Paris.System.FSM;
using Paris.System.Input;
using Paris.Engine.Graphics;

namespace Paris.Game.Menu
{
    /// <summary>
    /// One instance serves one player ID. The current state lives in m_fsm, and every FSM call
    /// takes a States value cast to byte.
    /// </summary>
    public class CharacterSelectionMenuHUD : GameHUD
    {
        /// <summary>
        /// Content path of the menu layout that Init loads. The constants after it are object names
        /// that Init looks up in that layout with GetGameObjectByName.
        /// </summary>
        const string GAME_MENU = ("Menu\\Project\\CharacterSelection");
        const string SELECTSLOT_WINDOW = ("CharacterSelectWindow");
        const string SELECTSLOT_LOADING = ("SelectSlotLoading");
        const string SELECTSLOT_READY = ("SelectSlotReady");
        const string SELECTSLOT_SELECTION = ("CharacterSlotsSelection");
        const string SELECTSLOT_CHARACTERSELECT = ("PlayerSelector");
        const string SELECTSLOT_CHARACTEREDIT_WINDOW = ("CharacterEditWindow");
        const string SELECTSLOT_CHARACTER_COLOR_WINDOW = ("ColorSelectionWindow");
        const string SELECTSLOT_CHARACTER_COLOR_SELECTION = ("FashionColorSelector");
        const string SELECTSLOT_CHARACTER_NAME_WINDOW = ("NameEditWindow");
        const string SELECTSLOT_CHARACTER_NAME_EDIT = ("NameEdit");
        const string SELECTSLOT_CHARACTER_ARROWS = ("SelectCharacterArrows");
        const string SELECTSLOT_INFO = ("SelectInfo");

        const string OVERWRITE_WINDOW = ("OverwriteWarning");
        const string OVERWRITE_SELECTION = ("ConfirmSelection");
        const string DELETECROSSSAVE_WINDOW = ("DeleteCrossSaveConfirm");
        const string DELETECROSSSAVE_SELECTION = ("DeleteCrossSaveSelection");

        /// <summary>
        /// Each value is cast to byte for the FSM. AddStates registers handlers in the same order
        /// as these values, from Idle through OverwriteWarning.
        /// </summary>
        private enum States : int
        {
            Idle,
            JoinGame,
            SelectSlotLoading,
            SelectSlot,
            SelectCharacter,
            SelectColor,
            SelectName,
            Ready,
            OverwriteWarning,
            DeleteCrossSaveConfirm,
        }

        /// <summary>
        /// Set by the constructor. On Reset it chooses Idle rather than JoinGame, and after a save
        /// is committed it chooses Idle rather than Ready.
        /// </summary>
        bool m_bIsInGame = false;
        ButtonDisplay m_buttonDisplay = new ButtonDisplay();
        /// <summary>
        /// True while the player is not partway through a choice: idle, waiting to join, or
        /// committed. Paused uses it, so the HUD reports paused during slot loading, slot,
        /// character, color, name and overwrite steps.
        /// </summary>
        public bool IsReady { get { return (m_fsm.CurrentState == (byte)States.Idle || m_fsm.CurrentState == (byte)States.JoinGame || m_fsm.CurrentState == (byte)States.Ready); } }
        public bool IsWaitingToJoinGame { get { return (m_fsm.CurrentState == (byte)States.JoinGame); } }
        public override bool Paused
        {
            get { return (!IsReady || base.Paused); }
        }
        bool CanSwapProfile
        {
            get { return (false); }
        }

        GameMenu m_menu = (null);

        MenuTextureControl m_characterEditWindow = (null);
        PlayerSelector m_characterSelect = (null);

        MenuTextureControl m_selectSlotWindow = (null);

        MenuTextureControl m_colorWindow = (null);
        FashionColorSelector m_colorSelector = (null);

        MenuTextureControl m_nameWindow = (null);
        TextEditControl m_nameEdit = (null);

        MenuTextControl m_selectSlotLoading = (null);
        MenuTextControl m_selectSlotReady = (null);
        
        SelectionMenuControl m_selectSlotSelection = (null);

        DialogControl m_overwriteWarning = (null);
        SelectionMenuControl m_overwriteSelection = (null);

        /// <summary>
        /// The player this HUD serves, null until Join. Tick and RenderOverDrapes check it for
        /// null. Handlers reached only after Join use it directly.
        /// </summary>
        PlayerInfo m_playerInfo = (null);


        DialogControl m_selectInfo = (null);

        /// <summary>
        /// IsPlayerActive matches this against PlayerManager player IDs. StateSelectSlot also uses
        /// it to place the first cursor.
        /// </summary>
        int m_playerID = 0;

        public CharacterSelectionMenuHUD(bool i_bIsInGame, int l_iID)
        {
            m_bIsInGame = i_bIsInGame;

            m_playerID = l_iID;
        }

        /// <summary>
        /// Must run before Reset and before any state handler, since every handler uses the
        /// controls cached here. A cast throws if the layout holds an object of that name with a
        /// different type.
        /// </summary>
        public override void Init()
        {
            base.Init();

            ContextManager l_contextManager = ContextManager.Singleton;

            m_menu = l_contextManager.LoadContent<GameMenu>(GAME_MENU);
            // Everything starts hidden, so each state constructor shows only the controls it
            // needs.
            foreach (MenuObject l_menuObject in m_menu.ObjectList)
                l_menuObject.Visible = false;

            // Default button labels. StateJoinGame swaps the Confirm label for the join prompt and
            // puts mnuConfirm back when it exits.
            m_buttonDisplay.SetLocID(MenuButtons.Confirm, LocID.mnuConfirm);
            m_buttonDisplay.SetLocID(MenuButtons.Cancel, LocID.mnuBack);
            m_buttonDisplay.SetLocID(MenuButtons.MenuActionY, LocID.mnuOverwrite);

            m_characterEditWindow = (MenuTextureControl)m_menu.GetGameObjectByName(SELECTSLOT_CHARACTEREDIT_WINDOW);
            m_characterSelect = (PlayerSelector)m_menu.GetGameObjectByName(SELECTSLOT_CHARACTERSELECT);
            m_characterSelect.Visible = (false);


            m_colorWindow = (MenuTextureControl)m_menu.GetGameObjectByName(SELECTSLOT_CHARACTER_COLOR_WINDOW);
            m_colorWindow.Visible = (false);
            m_colorSelector = (FashionColorSelector)m_menu.GetGameObjectByName(SELECTSLOT_CHARACTER_COLOR_SELECTION);
            m_colorSelector.Init();

            m_selectInfo = (DialogControl)m_menu.GetGameObjectByName(SELECTSLOT_INFO);

            m_nameWindow = (MenuTextureControl)m_menu.GetGameObjectByName(SELECTSLOT_CHARACTER_NAME_WINDOW);
            m_nameWindow.Visible = (false);
            m_nameEdit = (TextEditControl)m_menu.GetGameObjectByName(SELECTSLOT_CHARACTER_NAME_EDIT);

            m_selectSlotWindow = (MenuTextureControl)m_menu.GetGameObjectByName(SELECTSLOT_WINDOW);
            
            m_selectSlotLoading = (MenuTextControl)m_menu.GetGameObjectByName(SELECTSLOT_LOADING);
            m_selectSlotSelection = (SelectionMenuControl)m_menu.GetGameObjectByName(SELECTSLOT_SELECTION);
            m_selectSlotReady = (MenuTextControl)m_menu.GetGameObjectByName(SELECTSLOT_READY);

            m_overwriteWarning = (DialogControl)m_menu.GetGameObjectByName(OVERWRITE_WINDOW);
            m_overwriteSelection = (SelectionMenuControl)m_menu.GetGameObjectByName(OVERWRITE_SELECTION);

            // Yes is added first, so Accept in OverwriteWarning treats Selection 0 as confirming
            // the overwrite and any other index as going back.
            if (m_overwriteSelection != null)
            {
                TextSelectionItem l_textSelectionItemYes = new TextSelectionItem(LocID.mnuYes, 0, HUDSubMenu.TEXT_COLOR, HUDSubMenu.TEXT_COLOR, HUDSubMenu.TEXT_COLOR);
                l_textSelectionItemYes.Case = TextCase.Uppercase;
                m_overwriteSelection.Add(l_textSelectionItemYes);

                TextSelectionItem l_textSelectionItemNo = new TextSelectionItem(LocID.mnuNo, 0, HUDSubMenu.TEXT_COLOR, HUDSubMenu.TEXT_COLOR, HUDSubMenu.TEXT_COLOR);
                l_textSelectionItemNo.Case = TextCase.Uppercase;
                m_overwriteSelection.Add(l_textSelectionItemNo);
            }

            // Saves that fail either type test get no slot. Each slot's SelectCallback is
            // SelectSlot, which is how a pick in the list reaches this class.
            for (int i = 0; i < SaveSystemBase.Singleton.Saves.Count; i++)
            {
                SaveBase saveGame = SaveSystemBase.Singleton.Saves[i];
                if (saveGame is SaveGame)
                {
                    var save = saveGame as PlayerSave;
                    if (save != null)
                    {
                        CharacterSelectionSlot l_selectSlot =
                            new CharacterSelectionSlot(save.PlayerIndex, save.SaveSlot);

                        l_selectSlot.Save = (SaveGame)saveGame;
                        l_selectSlot.SelectCallback = SelectSlot;

                        m_selectSlotSelection.Items.Add(l_selectSlot);
                    }
                }
            }

            m_selectSlotSelection.RefreshPositioning();
        }
        /// <summary>
        /// A player with this ID that exists but has no save joins at once. Any other case waits in
        /// JoinGame outside play or in Idle during play. Outside play, an existing player that
        /// already has a save is still joined by JoinGame's Tick on a later frame.
        /// </summary>
        public override void Reset()
        {
            base.Reset();

            // With Focus cleared no control takes input until a state constructor sets Focus
            // again.
            m_menu.Reset();
            m_menu.Focus = null;

            PlayerInfo l_gamePlayerInfo = IsPlayerActive();
            if (l_gamePlayerInfo != null && l_gamePlayerInfo.Save == null)
            {
                Join(l_gamePlayerInfo);
            }
            else
            {
                if (!m_bIsInGame)
                {
                    m_fsm.SetState((byte)States.JoinGame);
                }
                else
                {
                    m_fsm.SetState((byte)States.Idle);
                }
            }
        }
        /// <summary>
        /// The menu is uninitialised only if Init got far enough to load it.
        /// </summary>
        public override void Uninit()
        {
            base.Uninit();

            if (m_menu != null)
            {
                m_menu.Uninit();
            }
        }

        protected override void AddStates()
        {
            base.AddStates();

            // Each handler is called with Constructor on entry, Tick each frame while current, and
            // Destructor on exit.
            m_fsm.AddState(new FSM.State(StateIdle));
            m_fsm.AddState(new FSM.State(StateJoinGame));
            m_fsm.AddState(new FSM.State(StateSelectSlotLoading));
            m_fsm.AddState(new FSM.State(StateSelectSlot));
            m_fsm.AddState(new FSM.State(StateSelectCharacter));
            m_fsm.AddState(new FSM.State(StateSelectColor));
            m_fsm.AddState(new FSM.State(StateSelectName));
            m_fsm.AddState(new FSM.State(StateReady));
            m_fsm.AddState(new FSM.State(StateOverwriteWarning));
        }
        /// <summary>
        /// The state handler runs before the menu tick, and input handling runs after both.
        /// </summary>
        public override void Tick(float i_fDeltaTime)
        {
            base.Tick(i_fDeltaTime);

            m_fsm.Tick(i_fDeltaTime);
            m_menu.Tick(i_fDeltaTime);

            // A slot is disabled when its save is Used and is not this player's save. For example,
            // if another player holds the save in slot 4, its Used is true and differs from
            // m_playerInfo.Save, so slot 4 is greyed out for this player, while this player's own
            // slot stays enabled.
            var l_activePlayers = m_playerInfo;
            if (l_activePlayers != null)
            {
                for (int u = 0; u < m_selectSlotSelection.Items.Count; ++u)
                {
                    CharacterSelectionSlot l_characterSelection = (CharacterSelectionSlot)m_selectSlotSelection.Items[u];
                    l_characterSelection.Disabled = (l_characterSelection.Save.Used && m_playerInfo.Save != l_characterSelection.Save);
                }
            }

            if (CanSwapProfile)
            {
                if (m_menu.Ctrl != null)
                {
                    if (m_menu.Ctrl.PressedBack())

                    {
                        return;
                    }
                }
            }

            // Input is handled in every state except Idle. It is skipped on a frame where the FSM
            // reports HasChanged, so a state gets no input on the frame it took over.
            if (m_fsm.CurrentState != (byte)States.Idle)
            {
                if (!m_fsm.HasChanged)
                {
                    if (m_menu.Ctrl != null)
                    {
                        // In SelectSlot, Overwrite opens the warning only for a slot whose save is
                        // loaded or corrupt, the same test that shows the MenuActionY button.
                        // Accept() is called only while Confirm is among the active buttons.
                        if (m_fsm.CurrentState == (byte)States.SelectSlot && m_menu.Ctrl.Overwrite() &&
                        m_selectSlotSelection.SelectedItem != null &&
                        (((CharacterSelectionSlot)m_selectSlotSelection.SelectedItem).Save.Loaded ||
                         ((CharacterSelectionSlot)m_selectSlotSelection.SelectedItem).Save.Corrupt))
                        {
                            m_fsm.ChangeState((byte)States.OverwriteWarning);
                        }
                        else if (m_menu.Ctrl.Accept() && (m_buttonDisplay.ActiveButtons & MenuButtons.Confirm) == MenuButtons.Confirm)
                        {
                            Accept();
                        }
                        else if (m_menu.Ctrl.Cancel())
                        {
                            Cancel();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Commits the selected slot. It copies the slot's player type into the save, sets WontSave
        /// to false, links the save to m_playerInfo and marks it Used. The loop acts only on the
        /// item at Selection, so if Selection is out of range nothing is linked.
        /// </summary>
        void Ready()
        {
            for (int u = 0; u < m_selectSlotSelection.Items.Count; ++u)
            {
                if (u == m_selectSlotSelection.Selection)
                {
                    CharacterSelectionSlot l_characterSelection = (CharacterSelectionSlot)m_selectSlotSelection.SelectedItem;

                    l_characterSelection.Save.m_playerType = (PlayerType)l_characterSelection.PlayerType;
                    l_characterSelection.Save.WontSave = (false);

                    // Link selected player profile to game player
                    m_playerInfo.Save = (PlayerSave)l_characterSelection.Save;
                    m_playerInfo.Save.Used = (true);
                }
            }

            // During play every menu object is hidden and the FSM goes Idle. Otherwise it waits in
            // Ready, where Cancel can still release the save.
            if (m_bIsInGame)
            {
                foreach (MenuObject l_menuObject in m_menu.ObjectList)
                    l_menuObject.Visible = false;

                m_fsm.ChangeState((byte)States.Idle);
            }
            else
            {
                m_fsm.ChangeState((byte)States.Ready);
            }
        }
        /// <summary>
        /// Handles Confirm for the states that move forward on it. SelectSlot has no case because
        /// it moves on through the slot's SelectCallback, and SelectName has none because its own
        /// Tick handles it.
        /// </summary>
        void Accept()
        {
            switch ((States)m_fsm.CurrentState)
            {
                case States.SelectCharacter:
                    {
                        m_fsm.ChangeState((byte)States.SelectColor);
                    }
                    break;
                case States.SelectColor:
                    {
                        m_fsm.ChangeState((byte)States.SelectName);
                    }
                    break;
                case States.OverwriteWarning:
                    {
                        // Selection 0 is Yes, and SelectSlot then sees the OverwriteWarning state
                        // and wipes the save before character creation. No returns to the slot
                        // list and leaves the save as it was.
                        if (m_overwriteSelection.Selection == 0)
                        {
                            SelectSlot(m_selectSlotSelection.SelectedItem);
                        }
                        else
                        {
                            m_fsm.ChangeState((byte)States.SelectSlot);
                        }
                    }
                    break;
            }
        }
        /// <summary>
        /// Goes back one step. SelectName has no case because its Tick handles Escape or cancel
        /// itself.
        /// </summary>
        void Cancel()
        {
            switch ((States)m_fsm.CurrentState)
            {
                case States.SelectSlot:
                    {
                        // If other local players are present, only this player leaves: the save is
                        // released, the player is removed, and the HUD waits in JoinGame again.
                        // The last local player instead disconnects the network session and
                        // switches to the main menu context, passing 1f and black.
                        if (PlayerManager.Singleton.GetLocalPlayerCount() > 1)
                        {
                            if (m_playerInfo.Save != null)
                            {
                                m_playerInfo.Save.Used = (false);
                            }
                            m_playerInfo.Save = (null);
                            PlayerManager.Singleton.RemovePlayer(m_playerInfo.PlayerID);
                            m_fsm.ChangeState((byte)States.JoinGame);
                        }
                        else
                        {
                            ((NetworkManagerBase)NetworkManagerBase.Singleton).Disconnect();

                            ContextManager.Singleton.SwitchToContext(
                                typeof(MainMenu).AssemblyQualifiedName, 1f, Color.Black);
                        }
                    }
                    break;
                case States.SelectColor:
                    {
                        m_fsm.ChangeState((byte)States.SelectCharacter);
                    }
                    break;
                // Backing out of character creation or Ready releases the slot: Used becomes false
                // and the player is unlinked. Other players can then pick it, because Tick's
                // disable loop reads Used.
                case States.SelectCharacter:
                case States.Ready:
                    {
                        if (m_playerInfo.Save != null)
                            m_playerInfo.Save.Used = false;
                        m_playerInfo.Save = (null);

                        m_fsm.ChangeState((byte)States.SelectSlot);
                    }
                    break;
                case States.OverwriteWarning:
                    {
                        m_fsm.ChangeState((byte)States.SelectSlot);
                    }
                    break;
            }
        }
        /// <summary>
        /// Draws the FSM, menu and button prompts with this player's controller glyphs. The pad
        /// type is set on the shared ButtonRender before drawing and reset to default at the end,
        /// so later drawing does not keep this player's type.
        /// </summary>
        public override void RenderOverDrapes()
        {
            base.RenderOverDrapes();

            var l_activePlayers = m_playerInfo;
            if (l_activePlayers != null && l_activePlayers.Controller != null)
            {
                Renderer.Singleton.ButtonRender.CurrentPadType = l_activePlayers.Controller.GetButtonType();
                if (m_buttonDisplay != null)
                    m_buttonDisplay.ButtonType = l_activePlayers.Controller.GetButtonType();
            }
            m_fsm.Render();
            m_menu.Render();

            m_buttonDisplay.Render();

            if (CanSwapProfile)
            {
                string l_gamerTag = ("GAMERTAG");
                Renderer l_renderer = Renderer.Singleton;
                l_renderer.DrawText(new Vector2(24.0f, 240.0f), l_gamerTag, Color.White);
                l_renderer.DrawText(new Vector2(24.0f, 252.0f), LocUtils.GetText(LocID.mnuSwitchUser), Color.White);
            }
            Renderer.Singleton.ButtonRender.CurrentPadType = default(GamePadButtonType);
        }
        /// <summary>
        /// Covers the secondary view with a black box the size of GAME_SCREENSIZE, drawn after
        /// whatever the base class drew.
        /// </summary>
        public override void RenderSecondaryView(bool faceToFaceMode)
        {
            base.RenderSecondaryView(faceToFaceMode);
            Renderer l_renderer = Renderer.Singleton;
            l_renderer.DrawBox(new Rectangle(0, 0, (int)Constants.GAME_SCREENSIZE.X, (int)Constants.GAME_SCREENSIZE.Y), Color.Black);
        }
        /// <summary>
        /// Reached through each slot's SelectCallback and from Accept after the overwrite warning.
        /// The save is linked and marked Used before branching. A save reached through
        /// OverwriteWarning, not yet loaded, or corrupt has its flags cleared and is Reset, then
        /// character creation starts. A loaded, intact save goes straight to Ready().
        /// </summary>
        void SelectSlot(SelectionItem i_item)
        {
            CharacterSelectionSlot l_characterSelection = (CharacterSelectionSlot)i_item;
            m_playerInfo.Save = (PlayerSave)l_characterSelection.Save;
            l_characterSelection.Save.Used = (true);

            if (m_fsm.CurrentState == (byte)States.OverwriteWarning || !l_characterSelection.Save.Loaded ||
                l_characterSelection.Save.Corrupt)
            {
                // Start clean
                l_characterSelection.Save.Corrupt = (false);
                l_characterSelection.Save.Loaded = (false);
                l_characterSelection.Save.Reset();

                m_fsm.ChangeState((byte)States.SelectCharacter);
            }
            else
                Ready();
        }

        /// <summary>
        /// Linear search of PlayerManager players for m_playerID. Returns the first match, or null
        /// when no player has that ID yet.
        /// </summary>
        PlayerInfo IsPlayerActive()
        {
            foreach (PlayerInfo l_player in PlayerManager.Singleton.Players)
            {
                if (l_player.PlayerID == m_playerID)
                {
                    return l_player;
                }
            }

            return null;
        }
        /// <summary>
        /// Binds this HUD to a player and starts slot loading. The menu reads input from the
        /// player's controller, and the button glyphs follow its type, or 0 with no controller.
        /// Called from Reset and from JoinGame's Tick.
        /// </summary>
        public void Join(PlayerInfo i_playerInfo)
        {
            m_playerInfo = i_playerInfo;

            m_menu.Ctrl = i_playerInfo.Controller;
            m_buttonDisplay.ButtonType = (i_playerInfo.Controller == null) ? 0 : i_playerInfo.Controller.GetButtonType();
            m_fsm.ChangeState((byte)States.SelectSlotLoading);
        }
        /// <summary>
        /// Shows the selected slot's character in the preview. An empty or unloaded slot shows
        /// PlayerType.Count with palette 0. The gun comes from the slot's inventory whenever a slot
        /// is selected, loaded or not.
        /// </summary>
        void UpdateVisibleCharacter()
        {
            CharacterSelectionSlot l_characterSelection = (CharacterSelectionSlot)m_selectSlotSelection.SelectedItem;

            var playerType = PlayerType.Count;
            var playerPalette = (byte)0;
            if (l_characterSelection != null && l_characterSelection.Save.Loaded)
            {
                playerType = l_characterSelection.PlayerType;
                playerPalette = (byte)l_characterSelection.PlayerPalette;
            }

            m_characterSelect.SetSelectedPlayer(playerType, playerPalette);
            if (l_characterSelection != null) m_characterSelect.SetGun(l_characterSelection.Save.PlayerInventory.EquippedWeapon);
        }

        /// <summary>
        /// Shows no buttons. Tick does no input handling in this state, so Idle only ends when
        /// another call changes the state.
        /// </summary>
        public void StateIdle(FSM.StateStep i_stateStep, float i_fDeltaTime)
        {
            switch (i_stateStep)
            {
                case FSM.StateStep.Constructor:
                    m_buttonDisplay.ActiveButtons = 0;
                    break;
                case FSM.StateStep.Tick:
                    break;
                case FSM.StateStep.Destructor:
                    break;
            }
        }
        /// <summary>
        /// Shows only the slot window, with Confirm labelled as the join prompt. Each frame it
        /// checks PlayerManager for a player with this ID, and once one exists Join moves on.
        /// Exiting puts the Confirm label back.
        /// </summary>
        public void StateJoinGame(FSM.StateStep i_stateStep, float i_fDeltaTime)
        {
            switch (i_stateStep)
            {
                case FSM.StateStep.Constructor:
                    m_selectSlotWindow.Visible = (true);
                    m_characterEditWindow.Visible = (false);
                    m_selectSlotSelection.Visible = (false);
                    m_selectSlotReady.Visible = (false);
                    m_selectSlotLoading.Visible = (false);

                    m_buttonDisplay.ActiveButtons = MenuButtons.Confirm;
                    m_buttonDisplay.SetLocID(MenuButtons.Confirm, LocID.netJoinGame);
                    break;
                case FSM.StateStep.Tick:
                    {
                        PlayerInfo l_gamePlayerInfo = IsPlayerActive();
                        if (l_gamePlayerInfo != null)
                        {
                            Join(l_gamePlayerInfo);
                        }
                    }
                    break;
                case FSM.StateStep.Destructor:
                    m_buttonDisplay.SetLocID(MenuButtons.Confirm, LocID.mnuConfirm);
                    break;
            }
        }
        /// <summary>
        /// Hides the buttons, shows the loading text inside the slot window, and starts the
        /// player's camera fader when a camera exists.
        /// </summary>
        public void StateSelectSlotLoading(FSM.StateStep i_stateStep, float i_fDeltaTime)
        {
            switch (i_stateStep)
            {
                case FSM.StateStep.Constructor:
                    {
                        m_buttonDisplay.ActiveButtons = 0;

                        if (m_playerInfo != null)

                        {
                            if (m_playerInfo.Camera != null)
                            {
                                m_playerInfo.Camera.Fader.StartFade(0.0f, Color.Black);
                            }
                        }

                        m_selectSlotWindow.Visible = (true);
                        m_selectSlotSelection.Visible = (false);
                        m_selectSlotReady.Visible = (false);
                        m_selectSlotLoading.Visible = (true);

                        m_characterEditWindow.Visible = (true);
                    }
                    break;
                case FSM.StateStep.Tick:
                    {
                        // Moves on only once every slot's save reports Ready. With no slots at all
                        // the check passes on the first Tick.
                        bool l_bReady = (true);
                        foreach (SelectionItem m_selectSlotItem in m_selectSlotSelection.Items)
                        {
                            if (!((CharacterSelectionSlot)m_selectSlotItem).Save.Ready)
                                l_bReady = (false);
                        }

                        if (l_bReady)
                            m_fsm.ChangeState((byte)States.SelectSlot);
                    }
                    break;
                case FSM.StateStep.Destructor:
                    {
                        // SelectSlot's constructor shows this window again straight away.
                        m_selectSlotWindow.Visible = (false);
                    }
                    break;
            }
        }
        /// <summary>
        /// The slot list, with the character preview and prompt matching the selected slot.
        /// </summary>
        public void StateSelectSlot(FSM.StateStep i_stateStep, float i_fDeltaTime)
        {
            switch (i_stateStep)
            {
                case FSM.StateStep.Constructor:
                    {
                        m_buttonDisplay.ActiveButtons = (MenuButtons.Confirm | MenuButtons.Cancel);

                        m_menu.Focus = m_selectSlotSelection;
                        m_selectSlotSelection.Visible = (true);

                        m_selectSlotWindow.Visible = (true);
                        m_selectSlotLoading.Visible = (false);
                        m_selectSlotReady.Visible = (false);
                        m_characterSelect.Visible = (true);

                        // Only on arrival from loading does the cursor start at m_playerID * 3, so
                        // player 0 starts at item 0 and player 2 at item 6. Returning from later
                        // states keeps the previous selection.
                        if (m_fsm.PreviousState == (byte)States.SelectSlotLoading)
                        {
                            m_selectSlotSelection.ResetSelection();
                            m_selectSlotSelection.Selection = m_playerID * 3;
                            m_selectSlotSelection.BasePosition = m_selectSlotSelection.Selection;
                        }

                        for (int u = 0; u < m_selectSlotSelection.Items.Count; ++u)
                        {
                            CharacterSelectionSlot l_characterSelection =
                                (CharacterSelectionSlot)m_selectSlotSelection.Items[u];

                            // NewGame marks each slot whose save is not loaded.
                            l_characterSelection.NewGame = (!l_characterSelection.Save.Loaded);
                            l_characterSelection.Save = l_characterSelection.Save;
                        }

                        // A corrupt save hides Confirm, and a loaded or corrupt save shows
                        // MenuActionY for overwrite. So an empty slot offers only Confirm, a
                        // corrupt one only overwrite, and a loaded one both, with Cancel always
                        // shown.
                        if (!((CharacterSelectionSlot)m_selectSlotSelection.SelectedItem).Save.Corrupt)
                            m_buttonDisplay.ActiveButtons |= MenuButtons.Confirm;
                        else
                            m_buttonDisplay.ActiveButtons &= ~MenuButtons.Confirm;

                        if (((CharacterSelectionSlot)m_selectSlotSelection.SelectedItem).Save.Loaded ||
                            ((CharacterSelectionSlot)m_selectSlotSelection.SelectedItem).Save.Corrupt)
                        {
                            m_buttonDisplay.ActiveButtons |= MenuButtons.MenuActionY;
                        }
                        else
                        {
                            m_buttonDisplay.ActiveButtons &= ~MenuButtons.MenuActionY;
                        }

                        UpdateVisibleCharacter();
                        m_selectInfo.Dlg.Play(LocUtils.GetText(LocID.mnuSelectCharacter), null);
                    }
                    break;
                case FSM.StateStep.Tick:
                    {
                        // The preview and the same button checks are redone only when the list
                        // reports a changed selection.
                        if (m_selectSlotSelection.Changed)
                        {
                            UpdateVisibleCharacter();

                            if (!((CharacterSelectionSlot)m_selectSlotSelection.SelectedItem).Save.Corrupt)
                                m_buttonDisplay.ActiveButtons |= MenuButtons.Confirm;
                            else
                                m_buttonDisplay.ActiveButtons &= ~MenuButtons.Confirm;

                            if (((CharacterSelectionSlot)m_selectSlotSelection.SelectedItem).Save.Loaded ||
                                ((CharacterSelectionSlot)m_selectSlotSelection.SelectedItem).Save.Corrupt)
                            {
                                m_buttonDisplay.ActiveButtons |= MenuButtons.MenuActionY;
                            }
                            else
                            {
                                m_buttonDisplay.ActiveButtons &= ~MenuButtons.MenuActionY;
                            }
                        }
                    }
                    break;
                case FSM.StateStep.Destructor:
                    {
                        // Clearing Focus here means the next state's constructor decides which
                        // control takes input.
                        m_menu.Focus = null;
                        m_selectInfo.Dlg.Stop();
                    }
                    break;
            }
        }
        /// <summary>
        /// Entered from the slot list or the overwrite warning, the preview starts at King with
        /// palette 0. Returning from SelectColor keeps the chosen character. The preview always
        /// shows the default gun on entry. The slot name is set to the localized default for the
        /// shown type; SelectName overwrites it.
        /// </summary>
        public void StateSelectCharacter(FSM.StateStep i_stateStep, float i_fDeltaTime)
        {
            switch (i_stateStep)
            {
                case FSM.StateStep.Constructor:
                    {
                        m_menu.Focus = m_characterSelect;
                        m_buttonDisplay.ActiveButtons = (MenuButtons.Confirm | MenuButtons.Cancel);

                        CharacterSelectionSlot l_characterSelection =
                            (CharacterSelectionSlot)m_selectSlotSelection.SelectedItem;

                        m_selectSlotSelection.Visible = (true);

                        // The color pick is reset to 0 on every entry, including a return from
                        // SelectColor.
                        m_colorSelector.SetPickedColor(0);

                        if (m_fsm.PreviousState == (byte)States.SelectSlot || m_fsm.PreviousState == (byte)States.OverwriteWarning)
                            m_characterSelect.SetSelectedPlayer(PlayerType.King, 0);

                        m_characterSelect.SetGun(Inventory.DEFAULT_GUN);

                        m_selectInfo.Dlg.Play(LocUtils.GetText(LocID.mnuSelectKingEmpress), null);
                        l_characterSelection.Name = LocManager.Singleton.GetString(PlayerSettings.PLAYER_NAMES[(int)m_characterSelect.PlayerType]);
                    }
                    break;

                case FSM.StateStep.Tick:
                    {
                        // Each change of character resets the save's inventory to that type's
                        // default loadout, shows its equipped weapon, and renames the slot to that
                        // type's default name.
                        if (m_characterSelect.Changed)
                        {
                            CharacterSelectionSlot l_characterSelection =
                                (CharacterSelectionSlot)m_selectSlotSelection.SelectedItem;
                            l_characterSelection.Save.PlayerInventory.SetDefaultLoadout(m_characterSelect.PlayerType);
                            m_characterSelect.SetGun(l_characterSelection.Save.PlayerInventory.EquippedWeapon);
                            l_characterSelection.Name = LocManager.Singleton.GetString(PlayerSettings.PLAYER_NAMES[(int)m_characterSelect.PlayerType]);
                        }
                    }
                    break;

                case FSM.StateStep.Destructor:
                    {
                        m_selectInfo.Dlg.Stop();
                    }
                    break;
            }
        }
        /// <summary>
        /// Text entry for the name, prefilled with the default name of the chosen type.
        /// SuspendKeyboardController stays true from entry until Destructor clears it, on any exit.
        /// </summary>
        public void StateSelectName(FSM.StateStep i_stateStep, float i_fDeltaTime)
        {
            switch (i_stateStep)
            {
                case FSM.StateStep.Constructor:
                    {
                        m_buttonDisplay.ActiveButtons = (MenuButtons.Confirm | MenuButtons.Cancel);

                        m_selectSlotSelection.Visible = (true);

                        m_nameWindow.Visible = (true);
                        m_menu.Focus = m_nameEdit;
                        m_nameEdit.Value =
                            LocManager.Singleton.GetString(PlayerSettings.PLAYER_NAMES[(int)m_characterSelect.PlayerType]);
                        m_selectInfo.Dlg.Play(LocUtils.GetText(LocID.mnuSelectName), null);

                        Game.Controller.PlayerController.SuspendKeyboardController = true;

                    }
                    break;
                case FSM.StateStep.Tick:
                    {
                        if (m_menu.Ctrl != null)
                        {
                            bool l_Accept;
                            // Keyboard players confirm with Enter and back out with Escape instead
                            // of the mapped menu actions; other controllers use Accept and Cancel.
                            if (m_menu.Ctrl.GetControllerType() == ParisInputType.Keyboard)
                                l_Accept = InputManager.Singleton.IsKeyJustPressed(Keys.Enter);
                            else
                                l_Accept = m_menu.Ctrl.Accept();

                            if (l_Accept)
                            {
                                CharacterSelectionSlot l_selectSlot = (CharacterSelectionSlot)m_selectSlotSelection.SelectedItem;
                                // An empty name is ignored, and the state stays put.
                                if (m_nameEdit.Value.Length > 0)
                                {
                                    // PlayerType must be set on the slot before Ready(), which
                                    // copies it into the save's m_playerType. RequestSave is set
                                    // after Ready() has linked m_playerInfo.Save.
                                    l_selectSlot.PlayerType = m_characterSelect.PlayerType;
                                    l_selectSlot.Name = m_nameEdit.Value;
                                    l_selectSlot.PlayerPalette = m_characterSelect.PlayerPalette;

                                    Ready();

                                    m_playerInfo.Save.RequestSave = (true);

                                    // Input is reset after the state change, so the same press is
                                    // not read again by the state that follows.
                                    InputManager.Singleton.Reset();
                                }
                            }
                            else
                            {
                                bool l_Cancel;
                                if (m_menu.Ctrl.GetControllerType() == ParisInputType.Keyboard)
                                    l_Cancel = InputManager.Singleton.IsKeyJustPressed(Keys.Escape);
                                else
                                    l_Cancel = m_menu.Ctrl.Cancel();

                                if (l_Cancel)
                                {
                                    // Cancel goes back to color choice, and the pick is kept
                                    // because SelectColor only resets it when coming from
                                    // SelectCharacter.
                                    m_fsm.ChangeState((byte)States.SelectColor);
                                    InputManager.Singleton.Reset();
                                }
                            }
                        }
                    }
                    break;
                case FSM.StateStep.Destructor:
                    {
                        Game.Controller.PlayerController.SuspendKeyboardController = false;
                        m_nameWindow.Visible = (false);
                        m_selectInfo.Dlg.Stop();
                    }
                    break;
            }
        }
        /// <summary>
        /// Palette choice for the chosen character. Colors are reloaded for the type and the pick
        /// reset to 0 only when coming from SelectCharacter; returning from SelectName keeps the
        /// pick. SelectName later reads PlayerPalette from the preview control.
        /// </summary>
        public void StateSelectColor(FSM.StateStep i_stateStep, float i_fDeltaTime)
        {
            switch (i_stateStep)
            {
                case FSM.StateStep.Constructor:
                    {
                        m_menu.Focus = m_colorSelector;

                        m_colorWindow.Visible = (true);

                        if (m_fsm.PreviousState == (byte)States.SelectCharacter)
                        {
                            m_colorSelector.SetColors(m_characterSelect.PlayerType);
                            m_colorSelector.SetPickedColor(0);
                        }

                        m_selectInfo.Dlg.Play(LocUtils.GetText(LocID.mnuSelectColor), null);
                    }
                    break;
                case FSM.StateStep.Tick:
                    {
                        // Each change redraws the preview with the picked index as its palette.
                        if (m_colorSelector.Changed)
                            m_characterSelect.SetSelectedPlayer(m_characterSelect.PlayerType, (byte)m_colorSelector.CurrentSelection);
                    }
                    break;
                case FSM.StateStep.Destructor:
                    {
                        m_colorWindow.Visible = (false);
                        m_selectInfo.Dlg.Stop();
                    }
                    break;
            }
        }
        /// <summary>
        /// Waiting state after a commit outside play. Only Cancel is shown, the slot list is
        /// swapped for the ready text, and Cancel leads back to SelectSlot with the save released.
        /// </summary>
        public void StateReady(FSM.StateStep i_stateStep, float i_fDeltaTime)
        {
            switch (i_stateStep)
            {
                case FSM.StateStep.Constructor:
                    {
                        m_buttonDisplay.ActiveButtons = MenuButtons.Cancel;

                        m_menu.Focus = null;
                        m_selectSlotSelection.Visible = (false);
                        m_selectSlotReady.Visible = (true);
                    }
                    break;
                case FSM.StateStep.Tick:
                    {
                    }
                    break;
                case FSM.StateStep.Destructor:
                    {
                    }
                    break;
            }
        }
        /// <summary>
        /// Yes/No dialog over the slot list, with the slot window's text greyed while it is open.
        /// Accept and Cancel decide the outcome.
        /// </summary>
        public void StateOverwriteWarning(FSM.StateStep i_stateStep, float i_fDeltaTime)
        {
            switch (i_stateStep)
            {
                case FSM.StateStep.Constructor:
                    {
                        m_buttonDisplay.ActiveButtons = (MenuButtons.Confirm | MenuButtons.Cancel);

                        m_menu.Focus = m_overwriteSelection;
                        m_overwriteWarning.Visible = (true);
                        m_overwriteSelection.ResetSelection();

                        m_selectSlotWindow.ForcedTextColor = HUDSubMenu.TEXT_COLOR_GREYED;
                    }
                    break;
                case FSM.StateStep.Tick:
                    {
                    }
                    break;
                case FSM.StateStep.Destructor:
                    {
                        m_overwriteWarning.Visible = (false);

                        // Setting ForcedTextColor to null puts the slot window's normal text
                        // colors back.
                        m_selectSlotWindow.ForcedTextColor = null;
                    }
                    break;
            }
        }
    }
}

/*
 * Keeps at most one of the player's menus open, held in m_currentMenu. The Show methods and the
 * Paused setter open a menu; Tick closes it and unpauses once the menu's GoBack reports true. Tick
 * also counts down the messages, door name, back-to-camp countdown and active reload result, and
 * Render draws whatever is still live, then the open menu or, when none is open, the talk prompt.
 * Init must run first: it fills the NPC menu table and creates the speech bubbles before
 * initialising them, and it ends with Reset.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Paris.Engine;
using Paris.Engine.Audio;
using Paris.Engine.Graphics;
using Paris.Engine.Scene.HUD;
using Paris.Engine.System.Localisation;
using Paris.Game.Actor;
using Paris.Game.Actor.Objects;
using Paris.Game.Data;
using Paris.Game.HUD.SubMenu;
using Paris.Game.Menu.Control;

namespace Paris.Game.HUD
{
    /// <summary>
    /// HUD of one local player (the HUD of the player's camera). It owns the player's menus -
    /// pause menu, status menu (and transceiver), NPC menus, talk menu, cutscene menu and mission
    /// report - and shows one at a time; while one is open the player is "in menu". Over the game
    /// it shows the talk prompt, the waiting and back-to-camp texts, the door entered, the reload
    /// bar with its active reload zones, the active reload result and the queued messages, and the
    /// speech bubbles of the players.
    /// </summary>
    public class MKHud : GameHUD
    {
        #region Const
        /// <summary>
        /// Tick subtracts its delta time from this, and AddMessage sets it again when a message
        /// with the same key is posted.
        /// </summary>
        private const float MESSAGE_DURATION = 3.0f;
        private const float DOOR_DURATION = 2.0f;
        private const float ACTIVE_RELOAD_DURATION = 1.0f;
        /// <summary>
        /// Reload bar width in pixels; the gun's zone percents scale into it, e.g. a zone starting
        /// at 30 begins 40 * 30 / 100 = 12 pixels from the bar's left end.
        /// </summary>
        private const int RELOAD_BAR_WIDTH = 40;
        /// <summary>
        /// Sizes the speech bubble array. Render gives no bubble to a player whose net ID is
        /// MAX_PLAYERS or more.
        /// </summary>
        private const int MAX_PLAYERS = 4;

        /// <summary>
        /// The first message line is drawn here, and each further line MESSAGE_OFFSET lower. The
        /// same offset also lifts the reload bar 5 * 12 = 60 and the reloading text 4 * 12 = 48
        /// above the player.
        /// </summary>
        private static readonly Vector2 MESSAGE_POS = new Vector2(8.0f, 24.0f);
        private static readonly Vector2 MESSAGE_OFFSET = new Vector2(0.0f, 12.0f);
        /// <summary>
        /// The door name and the waiting text share this spot; the door name wins while its timer
        /// runs.
        /// </summary>
        private static readonly Vector2 CENTER_TEXT_POS = new Vector2(240.0f, 96.0f);
        private static readonly Vector2 COUNTDOWN_POS = new Vector2(240.0f, 40.0f);
        #endregion

        #region Members
        private Player m_player = null;

        private StartMenu m_startMenu = new StartMenu();
        private StartSubMenu m_subMenu = new StartSubMenu();
        private MissionReport m_missionReport = new MissionReport();
        private CutsceneMenu m_cutsceneMenu = new CutsceneMenu();
        private GenericNPCTalkMenu m_talkMenu = new GenericNPCTalkMenu();

        /// <summary>
        /// Menu of each NPC type, null for the types that only talk.
        /// </summary>
        private NPCMenu[] m_npcMenus = new NPCMenu[(int)NPC.Types.Count];

        /// <summary>
        /// The menu shown, null when none is.
        /// </summary>
        private HUDSubMenu m_currentMenu = null;

        private SpeechBubble[] m_speechBubbles = new SpeechBubble[MAX_PLAYERS];

        private ButtonDisplay m_prompt = new ButtonDisplay();

        /// <summary>
        /// An empty Key means the message is never merged with another.
        /// </summary>
        private class Message
        {
            public string Key;
            public string Text;
            public string SubText;
            public float Timer;
        }
        private List<Message> m_messages = new List<Message>();

        /// <summary>
        /// These flags are set from outside. Tick reads m_bCanTalk to show the talk prompt, and
        /// Render shows the waiting text while m_bWaiting is set.
        /// </summary>
        private bool m_bCanTalk = false;
        private bool m_bCanRecon = false;
        private bool m_bWaiting = false;
        private bool m_bWounded = false;

        /// <summary>
        /// Clamped at zero by Tick so the countdown disappears exactly when it ends.
        /// </summary>
        private float m_fBackToCampTimer = 0.0f;

        private string m_sDoorName = "";
        private float m_fDoorTimer = 0.0f;

        /// <summary>
        /// The last active reload result. Render shows it only while m_fActiveReloadTimer is
        /// positive.
        /// </summary>
        private ActiveReloadZone m_activeReloadZone = ActiveReloadZone.Failed;
        private float m_fActiveReloadTimer = 0.0f;
        #endregion

        #region Properties
        /// <summary>
        /// Player this HUD shows; its controller drives the menus.
        /// </summary>
        public Player Owner
        {
            get { return m_player; }
            set
            {
                m_player = value;
                // A null player also clears PauseOwner.
                PauseOwner = value != null ? value.Controller : null;
            }
        }

        /// <summary>
        /// Pausing opens the pause menu; the game stays paused until that menu is closed.
        /// </summary>
        public override bool Paused
        {
            get { return base.Paused; }
            set
            {
                base.Paused = value;
                // Pausing opens the start menu only when no other menu is open. Unpausing through
                // this setter closes nothing.
                if (value && m_player != null && m_currentMenu == null)
                    OpenMenu(m_startMenu);
            }
        }

        public bool InMenu
        {
            get { return m_currentMenu != null; }
        }

        public bool CanTalk
        {
            get { return m_bCanTalk; }
            set { m_bCanTalk = value; }
        }

        public bool CanRecon
        {
            get { return m_bCanRecon; }
            set { m_bCanRecon = value; }
        }

        /// <summary>
        /// Set while the player waits for the others to be ready.
        /// </summary>
        public bool Waiting
        {
            get { return m_bWaiting; }
            set { m_bWaiting = value; }
        }

        public bool Wounded
        {
            get { return m_bWounded; }
            set { m_bWounded = value; }
        }

        /// <summary>
        /// Speech bubble of each player, by player net ID.
        /// </summary>
        public SpeechBubble[] SpeechBubble
        {
            get { return m_speechBubbles; }
        }
        #endregion

        #region Init
        public override void Init()
        {
            base.Init();

            // NPC types not given a menu here stay null, and ShowNPC sends them to the talk menu.
            m_npcMenus[(int)NPC.Types.Gunsmith] = new GunsmithMenu();
            m_npcMenus[(int)NPC.Types.Colonel] = new ColonelMenu();
            m_npcMenus[(int)NPC.Types.ShopKeeper] = new ShopKeeperMenu();
            m_npcMenus[(int)NPC.Types.Bobby] = new BobbyMenu();
            m_npcMenus[(int)NPC.Types.KnifeExpert] = new KnifeExpertMenu();
            m_npcMenus[(int)NPC.Types.FashionDesigner] = new FashionDesignerMenu();
            m_npcMenus[(int)NPC.Types.RadioOperator] = new RadioOperatorMenu();
            m_npcMenus[(int)NPC.Types.Cook] = new CookMenu();
            m_npcMenus[(int)NPC.Types.Nurse] = new BluebellMenu();
            m_npcMenus[(int)NPC.Types.Spy] = new SpyMenu();

            // Runs after the NPC slots are filled so those menus are initialised too.
            foreach (HUDSubMenu menu in AllMenus())
                menu.Init();

            // The bubbles exist only after Init, hence the null checks in Uninit, Reset, Tick and
            // Render.
            for (int i = 0; i < MAX_PLAYERS; i++)
            {
                m_speechBubbles[i] = new SpeechBubble();
                m_speechBubbles[i].Init();
            }

            m_prompt.SetLocID(MenuButtons.Talk, LocID.mnuTalk);

            // Runs last, once every menu has been initialised.
            Reset();
        }

        public override void Uninit()
        {
            foreach (HUDSubMenu menu in AllMenus())
                menu.Uninit();

            foreach (SpeechBubble bubble in m_speechBubbles)
            {
                if (bubble != null)
                    bubble.Uninit();
            }

            base.Uninit();
        }

        /// <summary>
        /// Closes every menu and clears what the HUD shows.
        /// </summary>
        public override void Reset()
        {
            base.Reset();

            foreach (HUDSubMenu menu in AllMenus())
                menu.Reset();

            // base.Paused is written directly, bypassing this class's setter. Using the setter
            // with true would reopen the start menu.
            m_currentMenu = null;
            base.Paused = false;
            m_messages.Clear();
            m_bCanTalk = false;
            m_bCanRecon = false;
            m_bWaiting = false;
            m_bWounded = false;
            m_fBackToCampTimer = 0.0f;
            m_fDoorTimer = 0.0f;
            // m_sDoorName and m_activeReloadZone keep their values, but with their timers at zero
            // Render does not draw them.
            m_fActiveReloadTimer = 0.0f;

            foreach (SpeechBubble bubble in m_speechBubbles)
            {
                if (bubble != null)
                    bubble.Hide();
            }
        }

        /// <summary>
        /// A lazy sequence that skips the null NPC slots. Callers walk it fresh each time.
        /// </summary>
        private IEnumerable<HUDSubMenu> AllMenus()
        {
            yield return m_startMenu;
            yield return m_subMenu;
            yield return m_missionReport;
            yield return m_cutsceneMenu;
            yield return m_talkMenu;
            foreach (NPCMenu menu in m_npcMenus)
            {
                if (menu != null)
                    yield return menu;
            }
        }
        #endregion

        #region Menus
        private void OpenMenu(HUDSubMenu i_menu)
        {
            // Only a different menu is closed. Opening the menu that is already open just calls
            // Show again.
            if (m_currentMenu != null && m_currentMenu != i_menu)
                m_currentMenu.Close();

            m_currentMenu = i_menu;
            m_currentMenu.Show(m_player);
        }

        /// <summary>
        /// Opens the status menu (inventory, mission info, status...), or closes it when it is
        /// already open.
        /// </summary>
        public void ShowSubMenu()
        {
            if (m_currentMenu == m_subMenu)
            {
                // Closing here happens at once and does not touch Paused, unlike the close through
                // GoBack in Tick.
                m_subMenu.Close();
                m_currentMenu = null;
                return;
            }

            // Any other open menu blocks the status menu.
            if (m_currentMenu != null)
                return;

            m_currentMenu = m_subMenu;
            m_subMenu.Show(m_player, true);
        }

        public void ShowTransceiver()
        {
            if (m_currentMenu != null)
                return;

            m_currentMenu = m_subMenu;
            // The same submenu as ShowSubMenu, shown with false. Unlike ShowSubMenu, a second call
            // does not close it.
            m_subMenu.Show(m_player, false);
        }

        public void ShowMissionInfo()
        {
            if (m_currentMenu != null)
                return;

            m_currentMenu = m_subMenu;
            m_subMenu.Show(m_player, true);
        }

        public void ShowMissionReport()
        {
            // Goes through OpenMenu, so the report replaces any open menu.
            OpenMenu(m_missionReport);
        }

        public void ShowCutscene(Cutscenes i_cutscene)
        {
            // A cutscene also replaces whatever menu is open.
            if (m_currentMenu != null && m_currentMenu != m_cutsceneMenu)
                m_currentMenu.Close();

            m_currentMenu = m_cutsceneMenu;
            m_cutsceneMenu.Show(m_player, i_cutscene);
        }

        public bool IsWatchingCutscene()
        {
            return m_currentMenu == m_cutsceneMenu;
        }

        /// <summary>
        /// The first talk to an NPC, and NPCs without a menu of their own, open the talk menu
        /// (with the NPC's tutorial line the first time); otherwise the NPC's own menu opens.
        /// </summary>
        public void ShowNPC(ITalkableCharacter i_npc, bool i_bFirstTime)
        {
            if (i_npc == null || m_currentMenu != null)
                return;

            int iType = (int)i_npc.NpcType;
            // A type outside the array is treated like an NPC without a menu.
            NPCMenu npcMenu = (iType >= 0 && iType < m_npcMenus.Length) ? m_npcMenus[iType] : null;

            if (npcMenu == null || i_bFirstTime)
            {
                m_currentMenu = m_talkMenu;
                // The third argument is true only on a first talk to an NPC that has its own menu.
                // A first talk to a talk-only NPC passes false.
                m_talkMenu.Show(m_player, i_npc, i_bFirstTime && npcMenu != null);
            }
            else
            {
                // Linked first, so leaving the idle state tells this NPC the menu is entered.
                npcMenu.LinkedNPC = i_npc;
                m_currentMenu = npcMenu;
                npcMenu.Show(m_player);
            }
        }
        #endregion

        #region Messages
        public void AddMessage(string i_sText, string i_sSubText, SndID i_sound)
        {
            AddMessage("", i_sText, i_sSubText, i_sound);
        }

        /// <summary>
        /// A message with a key already shown only has its time renewed. SndID.Custom plays no
        /// sound.
        /// </summary>
        public void AddMessage(string i_sKey, string i_sText, string i_sSubText, SndID i_sound)
        {
            // With an empty key the search is skipped, so every keyless message is added.
            if (i_sKey != "")
            {
                foreach (Message message in m_messages)
                {
                    if (message.Key == i_sKey)
                    {
                        message.Timer = MESSAGE_DURATION;
                        // Returning here also skips the sound, so renewing a message is silent.
                        return;
                    }
                }
            }

            Message newMessage = new Message();
            newMessage.Key = i_sKey;
            newMessage.Text = i_sText;
            newMessage.SubText = i_sSubText;
            newMessage.Timer = MESSAGE_DURATION;
            m_messages.Add(newMessage);

            if (i_sound != SndID.Custom)
                AudioManager.Singleton.PlaySound((int)i_sound);
        }

        public void EnterDoor(string i_sDoorName)
        {
            m_sDoorName = i_sDoorName;
            // An empty name is never drawn, even while this timer runs.
            m_fDoorTimer = DOOR_DURATION;
        }

        public void StartBackToCampCountDown(float i_fCountDown)
        {
            m_fBackToCampTimer = i_fCountDown;
        }

        public void ActiveReloadRestart()
        {
            // Hides the previous result at once.
            m_fActiveReloadTimer = 0.0f;
        }

        public void ActiveReloadDone(ActiveReloadZone i_zone)
        {
            m_activeReloadZone = i_zone;
            m_fActiveReloadTimer = ACTIVE_RELOAD_DURATION;
        }
        #endregion

        #region Tick and Render
        public override void Tick(float i_fDeltaTime)
        {
            base.Tick(i_fDeltaTime);

            if (m_currentMenu != null)
            {
                // A menu that went back to its idle state is closed on the next frame, so the
                // press that closed it stays the menu's (the player does not act on it).
                if (m_currentMenu.GoBack())
                {
                    m_currentMenu = null;
                    // That frame the menu gets no Tick.
                    base.Paused = false;
                }
                else
                    m_currentMenu.Tick(m_player, i_fDeltaTime);
            }

            foreach (SpeechBubble bubble in m_speechBubbles)
            {
                if (bubble != null)
                    bubble.Tick(i_fDeltaTime);
            }

            // Walking backwards lets RemoveAt drop entries without skipping the next one.
            for (int i = m_messages.Count - 1; i >= 0; i--)
            {
                m_messages[i].Timer -= i_fDeltaTime;
                if (m_messages[i].Timer <= 0.0f)
                    m_messages.RemoveAt(i);
            }

            if (m_fBackToCampTimer > 0.0f)
                m_fBackToCampTimer = Math.Max(0.0f, m_fBackToCampTimer - i_fDeltaTime);

            // This timer and the reload timer may go below zero. Render checks them only for being
            // positive.
            if (m_fDoorTimer > 0.0f)
                m_fDoorTimer -= i_fDeltaTime;

            if (m_fActiveReloadTimer > 0.0f)
                m_fActiveReloadTimer -= i_fDeltaTime;

            // The talk prompt is hidden while any menu is open.
            m_prompt.ActiveButtons = (m_bCanTalk && !InMenu) ? MenuButtons.Talk : 0;
        }

        public override void Render()
        {
            base.Render();

            Renderer renderer = Renderer.Singleton;
            int fontID = HUDSubMenu.FONT_ID;

            if (PlayerSpawner.Singleton != null)
            {
                foreach (Player player in PlayerSpawner.Singleton.Players)
                {
                    // The bubbles are indexed by net ID. The flag passed to Render tells the
                    // bubble whether it belongs to this HUD's own player.
                    SpeechBubble bubble = player.PlayerNetID < MAX_PLAYERS ? m_speechBubbles[player.PlayerNetID] : null;
                    if (bubble != null)
                    {
                        bubble.SetPosition(player.PositionGameView, Rectangle.Empty);
                        bubble.Render(player == m_player, 0.0f);
                    }
                }
            }

            // A subtext takes its own line under its text, e.g. a first message with subtext then
            // a second message: lines at y = 24, 36 and 48.
            Vector2 vMessagePos = MESSAGE_POS;
            foreach (Message message in m_messages)
            {
                renderer.DrawText(fontID, vMessagePos, message.Text, HUDSubMenu.TEXT_COLOR);
                vMessagePos += MESSAGE_OFFSET;
                if (message.SubText != "")
                {
                    renderer.DrawText(fontID, vMessagePos, message.SubText, HUDSubMenu.TEXT_COLOR_GREYED);
                    vMessagePos += MESSAGE_OFFSET;
                }
            }

            // The door name takes priority over the waiting text.
            if (m_fDoorTimer > 0.0f && m_sDoorName != "")
                renderer.DrawTextAligned(fontID, CENTER_TEXT_POS, m_sDoorName, HUDSubMenu.TEXT_COLOR, Renderer.Alignement.Centered);
            else if (m_bWaiting)
                renderer.DrawTextAligned(fontID, CENTER_TEXT_POS, LocUtils.GetText(LocID.netWaitingForPlayers), HUDSubMenu.TEXT_COLOR, Renderer.Alignement.Centered);

            // The seconds are rounded up, e.g. 2.3 left shows 3.
            if (m_fBackToCampTimer > 0.0f)
                renderer.DrawTextAligned(fontID, COUNTDOWN_POS, string.Format(LocUtils.GetText(LocID.mnuBackToCampTimer), (int)Math.Ceiling(m_fBackToCampTimer)), HUDSubMenu.TEXT_COLOR_YELLOW, Renderer.Alignement.Centered);

            if (m_player != null && m_player.Weapon.Reloading)
            {
                // The reload's progress over its active reload zones (percent of the bar); after a
                // missed press the zones are gone, as further presses are ignored.
                Gun gun = m_player.Weapon;
                // The bar is centred on the player and drawn 60 above them, 4 pixels high. For a
                // player at (200, 150) it is (180, 90, 40, 4).
                Rectangle bar = new Rectangle((int)m_player.PositionGameView.X - RELOAD_BAR_WIDTH / 2, (int)(m_player.PositionGameView.Y - MESSAGE_OFFSET.Y * 5), RELOAD_BAR_WIDTH, 4);
                renderer.DrawBox(bar, HUDSubMenu.TEXT_COLOR_GREYED);
                if (!gun.ActiveReloadFailed)
                {
                    // Multiplying before the integer division keeps precision: a yellow zone from
                    // 30 to 55 starts 12 pixels in and is 40 * 25 / 100 = 10 pixels wide.
                    renderer.DrawBox(new Rectangle(bar.X + bar.Width * gun.YellowZoneStart / 100, bar.Y, bar.Width * (gun.YellowZoneEnd - gun.YellowZoneStart) / 100, bar.Height), HUDSubMenu.TEXT_COLOR_YELLOW);
                    renderer.DrawBox(new Rectangle(bar.X + bar.Width * gun.GreenZoneStart / 100, bar.Y, bar.Width * (gun.GreenZoneEnd - gun.GreenZoneStart) / 100, bar.Height), HUDSubMenu.TEXT_COLOR_GREEN);
                }
                // Here the progress is multiplied by the width with no division by 100, so it is
                // taken as a 0 to 1 fraction, unlike the zone bounds. The marker is one pixel wide
                // and extends a pixel above and below the bar.
                renderer.DrawBox(new Rectangle(bar.X + (int)(bar.Width * gun.GetReloadPercentage()), bar.Y - 1, 1, bar.Height + 2), HUDSubMenu.TEXT_COLOR);
            }

            if (m_fActiveReloadTimer > 0.0f && m_player != null)
            {
                // Green and yellow show in their own colours; any other zone shows in red.
                Color reloadColor = m_activeReloadZone == ActiveReloadZone.Green ? HUDSubMenu.TEXT_COLOR_GREEN : (m_activeReloadZone == ActiveReloadZone.Yellow ? HUDSubMenu.TEXT_COLOR_YELLOW : HUDSubMenu.TEXT_COLOR_RED);
                renderer.DrawTextAligned(fontID, m_player.PositionGameView - MESSAGE_OFFSET * 4, LocUtils.GetText(LocID.mnuReloading), reloadColor, Renderer.Alignement.Centered);
            }

            if (m_currentMenu != null)
                m_currentMenu.Render();
            else
                m_prompt.Render();
        }

        public override void RenderOverDrapes()
        {
            base.RenderOverDrapes();

            if (m_currentMenu != null)
                m_currentMenu.RenderOverDrapes();
        }
        #endregion
    }
}

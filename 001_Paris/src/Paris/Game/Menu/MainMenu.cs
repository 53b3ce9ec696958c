/*
 * Runs the game's main menu as a state machine: a top-level list, social links, help and options,
 * keyboard rebinding, and a paged how-to-play viewer. Init loads the menu layout, fills each
 * selection control with items, and enters the Main state. Each state's constructor shows its
 * controls and takes focus, and its destructor hides them. Accept and Cancel move between states
 * and switch to other contexts. Tick and Render scroll a tiled background under the menu, and a
 * static cache holds the web news and ticker text across instances.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Text;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Paris;
using Paris.Engine;
using Paris.Engine.Context;
using Paris.Engine.Graphics;
using Paris.Engine.Menu;
using Paris.Engine.Menu.Control;
using Paris.Engine.Save;
using Paris.Engine.System;
using Paris.Engine.System.Localisation;
using Paris.Game.Controller;
using Paris.Game.Data;
using Paris.Game.HUD;
using Paris.Game.HUD.SubMenu;
using Paris.Game.Menu.Control;
using Paris.Menu;
using Paris.System.FSM;
using Paris.System.Input;
using MKMenuControl = Paris.Game.Menu.Control;
using Audio = Paris.Engine.Audio;
using Paris.Engine.System.Input;

namespace Paris.Game.Menu
{
    /// <summary>
    /// Owns every sub-screen of the main menu. Each one is an FSM state that shows its own
    /// controls, so only one selection control normally has focus at a time.
    /// </summary>
    public class MainMenu : MenuBase
    {
        /// <summary>
        /// Localisation ids for the main entries. Their order must match MenuSelection and
        /// ms_menuLockState, because Init indexes all three with the same loop counter.
        /// </summary>
        private static readonly int[] MAINMENU_SELECTION = new int[]{
		2571,
		2573, 
		901,
		903,
		 3466,
		 905
	};

        /// <summary>
        /// Values are the indices of the main selection items, and Accept casts the current
        /// selection straight to this enum. Leaderboards (index 2) is hidden in Init and Accept has
        /// no case for it.
        /// </summary>
        public enum MenuSelection
        {
            Play = 0,
            Social,
            Leaderboards,
            HelpOptions,
            Credits,
            Exit,
            Count
        };

        /// <summary>
        /// Values are the indices of the help-and-options items in the order Init adds them:
        /// HowToPlay 0, Language 1, DisplayMode 2, MusicVolume 3, SFXVolume 4, KeyboardMapping 5,
        /// FaceToFace 6. Adding items in another order breaks the casts in StateHelpAndOptions.
        /// </summary>
        private enum Options
        {
            HowToPlay = 0,
            Language,
            DisplayMode,
            MusicVolume,
            SFXVolume,
            KeyboardMapping,
            FaceToFace,
            Count
        };

        /// <summary>
        /// The byte value of each state is the id passed to the FSM, so this order must match the
        /// order of the AddState calls in AddStates.
        /// </summary>
        protected enum States
        {
            Main = 0,
            HelpAndOptions,
            KeyboardMapping,
            KeyboardMappingChangeKey,
            Social,
            SocialWait,
            HowToPlay,
            HowToPlayPage,
            Count,
            Custom = Count

        };

        /// <summary>
        /// Base address for the web news and ticker requests, used when the content manager is not
        /// in raw data mode.
        /// </summary>
        private static readonly string MKDOTCOM = WebServices.URL;
        /// <summary>
        /// Relative paths of the two text resources fetched by RefreshWebInfo, under either the web
        /// base or the local raw data folder.
        /// </summary>
        private const string WEB_UPDATE_PATH = "WebUpdates/Latest.txt";
        private const string TICKER_UPDATE_PATH = "WebUpdates/Ticker.txt";

        /// <summary>
        /// Content path of the GameMenu layout that holds every named control looked up in Init.
        /// </summary>
        private const string GAME_MENU = @"Menu\Project\MainMenu";

        /// <summary>
        /// Names of controls inside the loaded layout. GetGameObjectByName resolves them and the
        /// results are cast to concrete control types.
        /// </summary>
        private const string MAIN_SELECTION = "MainSelection";
        private const string WEB_UPDATE = "WebUpdate";
        private const string WEB_TICKER = "WebTicker";
        private const string SOCIAL_SELECTION = "SocialMenuSelection";
        private const string HELPANDOPTIONS_SELECTION = "HelpAndOptionsSelection";
        private const string KEYBOARDMAPPING_SELECTION = "KeyboardMappingsSelection";

        #region SOCIAL MEDIA
        //########################################################################
        // SOCIAL MEDIA
        //########################################################################
        private static readonly string[] SOCIAL_MEDIA_NAMES = new string[]{"Facebook","Twitter"};
        /// <summary>
        /// Parallel to SOCIAL_MEDIA_NAMES. Each entry is stored as the matching item's Tag and
        /// later opened by SelectSocial.
        /// </summary>
        private static readonly string[] SOCIAL_MEDIA_LINK = new string[]{"http://www.facebook.com/MelraZo", 
            "https://twitter.com/MelraZo"};
        #endregion

        #region SELECTION
        //########################################################################
        // SELECTION
        //########################################################################
        private static readonly Vector2 OPTIONS_VALUE_OFFSET = new Vector2(200,0);
        /// <summary>
        /// Horizontal offset of the bound-key column in the keyboard mapping list.
        /// OPTIONS_VALUE_OFFSET does the same for option values, but only its X is used for the
        /// option items.
        /// </summary>
        private static readonly Vector2 KEY_VALUE_OFFSET = new Vector2(372, 0);
        #endregion

        /// <summary>
        /// Candidate background textures. The same random index picks the matching entry in
        /// FOREGROUND, so the two arrays must stay the same length and in the same order.
        /// </summary>
        private static readonly string[] BG = new string[]{
                @"Menu\MainMenu\BackgroundEmpress",
                @"Menu\MainMenu\BackgroundKing",
                @"Menu\MainMenu\BackgroundPlayerBot",
                @"Menu\MainMenu\BackgroundPlayertwo",
	};

        private static readonly string[] FOREGROUND = new string[]{
			@"Menu\MainMenu\ForegroundEmpress" , 
			@"Menu\MainMenu\ForegroundKing" , 
			@"Menu\MainMenu\ForegroundPlayerBot" , 
			@"Menu\MainMenu\ForegroundPlayertwo" , 
	};

        /// <summary>
        /// Static so lock states persist across MainMenu instances. Init copies each entry into its
        /// item, and StateMain marks the highlighted entry unlocked while it is highlighted.
        /// </summary>
        private static LockState[] ms_menuLockState = { LockState.Unlocked, LockState.Unlocked, LockState.Unlocked, 
            LockState.Unlocked, LockState.Unlocked, LockState.Unlocked };

        // Texture
        private Texture2D m_bgTxt = null;
        /// <summary>
        /// Loaded at the end of Init, after the global content manager flag is cleared.
        /// </summary>
        private Texture2D m_fgTxt = null;
        // Effect
        private float m_fBGPos = 0;


        /// <summary>
        /// All of these are resolved by name in Init. Every method after Init assumes they are
        /// non-null.
        /// </summary>
        private MKMenuControl.SelectionMenuControl m_mainSelection = null;
        private MKMenuControl.SelectionMenuControl m_socialSelection = null;
        private MKMenuControl.DialogControl m_webUpdate = null;
        private TickerControl m_webTicker = null;
        private MKMenuControl.SelectionMenuControl m_helpAndOptionsSelection = null;
        private MKMenuControl.SelectionMenuControl m_keyboardMappingSelection = null;

        /// <summary>
        /// Keyboard keys currently bound to cancel, confirm and menu action. They are re-read each
        /// time KeyboardMapping is entered, so a key rebound in ChangeKey takes effect on return.
        /// </summary>
        private Keys m_backButton = Keys.None;
        private Keys m_confirmButton = Keys.None;
        private Keys m_menuActionButton = Keys.None;

        /// <summary>
        /// Assembly version string, drawn at the top of the screen by Render.
        /// </summary>
        private static string ms_version = Assembly.GetExecutingAssembly().GetName().Version.ToString();

        /// <summary>
        /// The web message and ticker text start empty, which makes the first RefreshWebInfo call
        /// fetch them.
        /// </summary>
        private static string ms_webMessage = "";
        private static string ms_tickerMessage = "";
        /// <summary>
        /// Time of the last fetch attempt. RefreshWebInfo fetches again only when more than an hour
        /// has passed or the message is empty.
        /// </summary>
        private static DateTime ms_lastMessageUpdate = DateTime.Now;

        /// <summary>
        /// The how-to-play viewer has two parts: a category list window and a page window. The page
        /// window holds the section title, the page counter and the optional weight table.
        /// </summary>
        private MenuTextureControl m_howToPlayCategory = null;
        private MKMenuControl.SelectionMenuControl m_howToPlayCatSelection;
        private MenuTextureControl m_howToPlayMainWnd = null;
        private MenuTextControl m_howToPlaySectionName = null;
        /// <summary>
        /// Page counter. Its Format is built in Init and its Value is the 1-based page number.
        /// </summary>
        private FloatTextControl m_howToPlayPage = null;
        /// <summary>
        /// The weight table and the nine min/max fields below are shown only on the encumbrance
        /// pages. Init fills them from PlayerSettings.WEIGHTINFO.
        /// </summary>
        private MenuTextureControl m_howToPlayWeightTable = null;
        private FloatTextControl m_htpVFMin = null;
        private FloatTextControl m_htpVFMax = null;
        private FloatTextControl m_htpFMin = null;
        private FloatTextControl m_htpFMax = null;
        private FloatTextControl m_htpMMin = null;
        private FloatTextControl m_htpMMax = null;
        private FloatTextControl m_htpSMin = null;
        private FloatTextControl m_htpSMax = null;
        private FloatTextControl m_htpVSMin = null;
        private DialogControl m_htpP4Desc1 = null;
        private DialogControl m_htpP4Desc2 = null;
        private DialogControl m_htpP4Desc3 = null;

        private const string HOWTOPLAY_CATEGORY = @"HowToPlayCategoryWnd";
        private const string HOWTOPLAY_CATEGORY_SEL = @"HTPCatSelection";
        private const string HOWTOPLAY_MAINWINDOW = @"HowToPlayWnd";
        private const string HOWTOPLAY_MAINSECTION_NAME = @"HTPSection";
        private const string HOWTOPLAY_MAINPAGE = @"HTPPage";

        private const string HOWTOPLAY_WEIGHTTABLE = @"WeightTable";
        private const string HOWTOPLAY_WTVFMIN = "VFMin";
        private const string HOWTOPLAY_WTVFMAX = "VFMax";
        private const string HOWTOPLAY_WTFMIN = "FMin";
        private const string HOWTOPLAY_WTFMAX = "FMax";
        private const string HOWTOPLAY_WTMMIN = "MMin";
        private const string HOWTOPLAY_WTMMAX = "MMax";
        private const string HOWTOPLAY_WTSMIN = "SMin";
        private const string HOWTOPLAY_WTSMAX = "SMax";
        private const string HOWTOPLAY_WTVSMIN = "VSMin";

        private const string HOTTOPLAY_P4DESC1 = @"p4Desc1";
        private const string HOTTOPLAY_P4DESC2 = @"p4Desc2";
        private const string HOTTOPLAY_P4DESC3 = @"p4Desc3";


        /// <summary>
        /// Zero-based first page of each how-to-play category, parallel to HTP_CATEFORY_NAMES (16
        /// entries each). The values must stay ascending because ShowHowToPlayPage keeps the last
        /// category that starts at or before the current page.
        /// </summary>
        private static readonly int[] HTP_CATEFORIES = new int[]{
            0,2,5,10,11,13,15,16,17,19,22,24,26,27,29,31
        };

        private static readonly LocID[] HTP_CATEFORY_NAMES = new LocID[]{
            LocID.mnuActions,
            LocID.mnuMoreActions,
            LocID.htpP6Camp,
            LocID.mnuMissions,
            LocID.mnuMissionRules,
            LocID.mnuMissionTypes,
            LocID.mnuMilitaryRanks,
            LocID.mnuItems,
            LocID.mnuCrafting,
            LocID.mnuWeaponAttributes,
            LocID.mnuElementalAttributes,
            LocID.mnuAmmunitionType,
            LocID.mnuBodyArmor,
            LocID.mnuSkills,
            LocID.mnuEquipmentLoad,
            LocID.mnuMultiplayer
        };

        /// <summary>
        /// Number of how-to-play pages. The layout must contain groups named Page1 to Page33, and
        /// the page arrows wrap inside 0..32.
        /// </summary>
        private const int HTP_MAX_PAGE = 33;
        private GroupControl[] m_htpPage = new GroupControl[HTP_MAX_PAGE];
        /// <summary>
        /// Zero-based index of the page being shown. It is kept when leaving the page view for the
        /// category list, and reset when the list is entered from help and options.
        /// </summary>
        private int m_iCurrentPage = 0;

        /// <summary>
        /// Last input button type read from the controller. Tick compares it each frame to detect a
        /// change of input device.
        /// </summary>
        private GamePadButtonType m_currentButtonType = 0;

        /// <summary>
        /// Starts with only Cancel and Confirm active. The keyboard mapping and how-to-play states
        /// change ActiveButtons while they run.
        /// </summary>
        public MainMenu() : base( MenuButtons.Cancel | MenuButtons.Confirm, "")
        {
        }

        /// <summary>
        /// Exposes the shared static array itself, so writes through this property change the state
        /// the next Init reads.
        /// </summary>
        public static LockState[] MenuLockStates
        {
            get { return ms_menuLockState; }
        }

        public override Color ClearColor
        {
            get
            {
                // Transparent, so the clear leaves the screen to the tiled background that Render
                // draws.
                return Color.Transparent;
            }
        }

        /// <summary>
        /// Builds the whole menu once. It loads the layout, resolves controls by name, fills every
        /// selection list, reads the web text and picks random art. It ends in the Main state with
        /// labels refreshed for the current language and input device.
        /// </summary>
        public override void Init()
        {
            ContextManager l_context = ContextManager.Singleton;

            // Stays set while the layout and its controls load, and is cleared at the end before
            // the background textures load.
            l_context.UseGlobalContentManager = true;

            m_menu = l_context.LoadContent<GameMenu>(GAME_MENU);

            // Runs after m_menu is assigned, since the base setup works on the loaded menu.
            base.Init();

            // If no player exists yet, Ctrl stays null and Tick picks up the first player's
            // controller later.
            if (PlayerManager.Singleton.Players.Count > 0)
                m_menu.Ctrl = PlayerManager.Singleton.Players[0].Controller;

            // Labels the extra action button, which is only active in the keyboard mapping state,
            // where it resets bindings to defaults.
            m_buttonDisplay.SetLocID(MenuButtons.MenuActionX, LocID.mnuResetToDefault);

            m_mainSelection = (MKMenuControl.SelectionMenuControl)m_menu.GetGameObjectByName(MAIN_SELECTION);

            // One item per MenuSelection value. Each one takes its text from MAINMENU_SELECTION
            // and its lock state from ms_menuLockState at the same index.
            for (int i = 0; i < (int)MenuSelection.Count; ++i)
            {
                LockStateSelectionItem selection = new LockStateSelectionItem(
                    (LocID) MAINMENU_SELECTION[i],
                    FontData.FontType.SmallSharpKnife,
                    HUDSubMenu.TEXT_COLOR_GREEN, Color.White, Color.Gray,Paris.Menu.TextCase.Uppercase);

                selection.State = ms_menuLockState[ i ];

                selection.IconOffset = new Vector2( 12, 9 );

                m_mainSelection.Add(selection);
            }

            // Hides Leaderboards. Its index stays reserved, so the selection values still match
            // MenuSelection.
            m_mainSelection.Items[2].Hidden = true;

            m_webUpdate = (DialogControl)m_menu.GetGameObjectByName(WEB_UPDATE);
            m_webTicker = (TickerControl)m_menu.GetGameObjectByName(WEB_TICKER);


            m_socialSelection = (SelectionMenuControl)m_menu.GetGameObjectByName(SOCIAL_SELECTION);
            m_socialSelection.Visible = false;

            // Math.Min keeps the loop inside both arrays if their lengths ever differ.
            for (int i = 0; i < Math.Min(SOCIAL_MEDIA_NAMES.Length, SOCIAL_MEDIA_LINK.Length); i++)
            {
                TextSelectionItem itemSelection = new TextSelectionItem(SOCIAL_MEDIA_NAMES[i],
                    (int)FontData.FontType.SmallSharpKnife, HUDSubMenu.TEXT_COLOR_GREEN, Color.White, Color.White);
                // The item keeps its link in Tag, and SelectSocial reads it back when the entry is
                // chosen.
                itemSelection.Tag = SOCIAL_MEDIA_LINK[i];
                itemSelection.SelectCallback = SelectSocial;

                m_socialSelection.Items.Add(itemSelection);
            }

            m_keyboardMappingSelection = (SelectionMenuControl)m_menu.GetGameObjectByName(KEYBOARDMAPPING_SELECTION);
            m_keyboardMappingSelection.Visible = false;

            // One row per rebindable game key, starting at BaseGameKeys.Up. UpdateKeyMappings
            // fills in the bound key text each time the mapping screen opens.
            for (int i = (int)BaseGameKeys.Up; i < (int)GameKeysData.GameKeys.Count; i++)
            {
                m_keyboardMappingSelection.Add(new StringValueSelectionItem(GameKeysData.KEY_LOC_IDS[i],
                    (int)FontData.FontType.SmallSharpKnife,
                    KEY_VALUE_OFFSET, HUDSubMenu.TEXT_COLOR_GREEN, Color.White, Color.Gray));
            }

            // Items are added in exactly the order of the Options enum. The index casts in
            // StateHelpAndOptions rely on that order.
            m_helpAndOptionsSelection = (SelectionMenuControl)m_menu.GetGameObjectByName(HELPANDOPTIONS_SELECTION);
            m_helpAndOptionsSelection.Visible = false;

            m_helpAndOptionsSelection.Add(new TextSelectionItem(LocID.mnuHowToPlay,
                (int)FontData.FontType.SmallSharpKnife,
                HUDSubMenu.TEXT_COLOR_GREEN, Color.White, Color.Gray));
            
            // The option index is the index in LocManager.LanguageList, which StateHelpAndOptions
            // compares with CurrentLanguage.
            OptionSelectionItem selectLanguage = new OptionSelectionItem(LocID.mnuLanguage,
                (int)FontData.FontType.SmallSharpKnife, (int)OPTIONS_VALUE_OFFSET.X, HUDSubMenu.TEXT_COLOR_GREEN, Color.White, Color.Gray);
            selectLanguage.ShowArrows = false;
            selectLanguage.AlignOptions = Renderer.Alignement.Centered;
            m_helpAndOptionsSelection.Add(selectLanguage);
            
            foreach (LocManager.LanguageInfo languageInfo in LocManager.Singleton.LanguageList)
                selectLanguage.AddOption(languageInfo.LanguageName);

            // Option 0 is windowed and option 1 is fullscreen, matching the Fullscreen ? 1 : 0
            // mapping used elsewhere.
            OptionSelectionItem selectionDisplayMode = new OptionSelectionItem(LocID.mnuDisplayMode, (int)FontData.FontType.SmallSharpKnife, (int)OPTIONS_VALUE_OFFSET.X, HUDSubMenu.TEXT_COLOR_GREEN, Color.White, Color.Gray);
            selectionDisplayMode.ShowArrows = false;
            selectionDisplayMode.AlignOptions = Renderer.Alignement.Centered;
            m_helpAndOptionsSelection.Add(selectionDisplayMode);
            selectionDisplayMode.AddOption(LocID.mnuWindowed);
            selectionDisplayMode.AddOption(LocID.mnuFullscreen);

            // Both volume items show an integer percent from 0 to 100. StateHelpAndOptions
            // converts them to and from the 0..1 audio volumes.
            m_helpAndOptionsSelection.Add(new FloatValueSelectionItem(LocID.mnuMusicVolume,
                (int)FontData.FontType.SmallSharpKnife, OPTIONS_VALUE_OFFSET, "{0}%", 
                HUDSubMenu.TEXT_COLOR_GREEN, Color.White, Color.Gray));
            m_helpAndOptionsSelection.Add(new FloatValueSelectionItem(LocID.mnuSndVolume,
                (int)FontData.FontType.SmallSharpKnife, OPTIONS_VALUE_OFFSET, "{0}%",
                HUDSubMenu.TEXT_COLOR_GREEN, Color.White, Color.Gray));
            m_helpAndOptionsSelection.Add(new TextSelectionItem(LocID.mnuKeyboardMapping,
                (int)FontData.FontType.SmallSharpKnife,
                HUDSubMenu.TEXT_COLOR_GREEN, Color.White, Color.Gray));

            // Option 0 means off and option 1 means on, matching TwoPlayerFaceToFaceMode in
            // StateHelpAndOptions. The item is hidden further down.
            OptionSelectionItem faceToFaceSelection = new OptionSelectionItem(LocID.mnuFaceToFace, (int)FontData.FontType.
                SmallSharpKnife, (int)OPTIONS_VALUE_OFFSET.X, HUDSubMenu.TEXT_COLOR_GREEN, Color.White, Color.Gray);
            faceToFaceSelection.ShowArrows = false;
            faceToFaceSelection.AlignOptions = Renderer.Alignement.Centered;
            m_helpAndOptionsSelection.Add(faceToFaceSelection);
            faceToFaceSelection.AddOption(LocID.mnuNo);
            faceToFaceSelection.AddOption(LocID.mnuYes);

			// Needs m_webUpdate and m_webTicker, which are resolved above.
			RefreshWebInfo();
			
            m_howToPlayCategory = (MenuTextureControl)m_menu.GetGameObjectByName(HOWTOPLAY_CATEGORY);
            m_howToPlayCategory.Visible = false;

            m_howToPlayCatSelection = ((SelectionMenuControl)m_menu.GetGameObjectByName(HOWTOPLAY_CATEGORY_SEL));

            m_howToPlayMainWnd = (MenuTextureControl)m_menu.GetGameObjectByName(HOWTOPLAY_MAINWINDOW);
            m_howToPlaySectionName = (MenuTextControl)m_menu.GetGameObjectByName(HOWTOPLAY_MAINSECTION_NAME);
            m_howToPlayPage = (FloatTextControl)m_menu.GetGameObjectByName(HOWTOPLAY_MAINPAGE);
            // The counter format is a localised prefix followed by a slash and the fixed total of
            // HTP_MAX_PAGE pages.
            m_howToPlayPage.Format = LocManager.Singleton.GetString(3811) 
                + @" |[7F7F7F]/ " + HTP_MAX_PAGE.ToString();
            m_howToPlayWeightTable = (MenuTextureControl)m_menu.GetGameObjectByName(HOWTOPLAY_WEIGHTTABLE);
            m_htpVFMin = (FloatTextControl)m_menu.GetGameObjectByName(HOWTOPLAY_WTVFMIN);
            m_htpVFMax = (FloatTextControl)m_menu.GetGameObjectByName(HOWTOPLAY_WTVFMAX);
            // Each band's minimum is the previous band's maximum plus 0.1. For example, if
            // WEIGHTINFO[1] were 20, FMax of the band below shows 20 and FMin shows 20.1. The last
            // band has no maximum.
            m_htpVFMin.Value = PlayerSettings.WEIGHTINFO[0].m_fWeightReq;
            m_htpVFMax.Value = PlayerSettings.WEIGHTINFO[1].m_fWeightReq;
            m_htpFMin = (FloatTextControl)m_menu.GetGameObjectByName(HOWTOPLAY_WTFMIN);
            m_htpFMax = (FloatTextControl)m_menu.GetGameObjectByName(HOWTOPLAY_WTFMAX);
            m_htpFMin.Value = PlayerSettings.WEIGHTINFO[1].m_fWeightReq + 0.1f;
            m_htpFMax.Value = PlayerSettings.WEIGHTINFO[2].m_fWeightReq;
            m_htpMMin = (FloatTextControl)m_menu.GetGameObjectByName(HOWTOPLAY_WTMMIN);
            m_htpMMax = (FloatTextControl)m_menu.GetGameObjectByName(HOWTOPLAY_WTMMAX);
            m_htpMMin.Value = PlayerSettings.WEIGHTINFO[2].m_fWeightReq + 0.1f;
            m_htpMMax.Value = PlayerSettings.WEIGHTINFO[3].m_fWeightReq;
            m_htpSMin = (FloatTextControl)m_menu.GetGameObjectByName(HOWTOPLAY_WTSMIN);
            m_htpSMax = (FloatTextControl)m_menu.GetGameObjectByName(HOWTOPLAY_WTSMAX);
            m_htpSMin.Value = PlayerSettings.WEIGHTINFO[3].m_fWeightReq + 0.1f;
            m_htpSMax.Value = PlayerSettings.WEIGHTINFO[4].m_fWeightReq;
            m_htpVSMin = (FloatTextControl)m_menu.GetGameObjectByName(HOWTOPLAY_WTVSMIN);
            m_htpVSMin.Value = PlayerSettings.WEIGHTINFO[4].m_fWeightReq + 0.1f;

            // Page i is the group named Page(i+1), so index 0 finds Page1. Every page starts
            // hidden until ShowHowToPlayPage shows one.
            for (int i = 0; i < HTP_MAX_PAGE; ++i)
            {
                m_htpPage[i] = (GroupControl)m_menu.GetGameObjectByName(
                    @"Page" + (i + 1).ToString());
                m_htpPage[i].Visible = false;
            }

            m_htpP4Desc1 = (DialogControl)m_menu.GetGameObjectByName(HOTTOPLAY_P4DESC1);
            m_htpP4Desc2 = (DialogControl)m_menu.GetGameObjectByName(HOTTOPLAY_P4DESC2);
            m_htpP4Desc3 = (DialogControl)m_menu.GetGameObjectByName(HOTTOPLAY_P4DESC3);

            // Each category item carries its first page index, and the list order matches
            // HTP_CATEFORIES, so a selection index maps straight to a start page.
            for (int i = 0; i < HTP_CATEFORY_NAMES.Length; ++i)
            {
                m_howToPlayCatSelection.Items.Add(new HowToPlayCategoryItem(
                    HTP_CATEFORY_NAMES[i], HTP_CATEFORIES[i]));
            }
            // Relayout after all category items are added.
            m_howToPlayCatSelection.RefreshPositioning();

            l_context.UseGlobalContentManager = false;

            // Entering Main runs its constructor, which gives focus to the main selection and
            // starts the theme music.
            m_fsm.SetState((byte)States.Main);
            
            // Hides FaceToFace (Options index 6) and relayouts after the hide, so the hidden row
            // takes no space.
            m_helpAndOptionsSelection.Items[6].Hidden = true;
            m_helpAndOptionsSelection.RefreshPositioning();
            m_mainSelection.RefreshPositioning();
            m_socialSelection.RefreshPositioning();

            // One index picks both a background and its matching foreground.
            int l_iRandomIndex = ParisMath.GetRandom(0, BG.Length - 1);
            m_bgTxt = l_context.LoadContent<Texture2D>(BG[l_iRandomIndex]);
            m_fgTxt = l_context.LoadContent<Texture2D>(FOREGROUND[l_iRandomIndex]);

			// Runs last, because it walks the pages and the how-to-play controls resolved above.
			RefreshTextLabels();
        }

        /// <summary>
        /// The order of the AddState calls gives each state its byte id and must follow the States
        /// enum from Main to HowToPlayPage.
        /// </summary>
        protected override void AddStates()
        {
            base.AddStates();

            m_fsm.AddState(new FSM.State(StateMain)); // Main
            m_fsm.AddState(new FSM.State(StateHelpAndOptions)); // Help and options
            m_fsm.AddState(new FSM.State(StateKeyboardMapping)); // Keyboard mapping
            m_fsm.AddState(new FSM.State(StateKeyboardMappingChangeKey)); // Keyboard change key
            m_fsm.AddState(new FSM.State(StateSocial));
            m_fsm.AddState(new FSM.State(StateSocialWait));
            m_fsm.AddState(new FSM.State(StateHowToPlay)); 
            m_fsm.AddState(new FSM.State(StateHowToPlayPage)); 
        }

        /// <summary>
        /// Selection callback for the social items. It opens the link stored in the item's Tag
        /// through the shell, which hands it to the system's default handler.
        /// </summary>
        private void SelectSocial(SelectionItem i_selectedItem)
        {
            Process.Start(new ProcessStartInfo(i_selectedItem.Tag.ToString()) { UseShellExecute = true });

            // SocialWait keeps the list visible and returns to Social on its next tick, which runs
            // Social's constructor again and takes focus back.
            m_fsm.ChangeState((byte)States.SocialWait);
        }

        /// <summary>
        /// Refreshes the static web text cache at most once an hour, then pushes the cached text
        /// into the news dialog and the ticker.
        /// </summary>
        private void RefreshWebInfo()
        {
            TimeSpan l_timeDifference = DateTime.Now - ms_lastMessageUpdate;

            // Fetches when nothing is cached yet or the last attempt is over an hour old.
            // Otherwise the cached text is reused, even by a new MainMenu instance.
            if (ms_webMessage.Length == 0 || l_timeDifference.TotalHours > 1)
            {
                string l_webLink = MKDOTCOM;

                try
                {
                    // In raw data mode the same two files are read from a RawData folder beside
                    // the raw data path, turned into a file URL with forward slashes.
                    if (ParisContentManager.RawDataMode)
                    {
                        l_webLink = "file:///" + Path.GetFullPath(ParisContentManager.RawDataPath + @"\..\RawData\").Replace(@"\", @"/");

                        ms_webMessage = WebServices.GetFileRequest(l_webLink, WEB_UPDATE_PATH);
                        ms_tickerMessage = WebServices.GetFileRequest(l_webLink, TICKER_UPDATE_PATH);
                    }
                    else
                    {
                        ms_webMessage = WebServices.GetRequest(l_webLink, WEB_UPDATE_PATH);
                        ms_tickerMessage = WebServices.GetRequest(l_webLink, TICKER_UPDATE_PATH);
                    }
                }
                catch (Exception)
                {

                }

                // Runs even after a failed fetch, which is swallowed by the catch above, so the
                // old or empty text is kept. An empty message still forces another attempt on the
                // next call.
                ms_lastMessageUpdate = DateTime.Now;
            }

            // Plays the message and jumps to the end of its block, so the whole text shows at
            // once.
            m_webUpdate.Dlg.Play(ms_webMessage, null);
            m_webUpdate.Dlg.GoToEndOfBlock();

            // Cleared every call so the ticker items always mirror the cached text. An empty
            // ticker message leaves the ticker with no items.
            m_webTicker.Items.Clear();
            if (ms_tickerMessage.Length > 0)
            {
                // One ticker item per line of the ticker text.
                String[] l_categories = ms_tickerMessage.Split('\n');

                foreach (String l_category in l_categories)
                    m_webTicker.Items.Add(l_category);
            }
        }

        /// <summary>
        /// Refreshes text that depends on language or input device. It covers the moving-camera
        /// description on the how-to-play pages, every category name, and the weight table fields.
        /// </summary>
        public void RefreshTextLabels()
        {
            // Walks the direct children of every page group and replays only the dialog whose text
            // id is the moving-camera description.
            for (int i = 0; i < m_htpPage.Length; ++i)
            {
                GroupControl l_groupControl = m_htpPage[i];

                for (int j = 0; j < l_groupControl.Child.Count; ++j)
                {
                    DialogControl l_dialogControl = l_groupControl.Child[j] as DialogControl;

                    // This is not good because I'm using a hardcoded value
                    if (l_dialogControl != null && l_dialogControl.Text == LocID.htpP5MovingCameraDesc)
                    {
                        l_dialogControl.Dlg.Play(LocManager.Singleton.GetString(3686), null);
                        l_dialogControl.Dlg.GoToEndOfBlock();
                    }
                }
            }

            // Items that are not HowToPlayCategoryItem are skipped by the as-cast and null check.
            foreach (var item in m_howToPlayCatSelection.Items)
            {
                HowToPlayCategoryItem htpItem = item as HowToPlayCategoryItem;

                if (htpItem != null)
                {
                    htpItem.Refresh();
                }
            }

            // Refreshes the nine weight table fields set in Init.
            m_htpVFMin.Refresh();
            m_htpVFMax.Refresh();
            m_htpFMin.Refresh();
            m_htpFMax.Refresh();
            m_htpMMin.Refresh();
            m_htpMMax.Refresh();
            m_htpSMin.Refresh();
            m_htpSMax.Refresh();
            m_htpVSMin.Refresh();
        }

        /// <summary>
        /// Each frame it first makes sure a controller is bound, then reacts to a change of input
        /// device. It then either jumps to the sound test or runs the normal menu tick and scrolls
        /// the background.
        /// </summary>
        public override void Tick(float i_fDeltaTime)
        {
            // Covers the case where no player existed when Init ran. It binds the first player's
            // controller as soon as one appears.
            if (m_menu.Ctrl == null && PlayerManager.Singleton.Players.Count > 0)
            {
                m_menu.Ctrl = PlayerManager.Singleton.Players[0].Controller;
                m_controller = (PlayerController)m_menu.Ctrl;
            }

            // A button type change means a switch between controller and keyboard, or to another
            // controller, so the labels are refreshed.
            if( m_controller != null )
            {
                GamePadButtonType l_LastStepType = m_currentButtonType;
                m_currentButtonType = m_controller.GetButtonType();

                // If we changed from controller to keyboard, or if the controller changed, we must refresh the info text.
                if (l_LastStepType != m_currentButtonType)
                {
                    RefreshTextLabels();
                }
            }

			// When the controller reports the tribute code, the menu switches to the sound test
			// context and skips the normal tick for this frame.
			if( m_controller != null && m_controller.DidTributeCode() )
			{
				ContextManager.Singleton.SwitchToContext(typeof(SoundTestMenu).AssemblyQualifiedName, 1.0f, Color.Black);
			}
			else
			{
				base.Tick(i_fDeltaTime);
	
				// Scrolls the background up at 30 pixels per second. When it passes a full texture
				// height it wraps back by one height. For example, with a 256-pixel texture, -257
				// becomes -1, so the offset stays between minus one height and zero.
				m_fBGPos -= i_fDeltaTime * 30.0f;
				if (m_fBGPos < -m_bgTxt.Height)
					m_fBGPos += m_bgTxt.Height;
			}
       }

        /// <summary>
        /// Saves settings on exit, after the base teardown, so option changes made in this menu are
        /// stored.
        /// </summary>
        public override void Uninit()
        {
            base.Uninit();
            SaveSystemBase.Singleton.RequestSave(typeof(SettingsSaveGame));
        }

        /// <summary>
        /// Shows only the current page. It shows the weight table on encumbrance pages, updates the
        /// page counter, and sets the section title from the category the page belongs to.
        /// </summary>
        private void ShowHowToPlayPage()
        {
            // Hides every other page, so exactly one page group is visible.
            for (int i = 0; i < HTP_MAX_PAGE; ++i)
                m_htpPage[i].Visible = ( i == m_iCurrentPage );

            // Display Weight Table for Encumberance pages only
            bool onWeightPage = (m_iCurrentPage == 29 || m_iCurrentPage == 30);
            // Pages 29 and 30 are the two pages of the category that starts at 29 and ends before
            // 31.
            m_howToPlayWeightTable.Visible = onWeightPage;

            // "m_iCurrentPage + 1" because Page Start at 1 in Loc File
            m_howToPlayPage.Value = m_iCurrentPage + 1;
            // Keeps the last category whose first page is at or before the current page. For
            // example, page 12 passes the starts 0, 2, 5, 10 and 11 and stops at 13, so the title
            // is HTP_CATEFORY_NAMES[4].
            for (int i = 0; i < HTP_CATEFORY_NAMES.Length; ++i)
            {
                if (m_iCurrentPage >= HTP_CATEFORIES[i])
                {
                    m_howToPlaySectionName.Text = HTP_CATEFORY_NAMES[i];
                    // Orange on a category's first page and greyed on the pages after it. For
                    // example, page 11 is orange and page 12 is greyed.
                    m_howToPlaySectionName.TextColor = m_iCurrentPage == HTP_CATEFORIES[i] ? HUDSubMenu.TEXT_COLOR_ORANGE : HUDSubMenu.TEXT_COLOR_GREYED;
                }
            }
        }

        /// <summary>
        /// Copies each current keyboard binding into its row. The key goes in Tag and its enum name
        /// in Value, and the selection index is used as the key id.
        /// </summary>
        private void UpdateKeyMappings()
        {
            for (int i = 0; i < (int)GameKeysData.GameKeys.Count; i++)
            {
                StringValueSelectionItem item = (StringValueSelectionItem)m_keyboardMappingSelection.Items[i];
                // Reads the binding from the live keyboard config, so rows show a reset or a
                // rebind as soon as this runs again.
                Keys key = InputManager.KeyboardCfg.GetConfigKey((BaseGameKeys)i);
                item.Tag = key;
                item.Value = key.ToString();
            }
        }

        /// <summary>
        /// Base.Accept always runs first. States that act on confirm return true, and every other
        /// case returns the base result.
        /// </summary>
        protected override bool Accept(bool i_bMouseClick)
        {
            bool l_bAccept = base.Accept(i_bMouseClick);

            switch ((States)m_fsm.CurrentState)
            {
                case States.Main:
                    // The selection index is cast to MenuSelection. Leaderboards has no case here
                    // and falls through to the base result.
                    switch ((MenuSelection)m_mainSelection.Selection)
                    {
                        case MenuSelection.Play:
                            ContextManager.Singleton.SwitchToContext(
                                typeof(CharacterSelection).AssemblyQualifiedName,
                                1.0f, Color.Black );
                            // Each context switch uses a one-second fade to black.
                            return true;
                        case MenuSelection.Social:
                            m_fsm.ChangeState((byte)States.Social);
                            return true;
                        case MenuSelection.HelpOptions:
                            m_fsm.ChangeState((byte)States.HelpAndOptions);
                            return true;
                        case MenuSelection.Credits:
                            ContextManager.Singleton.SwitchToContext(
                                typeof(CreditsMenu).AssemblyQualifiedName,
                                1.0f, Color.Black );
                            return true;
                        // Exits the application with the same fade used for the context switches.
                        case MenuSelection.Exit:
                            ContextManager.Singleton.Exit(1.0f, Color.Black);
                            return true;
                    }
                    break;
                case States.HelpAndOptions:
                    // Only HowToPlay and KeyboardMapping open sub-screens. The other options
                    // change their values with left and right and apply them in
                    // StateHelpAndOptions.
                    switch ((Options)m_helpAndOptionsSelection.Selection)
                    {
                        case Options.KeyboardMapping:
                            m_fsm.ChangeState((byte)States.KeyboardMapping);
                            return true;
                        case Options.HowToPlay:
                            m_fsm.ChangeState((byte)States.HowToPlay);
                            return true;
                    }
                    break;
                // Confirming a category opens its first page, which StateHowToPlayPage reads from
                // the current category selection.
                case States.HowToPlay:
                    m_fsm.ChangeState((byte)States.HowToPlayPage);
                    return true;
                case States.KeyboardMapping:
                    // The keyboard's confirm is read by StateKeyboardMapping itself; taking it here
                    // too would go back to ChangeKey as soon as a new confirm key is bound.
                    if (m_menu.Ctrl.GetControllerType() != ParisInputType.Keyboard)
                    {
                        m_fsm.ChangeState((byte)States.KeyboardMappingChangeKey);
                        return true;
                    }

                    break;
            }

            // Returned when the current state has no special confirm handling.
            return l_bAccept;
        }

        /// <summary>
        /// Steps back one screen from the current state. From Main it leaves the menu for the title
        /// screen.
        /// </summary>
        protected override bool Cancel()
        {
            bool l_bCancel = base.Cancel();

            switch ((States)m_fsm.CurrentState)
            {
                // Stops the music without the optional flag before going back to the title screen.
                case States.Main:
                    Audio.AudioManager.Singleton.StopMusic( false );
                    ContextManager.Singleton.SwitchToContext(
                        "2d\\Level\\Scene2d\\TitleScreen",
                        1.0f, Color.Black );
                    return true;
                case States.HelpAndOptions:
                    // Leaving help and options requests a settings save, so changes are stored
                    // before Uninit runs.
                    SaveSystemBase.Singleton.RequestSave(typeof(SettingsSaveGame));                    
                    m_fsm.ChangeState((byte)States.Main);
                    return true;
                // Keyboard input is skipped here because StateKeyboardMapping's Tick handles
                // Escape and the bound back key itself. With other devices this branch does the
                // same steps as that Tick path.
                case States.KeyboardMapping:
                    if (m_menu.Ctrl.GetControllerType() != ParisInputType.Keyboard)
                    {
                        m_keyboardMappingSelection.Visible = false;
                        m_fsm.ChangeState((byte)States.HelpAndOptions);
                        // Called after the state change, matching the keyboard back path in
                        // StateKeyboardMapping.
                        InputManager.Singleton.Reset();
                        return true;
                    }
                    break;
                case States.KeyboardMappingChangeKey:
                    if (m_menu.Ctrl.GetControllerType() != ParisInputType.Keyboard)
                    {
                        m_fsm.ChangeState((byte)States.KeyboardMapping);
                        return true;
                    }
                    break;
                case States.Social:
                    m_fsm.ChangeState((byte)States.Main);
                    return true;
                case States.HowToPlay:
                    m_fsm.ChangeState((byte)States.HelpAndOptions);
                    return true;
                case States.HowToPlayPage:
                    m_fsm.ChangeState((byte)States.HowToPlay);
                    return true;
            }

            // Returned for the keyboard cases above and any state with no special cancel handling.
            return l_bCancel;
        }

        /// <summary>
        /// In the page view, down moves to the next category and jumps to its first page. Focus is
        /// null there, so the category list does not move itself.
        /// </summary>
        protected override void PressedDown()
        {
            base.PressedDown();

            if (m_fsm.IsInState((byte)(States.HowToPlayPage)))
            {
                // The next line reads HTP_CATEFORIES with this selection, so the selection must
                // stay between 0 and 15 for the lookup to hold.
                m_howToPlayCatSelection.Selection++;
                m_iCurrentPage = HTP_CATEFORIES[m_howToPlayCatSelection.Selection];
                ShowHowToPlayPage();
            }
        }

        protected override void PressedUp()
        {
            base.PressedUp();

            if (m_fsm.IsInState((byte)(States.HowToPlayPage)))
            {
                m_howToPlayCatSelection.Selection--;
                m_iCurrentPage = HTP_CATEFORIES[m_howToPlayCatSelection.Selection];
                ShowHowToPlayPage();
            }
        }

        /// <summary>
        /// In the page view, right moves one page forward and wraps from page 32 back to page 0.
        /// </summary>
        protected override void PressedRight()
        {
            base.PressedRight();

            if (m_fsm.IsInState((byte)(States.HowToPlayPage)))
            {
                ++m_iCurrentPage;

                if (m_iCurrentPage >= HTP_MAX_PAGE)
                    m_iCurrentPage = 0;

                ShowHowToPlayPage();

            }
        }

        /// <summary>
        /// In the page view, left moves one page back and wraps from page 0 to page 32.
        /// </summary>
        protected override void PressedLeft()
        {
            base.PressedLeft();

            if (m_fsm.IsInState((byte)(States.HowToPlayPage)))
            {
                --m_iCurrentPage;

                if (m_iCurrentPage < 0)
                    m_iCurrentPage = HTP_MAX_PAGE - 1;

                ShowHowToPlayPage();
            }
        }

        /// <summary>
        /// Draws the scrolling background tiles, the foreground, the menu controls and the version
        /// string.
        /// </summary>
        public override void Render()
        {
            Renderer l_renderer = Renderer.Singleton;

            Vector2 l_pos = new Vector2(0, m_fBGPos);
            // Starts at the current scroll offset, which is zero or negative, and stacks copies of
            // the background downward until they reach the bottom of the screen.
            while (l_pos.Y < Constants.GAME_SCREENSIZE.Y)
            {
                l_renderer.DrawTexture(m_bgTxt, Vector2.Zero, Vector2.Zero, l_pos, Vector2.Zero, Color.White);
                l_pos.Y += m_bgTxt.Height;
            }
            // The foreground is drawn once at the origin, above the background and below the menu
            // controls drawn by base.Render.
            l_renderer.DrawTexture(m_fgTxt, Vector2.Zero, Vector2.Zero, Vector2.Zero, Vector2.Zero, Color.White);

            base.Render();

            // The version text is drawn last so it sits above everything else.
            Renderer.Singleton.DrawTextAligned(0, new Vector2(470, 16), ms_version, Color.White, Renderer.Alignement.Centered);
        }

        /// <summary>
        /// The top-level menu state. It shows the main list with the web news and ticker and starts
        /// the main theme each time the state is entered.
        /// </summary>
        public void StateMain( FSM.StateStep i_stateStep, float i_fDeltaTime )
        {
            switch (i_stateStep)
            {
                case Paris.System.FSM.FSM.StateStep.Constructor:

                    // Focus must move back to the main list on every entry, because the sub-states
                    // move it elsewhere.
                    m_menu.Focus = m_mainSelection;

                    m_mainSelection.Visible = true;
                    m_webUpdate.Visible = true;
                    m_webTicker.Visible = true;
                    // Starts the looping main theme on each entry into Main. Cancel from Main
                    // stops it before going to the title screen.
                    Audio.AudioManager.Singleton.PlayMusic( "00_Main_Theme", true, true );
                    break;
                case Paris.System.FSM.FSM.StateStep.Tick:
                    // Runs every tick and unlocks whichever entry is highlighted. The array is
                    // static, so the change lasts for later MainMenu instances.
                    ms_menuLockState[m_mainSelection.Selection] = LockState.Unlocked;
                    break;

                case Paris.System.FSM.FSM.StateStep.Destructor:
                    m_mainSelection.Visible = false;
                    m_webUpdate.Visible = false;
                    m_webTicker.Visible = false;
                    break;
            }
        }

        /// <summary>
        /// Shows the social list and gives it focus. Choosing an entry calls SelectSocial.
        /// </summary>
        public void StateSocial(FSM.StateStep i_stateStep, float i_fDeltaTime)
        {
            switch (i_stateStep)
            {
                case FSM.StateStep.Constructor:
                    m_menu.Focus = m_socialSelection;
                    m_socialSelection.Visible = true;
                    break;
                case FSM.StateStep.Tick:
                    break;
                case FSM.StateStep.Destructor:
                    m_socialSelection.Visible = false;
                    break;
            }
        }

        /// <summary>
        /// A one-tick stop after a link opens. Its constructor runs after Social's destructor has
        /// hidden the list, so it shows the list again.
        /// </summary>
        public void StateSocialWait(FSM.StateStep i_stateStep, float i_fDeltaTime)
        {
            switch (i_stateStep)
            {
                case FSM.StateStep.Constructor:
                    m_socialSelection.Visible = true;
                    break;
                case FSM.StateStep.Tick:
                    // Returns on the first tick, and Social's constructor restores focus.
                    m_fsm.ChangeState((byte)States.Social);
                    break;
                case FSM.StateStep.Destructor:
                    break;
            }
        }

        /// <summary>
        /// Shows the help and options list. Its constructor loads the current settings into the
        /// items, and its tick applies the edits.
        /// </summary>
        public void StateHelpAndOptions(FSM.StateStep i_stateStep, float i_fDeltaTime)
        {
            switch (i_stateStep)
            {
                // Volumes are stored from 0 to 1 and shown as whole percents, so 0.75 shows as 75.
                // Language and display values are option indices. The how-to-play category window
                // is hidden in case this state is entered from HowToPlay.
                case FSM.StateStep.Constructor:
                    m_howToPlayCategory.Visible = false;

                    m_helpAndOptionsSelection.Visible = true;

                    m_menu.Focus = m_helpAndOptionsSelection;

                    ((FloatValueSelectionItem)m_helpAndOptionsSelection.Items[(int)Options.MusicVolume]).Value = (int) (Audio.AudioManager.Singleton.MusicVolume * 100.0f);
                    ((FloatValueSelectionItem)m_helpAndOptionsSelection.Items[(int)Options.SFXVolume]).Value = (int) (Audio.AudioManager.Singleton.SoundVolume * 100.0f);
                    ((OptionSelectionItem)(m_helpAndOptionsSelection.Items[(int)Options.DisplayMode])).Value = Renderer.Singleton.Fullscreen ? 1 : 0;
                    ((OptionSelectionItem)m_helpAndOptionsSelection.Items[(int)Options.Language]).Value = LocManager.Singleton.CurrentLanguage;
                    ((OptionSelectionItem)m_helpAndOptionsSelection.Items[(int)Options.FaceToFace]).Value = Renderer.Singleton.TwoPlayerFaceToFaceMode ? 1 : 0;
                    break;
                case FSM.StateStep.Tick:
                    // Music volume is written back every tick, whichever row is selected. For
                    // example, 40 becomes 0.4.
                    Audio.AudioManager.Singleton.MusicVolume = ((FloatValueSelectionItem)m_helpAndOptionsSelection.Items[(int)Options.MusicVolume]).Value / 100.0f;

                    // The other options are applied only while their own row is selected.
                    if (m_helpAndOptionsSelection.Selection == (int)Options.SFXVolume)
                    {
                        float l_fValue = ((FloatValueSelectionItem)m_helpAndOptionsSelection.Items[(int)Options.SFXVolume]).Value / 100.0f;

                        // The sound volume is written and the sound played only when the value
                        // really changes, so holding the row still does not replay the sound each
                        // frame. At zero volume no sound is played.
                        if( l_fValue != Audio.AudioManager.Singleton.SoundVolume )
                        {
                            Audio.AudioManager.Singleton.SoundVolume = l_fValue;
                            if (l_fValue > 0.0f)
                            {
                                const int l_iSound = 185;
                                Audio.AudioManager.Singleton.PlaySound(l_iSound);
                                
                            }
                        }
                    }
                    else if (m_helpAndOptionsSelection.Selection == (int)Options.DisplayMode)
                    {
                        // Applies the display mode only when the item reports a change. Otherwise
                        // it copies the renderer's current mode back into the item, so a change
                        // made elsewhere still shows correctly.
                        if (((OptionSelectionItem)m_helpAndOptionsSelection.Items[(int)Options.DisplayMode]).Changed)
                            Renderer.Singleton.Fullscreen = ((OptionSelectionItem)m_helpAndOptionsSelection.Items[(int)Options.DisplayMode]).Value == 1;
                        else
                            ((OptionSelectionItem)m_helpAndOptionsSelection.Items[(int)Options.DisplayMode]).Value = Renderer.Singleton.Fullscreen ? 1 : 0;
                    }
                    else if (m_helpAndOptionsSelection.Selection == (int)Options.Language)
                    {
                        // A language change resets the how-to-play window and refreshes the
                        // language-dependent labels.
                        if (((OptionSelectionItem)m_helpAndOptionsSelection.Items[(int)Options.Language]).Value != LocManager.Singleton.CurrentLanguage)
                        {
                            LocManager.Singleton.CurrentLanguage = ((OptionSelectionItem)m_helpAndOptionsSelection.Items[(int)Options.Language]).Value;
                            m_howToPlayMainWnd.Reset();
                            RefreshTextLabels();
                        }
                    }
                    else if (m_helpAndOptionsSelection.Selection == (int)Options.FaceToFace)
                    {
                        // Written every tick while the row is selected, although the row is hidden
                        // in Init.
                        Renderer.Singleton.TwoPlayerFaceToFaceMode = ((OptionSelectionItem)m_helpAndOptionsSelection.Items[(int)Options.FaceToFace]).Value == 1;
                    }

                    break;

                case FSM.StateStep.Destructor:
                    m_helpAndOptionsSelection.Visible = false;
                    break;
            }
        }

        /// <summary>
        /// The rebinding list. While this state is active it reads Enter, Escape and the bound
        /// confirm, back and menu action keys itself. Accept and Cancel leave keyboard input to
        /// this method.
        /// </summary>
        public void StateKeyboardMapping(FSM.StateStep i_stateStep, float i_fDeltaTime)
        {
            switch (i_stateStep)
            {
                case FSM.StateStep.Constructor:
                    // Enables the extra action button, labeled reset to defaults in Init.
                    ActiveButtons = MenuButtons.MenuActionX | MenuButtons.Cancel | MenuButtons.Confirm;

                    m_keyboardMappingSelection.Visible = true;
                    m_menu.Focus = m_keyboardMappingSelection;
                    UpdateKeyMappings();

                    // Caches the current bindings. Each return from ChangeKey runs this
                    // constructor again, so a newly bound key works at once.
                    m_backButton = InputManager.KeyboardCfg.GetConfigKey((BaseGameKeys)GameKeysData.GameKeys.Cancel);
                    m_confirmButton = InputManager.KeyboardCfg.GetConfigKey((BaseGameKeys)GameKeysData.GameKeys.Confirm);
                    m_menuActionButton = InputManager.KeyboardCfg.GetConfigKey((BaseGameKeys)GameKeysData.GameKeys.MenuAction);
                    break;

                case FSM.StateStep.Tick:
                    // Enter always works as confirm, so a bad binding cannot lock the player out
                    // of rebinding.
                    if (InputManager.Singleton.IsKeyJustPressed(Keys.Enter) ||
                        (m_confirmButton != Keys.None && InputManager.Singleton.IsKeyJustPressed(m_confirmButton)))
                    {
                        m_fsm.ChangeState((byte)States.KeyboardMappingChangeKey);
                    }
                    else if ((m_menuActionButton != Keys.None && InputManager.Singleton.IsKeyJustPressed(m_menuActionButton))
                        || (m_menu.Ctrl.GetControllerType() != ParisInputType.Keyboard && ((PlayerController)m_menu.Ctrl).PressedFilter()))
                    {
                        // Resets all keyboard bindings to defaults and redraws the rows at once.
                        InputManager.KeyboardCfg.Reset();
                        UpdateKeyMappings();
                    }
                    else if (InputManager.Singleton.IsKeyJustPressed(Keys.Escape) ||
                        (m_backButton != Keys.None && InputManager.Singleton.IsKeyJustPressed(m_backButton)))
                    {
                        // Escape always works as back, matching the non-keyboard back path in
                        // Cancel.
                        m_keyboardMappingSelection.Visible = false;
                        m_fsm.ChangeState((byte)States.HelpAndOptions);
                        InputManager.Singleton.Reset();
                    }
                    else if (m_controller.GetControllerType() != ParisInputType.Keyboard)
                    {
                        // With a non-keyboard controller, the configured menu up and down keys
                        // move the list directly.
                        if (InputManager.Singleton.IsKeyJustPressed(PlayerController.Config.MenuUp))
                            m_keyboardMappingSelection.PressedUp();
                        else if (InputManager.Singleton.IsKeyJustPressed(PlayerController.Config.MenuDown))
                            m_keyboardMappingSelection.PressedDown();
                    }
                    break;

                case FSM.StateStep.Destructor:
                        // Restores the default buttons that were replaced when the state was
                        // entered.
                        ActiveButtons = MenuButtons.Cancel | MenuButtons.Confirm;
                    break;
            }
        }

        /// <summary>
        /// Waits for one key press and binds it to the selected row. The row shows a prompt until
        /// then.
        /// </summary>
        public void StateKeyboardMappingChangeKey(FSM.StateStep i_stateStep, float i_fDeltaTime)
        {
            switch (i_stateStep)
            {
                case FSM.StateStep.Constructor:
                    // Clears every active button so no menu action runs while the game waits for
                    // the new key.
                    ActiveButtons = 0;
                    StringValueSelectionItem item = (StringValueSelectionItem)m_keyboardMappingSelection.SelectedItem;
                    item.Value = LocUtils.GetText(LocID.mnuEnterNewKey);
                    break;

                case FSM.StateStep.Tick:
                    // Takes the first key just pressed this frame. With no key pressed it waits
                    // another tick.
                    Keys l_pressedKey = InputManager.Singleton.KeyboardJustPressedKey();
                    if (l_pressedKey != Keys.None)
                    {
                        // The selection index is used as the key id, the same mapping
                        // UpdateKeyMappings uses, and the key is bound as-is. Returning to
                        // KeyboardMapping refreshes the rows and the cached keys.
                        InputManager.KeyboardCfg.SetConfigKey((BaseGameKeys)m_keyboardMappingSelection.Selection, l_pressedKey);
                        m_fsm.ChangeState((byte)States.KeyboardMapping);
                    }
                    break;

                case FSM.StateStep.Destructor:
                    break;
            }
        }

        /// <summary>
        /// Shows the category list next to the help and options list and gives the category list
        /// focus.
        /// </summary>
        public void StateHowToPlay(FSM.StateStep i_stateStep, float i_fDeltaTime)
        {
            switch (i_stateStep)
            {
                case FSM.StateStep.Constructor:
                    m_howToPlayCategory.Visible = true;
                    m_howToPlayMainWnd.Visible = false;

                    m_helpAndOptionsSelection.Visible = true;
                    m_howToPlayCatSelection.Visible = true;
                    
                    m_menu.Focus = m_howToPlayCatSelection;

                    // Coming back from a page keeps the current page and category. Entering from
                    // help and options starts again at page 0 and the first category.
                    if (m_fsm.PreviousState != (byte)States.HowToPlayPage)
                    {
                        m_iCurrentPage = 0;
                        m_howToPlayCatSelection.ResetSelection();
                    }

                    // Restores Cancel and Confirm after the page view narrowed them to Cancel.
                    ActiveButtons = MenuButtons.Cancel | MenuButtons.Confirm;
                    break;

                case FSM.StateStep.Tick:
                    break;

                case FSM.StateStep.Destructor:
                    break;
            }
        }

        /// <summary>
        /// Shows the page window instead of the category list. It starts at the first page of the
        /// selected category, and PressedLeft, PressedRight, PressedUp and PressedDown move through
        /// the pages.
        /// </summary>
        public void StateHowToPlayPage(FSM.StateStep i_stateStep, float i_fDeltaTime)
        {
            switch (i_stateStep)
            {
                case FSM.StateStep.Constructor:
                    m_howToPlayMainWnd.Visible = true;
                    m_howToPlayCatSelection.Visible = false;
                    // With focus cleared, the directional presses reach only the page handlers
                    // above and not a selection control.
                    m_menu.Focus = null;
                    // The first page of the chosen category. For example, category index 3 opens
                    // page 10.
                    m_iCurrentPage = HTP_CATEFORIES[m_howToPlayCatSelection.Selection];
                    ShowHowToPlayPage();

                    // Only Cancel is active, which returns to the category list and keeps the
                    // page.
                    ActiveButtons = MenuButtons.Cancel;
                    break;

                case FSM.StateStep.Tick:
                    break;

                case FSM.StateStep.Destructor:
                    break;
            }
        }
    }
}

/*
 * Runs the in-game start sub menu as a state machine. Its screens are the main list with a
 * scrollable minimap, the status sheet, active skills, the proficiency picker, inventory browsing
 * by item section, mission info with an abandon warning, and the transceiver call flow. Init loads
 * the menu layout, caches its named controls and fills the fixed lists. AddStates registers one
 * handler per States value. Show opens either Main or TransceiverMain. Accept, Cancel, PressedUp
 * and PressedDown route input by the current state, and each state's Constructor and Destructor
 * steps switch windows, focus and active buttons. RenderSecondaryView draws the second-screen
 * layout.
 */
using System;
using System.Linq;
using System.Text;
using Paris;
using Paris.Engine.Context;
using Paris.Engine;
using Paris.Engine.Scene;
using Paris.Game.Data;
using Paris.Game.Menu.Control;
using Paris.Game.Actor.Objects;
using Paris.System.FSM;
using Paris.Menu;
using Microsoft.Xna.Framework;
using Paris.Engine.Graphics;
using Microsoft.Xna.Framework.Graphics;
using Paris.Engine.Graphics.Animations;
using Paris.Game.Actor;
using Paris.Engine.Menu.Control;
using Paris.Engine.Audio;
using Paris.Engine.Graphics.Playfield;
using static Paris.Engine.Graphics.Playfield.GameObjectLayer;
using Paris.Engine.System.Localisation;
using Paris.System.Input;
using Paris.Game.Controller;

namespace Paris.Game.HUD.SubMenu
{
	/// <summary>
	/// Start/select sub menu
	/// </summary>
	public class StartSubMenu : HUDSubMenu
	{
		#region Members

		/// <summary>
		/// Start menu form
		/// </summary>
		protected MenuTextureControl m_mainWindow = null;

		/// <summary>
		/// Main selection
		/// </summary>
		protected SelectionMenuControl m_mainSelection = null;

		/// <summary>
		/// Location name
		/// </summary>
		protected MenuTextControl m_mainAreaName = null;

		/// <summary>
		/// Minimap
		/// </summary>
		protected MiniMapControl m_minimap = null;

		/// <summary>
		/// Secondary mission view
		/// </summary>
		protected MenuTextureControl m_secondaryView = null;

		/// <summary>
		/// Minimap down secondary view
		/// </summary>
		protected MiniMapControl m_minimapSecondary = null;

		/// <summary>
		/// Rank icon animation
		/// </summary>
		protected AnimatedObject2d m_rankIcon = new AnimatedObject2d();

		/// <summary>
		/// Area name in goal list
		/// </summary>
		protected MenuTextControl m_secondaryAreaName = null;

		/// <summary>
		/// Main mission description
		/// </summary>
		protected DialogControl m_secondaryMainObj = null;

		/// <summary>
		/// Objective A description
		/// </summary>
		protected DialogControl m_secondaryObjA = null;

		/// <summary>
		/// Objective B description
		/// </summary>
		protected DialogControl m_secondaryObjB = null;

		/// <summary>
		/// Secondary view toggle button
		/// </summary>
		protected ButtonControl m_secondaryToggle = null;

		/// <summary>
		/// Secondary view mission objectives
		/// </summary>
		protected MenuTextureControl m_secondaryMissionView = null;

		/// <summary>
		/// Status window
		/// </summary>
		protected MenuTextureControl m_statusWindow = null;

		/// <summary>
		/// Player Name .....................P1
		/// </summary>
		protected MenuTextControl m_statusPlayerName = null; // 32 characters

		/// <summary>
		/// Item slots 1 and 2
		/// </summary>
		protected MenuTextControl[] m_statusItemName = new MenuTextControl[2];

		/// <summary>
		/// Item slots 1 and 2 count
		/// </summary>
		protected FloatTextControl[] m_statusItemCount = new FloatTextControl[2];

		/// <summary>
		/// Rank info
		/// </summary>
		protected MenuTextControl m_statusRank = null;

		/// <summary>
		/// Rank points
		/// </summary>
		protected FloatTextControl m_statusRankPoints = null;

		/// <summary>
		/// Next rank points
		/// </summary>
		protected FloatTextControl m_statusNextRankPoints = null;

		/// <summary>
		/// Total funds
		/// </summary>
		protected FloatTextControl m_statusFunds = null;

		/// <summary>
		/// Total time played
		/// </summary>
		protected MenuTextControl m_statusTimePlayed = null;

		/// <summary>
		/// Body armor name
		/// </summary>
		protected MenuTextControl m_statusArmor = null;

		/// <summary>
		/// HP/Max HP
		/// </summary>
		protected MenuTextControl m_statusHP = null; // 32 characters with a "/"

		/// <summary>
		/// Total weight of carried items
		/// </summary>
		protected FloatTextControl m_statusItemsCarriedWt = null;

		/// <summary>
		/// Weapon name
		/// </summary>
		protected MenuTextControl m_statusWeaponName = null;

		/// <summary>
		/// Weapon total weight
		/// </summary>
		protected FloatTextControl m_statusWeaponWt = null;

		/// <summary>
		/// Weapon ammo
		/// </summary>
		protected FloatTextControl m_statusWeaponAmmo = null;

		/// <summary>
		/// Attack value
		/// </summary>
		protected FloatTextControl m_statusWeaponAttack = null;

		/// <summary>
		/// Elemental type
		/// </summary>
		protected FloatTextControl m_statusWeaponElemental = null;

		/// <summary>
		/// Knife name
		/// </summary>
		protected MenuTextControl m_statusKnifeName = null;

		/// <summary>
		/// Knife weight
		/// </summary>
		protected FloatTextControl m_statusKnifeWt = null;

		/// <summary>
		/// Knife power
		/// </summary>
		protected FloatTextControl m_statusKnifeAttack = null;

		/// <summary>
		/// Elemental damage
		/// </summary>
		protected FloatTextControl m_statusKnifeElemental = null;

		/// <summary>
		/// First bionic slot used
		/// </summary>
		protected FloatTextControl[] m_statusBionicSlot = new FloatTextControl[2];

		/// <summary>
		/// First bionic equipped
		/// </summary>
		protected MenuTextControl[] m_statusBionicName = new MenuTextControl[2];

		/// <summary>
		/// Weight of bionics
		/// </summary>
		protected FloatTextControl m_statusBionicWt = null;

		/// <summary>
		/// Total weight
		/// </summary>
		protected FloatTextControl m_statusTotalWt = null;

		/// <summary>
		/// Weight status description
		/// </summary>
		protected MenuTextControl m_statusWtDesc = null;

		/// <summary>
		/// Active skills window
		/// </summary>
		protected MenuTextureControl m_activeSkillWindow = null;

		/// <summary>
		/// List rebuilt by ListSkills. Header rows are disabled and carry no Tag; skill rows carry
		/// their description string in Tag.
		/// </summary>
		protected SelectionMenuControl m_activeSkillList = null;

		/// <summary>
		/// Plays the Tag text of the highlighted active skill row, or stops when a header or
		/// nothing is highlighted.
		/// </summary>
		protected DialogControl m_activeSkillDescription = null;

		/// <summary>
		/// Mission info window
		/// </summary>
		protected MenuTextureControl m_missionInfoWindow = null;

		/// <summary>
		/// Mission title
		/// </summary>
		protected MenuTextControl m_missionInfoName = null;

		/// <summary>
		/// Mission time limit
		/// </summary>
		protected MenuTextControl m_missionInfoTimeLimit = null;

		/// <summary>
		/// Reward value
		/// </summary>
		protected FloatTextControl m_missionInfoReward = null;

		/// <summary>
		/// Main mission objective
		/// </summary>
		protected MenuTextControl m_missionInfoMainDesc = null;

		/// <summary>
		/// Secondary objective A
		/// </summary>
		protected MenuTextControl m_missionInfoSubADesc = null;

		/// <summary>
		/// Secondary objective B
		/// </summary>
		protected MenuTextControl m_missionInfoSubBDesc = null;

		/// <summary>
		/// Completion of main objective
		/// </summary>
		protected MenuTextControl m_missionInfoMainValue = null;

		/// <summary>
		/// Completion of objective A
		/// </summary>
		protected MenuTextControl m_missionInfoSubAValue = null;

		/// <summary>
		/// Completion of objective B
		/// </summary>
		protected MenuTextControl m_missionInfoSubBValue = null;

		/// <summary>
		/// Warning window shown only while in the AbandonMission state.
		/// </summary>
		protected DialogControl m_quitWarningDialog = null;

		/// <summary>
		/// Yes is added first (index 0) and No second (index 1) in Init; Accept quits the mission
		/// only on index 0.
		/// </summary>
		protected SelectionMenuControl m_quitWarningSelection = null;

		/// <summary>
		/// Made visible on entering TransceiverMain, and left visible while the call moves through
		/// its Fail, Talk and Confirm states.
		/// </summary>
		protected MenuTextureControl m_transceiverWindow = null;

		/// <summary>
		/// Plays the caller description in TransceiverMain, the fail line in TransceiverFail and
		/// the talk line in TransceiverTalk; the end of its line advances Talk to Confirm.
		/// </summary>
		protected DialogControl m_transceiverDialog = null;

		/// <summary>
		/// Shown only during TransceiverConfirm, where it plays the confirm text with the call's
		/// battery cost formatted in.
		/// </summary>
		protected DialogControl m_transceiverQuestion = null;

		/// <summary>
		/// Up/down caller arrows, visible only while TransceiverMain is the active state.
		/// </summary>
		protected MenuTextureControl m_transceiverMenuArrows = null;

		/// <summary>
		/// Player portrait whose animation index is the player's PlayerType value plus one.
		/// </summary>
		protected AnimatedObjectControl m_transceiverPlayer = null;

		/// <summary>
		/// NPC portrait: animation 0 for standard calls in the caller list, the call's NPC index
		/// during Fail and Talk, and NPC + 1 for tribute-range calls until their line ends.
		/// </summary>
		protected AnimatedObjectControl m_transceiverNPC = null;

		/// <summary>
		/// Caller name label, taken from the TRANSCEIVERCALL_INFO entry of the current selection.
		/// </summary>
		protected MenuTextControl m_transceiverCaller = null;

		/// <summary>
		/// Current transceiver selection
		/// </summary>
		protected int m_iTransceiverNPCSelection = 0;

		/// <summary>
		/// Inventory section window
		/// </summary>
		protected MenuTextureControl m_inventorySectionWindow = null;

		/// <summary>
		/// Inventory section selection
		/// </summary>
		protected SelectionMenuControl m_inventorySectionSelection = null;

		/// <summary>
		/// Inventory display window
		/// </summary>
		protected MenuTextureControl m_inventoryWindow = null;

		/// <summary>
		/// Inventory selection
		/// </summary>
		protected SelectionMenuControl m_inventorySelection = null;

		/// <summary>
		/// Plays the localised description of the highlighted inventory row, or stops when the list
		/// is empty.
		/// </summary>
		protected DialogControl m_inventoryDescription = null;

		/// <summary>
		/// Proficiencies window
		/// </summary>
		protected MenuTextureControl m_proficienciesWindow = null;

		/// <summary>
		/// Proficiencies selection
		/// </summary>
		protected SelectionMenuControl m_proficienciesSelection = null;

		/// <summary>
		/// Plays the highlighted proficiency's description, or its unlock condition when the entry
		/// is locked and requirements are not ignored.
		/// </summary>
		protected DialogControl m_proficienciesDescription = null;

		/// <summary>
		/// Proficiency name
		/// </summary>
		protected MenuTextControl m_proficienciesName = null;

		/// <summary>
		/// Dot drawn in each multiplayer slot, tinted with that player's colour.
		/// </summary>
		protected Texture2D m_playerCircle = null;

		/// <summary>
		/// Arrow drawn on both sides of the secondary toggle button; flips depend on whether the
		/// menu is open.
		/// </summary>
		protected Texture2D m_toggleArrow = null;

		/// <summary>
		/// One flag per TransceiverCall value. Reset enables only the calls below
		/// TributeCodeCallStart, Show sets the operator, boss and shock bomb flags, and
		/// PressedUp/PressedDown skip any index whose flag is false.
		/// </summary>
		protected bool[] m_callAvailable = new bool[(int)TransceiverCall.Count];

		/// <summary>
		/// Read in StateTransceiverMain together with m_bJustActivatedTributeCode; Reset clears it.
		/// </summary>
		protected bool m_bTributeCodeActive = false;

		/// <summary>
		/// Refreshed at the start of every Tick from the controller's DidTributeCode. While true,
		/// Cancel returns false and StateTransceiverMain jumps to a random tribute caller.
		/// </summary>
		protected bool m_bJustActivatedTributeCode = false;

		#endregion

		#region Constants

		private const float TOUCH_SENSITIVITY = 0.25f;
		/// <summary>
		/// Content path of the menu layout that Init loads into m_menu; every control name below is
		/// looked up in it.
		/// </summary>
		private const String GAME_MENU = "Menu\\Project\\StartSubMenu";

		//Main menu window
		private const String MAIN_WINDOW = "MainMenuWindow";
		/// <summary>
		/// Control names passed to GetGameObjectByName; each must match an object in the layout,
		/// with the type Init casts it to.
		/// </summary>
		private const String MAIN_SELECTION = "MainSelection";
		private const String MAIN_AREA_NAME = "AreaMapName";
		private const String MAIN_MINIMAP = "MainMenuMinimap";
		/// <summary>
		/// Localisation ids of the main list, indexed by MainMenuItems, so the two must stay in the
		/// same order.
		/// </summary>
		private static readonly int[] MAINMENU_LOC_ID = 
		{
			(int)LocID.mnuStatus,
			(int)LocID.mnuProficiencies,
			(int)LocID.mnuInventory,
			(int)LocID.mnuMissionInfo
		};

		//Main menu items
		private enum MainMenuItems
		{
			/// <summary>
			/// The values are the row indices of m_mainSelection; Accept casts the selection
			/// straight to this enum.
			/// </summary>
			Status,
			Proficiencies,
			Inventory,
			MissionInfo,
			/// <summary>
			/// Number of main entries; bounds the row-building loop in Init.
			/// </summary>
			Count
		};

		//Status window
		private const String STATUS_WINDOW = "StatusWindow";
		private const String STATUS_PLAYER_NAME = "StatusPlayerName";
		/// <summary>
		/// Item name and count are name prefixes; Init appends 0 and 1 to reach the two slot
		/// controls.
		/// </summary>
		private const String STATUS_ITEM_NAME = "StatusItemName";
		private const String STATUS_ITEMS_COUNT = "StatusItemCount";
		private const String STATUS_RANK = "StatusRank";
		private const String STATUS_RANK_POINTS = "StatusRankPoints";
		private const String STATUS_NEXT_RANK_POINTS = "StatusNextRankPoints";
		private const String STATUS_FUNDS = "StatusFunds";
		private const String STATUS_TIME_PLAYED = "StatusTimePlayed";
		private const String STATUS_ARMOR = "StatusArmor";
		private const String STATUS_HP = "StatusHP";
		private const String STATUS_ITEMS_CARRIED_WT = "StatusItemCarriedWt";
		private const String STATUS_WEAPONNAME = "StatusWeaponName";
		private const String STATUS_WEAPON_WT = "StatusWeaponWt";
		private const String STATUS_AMMO = "StatusAmmo";
		private const String STATUS_WEAPON_ATTACK = "StatusWeaponAttack";
		private const String STATUS_WEAPON_ELEMENTAL = "StatusWeaponElemental";
		private const String STATUS_KNIFENAME = "StatusKnifeName";
		private const String STATUS_KNIFE_WT = "StatusKnifeWeight";
		private const String STATUS_KNIFE_ATTACK = "StatusKnifeAttack";
		private const String STATUS_KNIFE_ELEMENTAL = "StatusKnifeElemental";

		/// <summary>
		/// Bionic slot and name are also prefixes with 0 and 1 appended in Init.
		/// </summary>
		private const String STATUS_BIONICS_SLOT = "StatusBionicSlot";
		private const String STATUS_BIONICS_NAME = "StatusBionicName";
		private const String STATUS_BIONIC_WT = "StatusBionicWt";
		private const String STATUS_TOTAL_WT = "StatusTotalWt";
		private const String STATUS_WT_DESC = "StatusWtDesc";
		private static readonly Vector2 STATUS_VALUE_OFFSET = new Vector2(176.0f, 0.0f);

		//ActiveSkills window
		private const String ACTIVESKILL_WINDOW = "ActiveSkillsMenu";
		/// <summary>
		/// Controls of the active skills window opened from the status sheet.
		/// </summary>
		private const String ACTIVESKILL_DESCRIPTION = "ActiveSkillDesc";
		private const String ACTIVESKILL_SELECTION = "ActiveSkillsSelection";

		//Mission info window
		private const String MISSIONINFO_WINDOW = "MissionInfoWindow";
		/// <summary>
		/// Mission info labels. Descriptions are set once in Init; completion values are refreshed
		/// on entering MissionInfo from Main.
		/// </summary>
		private const String MISSIONINFO_NAME = "MissionInfoName";
		private const String MISSIONINFO_REWARD = "MissionInfoReward";
		private const String MISSIONINFO_TIMELIMIT = "MissionInfoTimeLimit";
		private const String MISSIONINFO_MAIN_OBJ = "MissionInfoMainDesc";
		private const String MISSIONINFO_SUBA_OBJ = "MissionInfoSubADesc";
		private const String MISSIONINFO_SUBB_OBJ = "MissionInfoSubBDesc";
		private const String MISSIONINFO_MAIN_STATUS = "MissionInfoMainValue";
		private const String MISSIONINFO_SUBA_STATUS = "MissionInfoSubAValue";
		private const String MISSIONINFO_SUBB_STATUS = "MissionInfoSubBValue";

		//Quit warning
		private const String QUIT_WARNING_WINDOW = "QuitWarningWindow";
		private const String QUIT_WARNING_SELECTION = "QuitWarningsSelection";

		/// <summary>
		/// Minimap scroll rate multiplied by the sight direction and the frame delta in StateMain:
		/// a full deflection held for 0.5 s moves the map by 150 units.
		/// </summary>
		private const float MINIMAP_SPEED = 300.0F;

		//Inventory section
		private const String INVENTORYSECTION_WINDOW = "InventorySectionWindow";
		private const String INVENTORYSECTION_SELECTION = "InventorySectionSelection";
		/// <summary>
		/// Labels of the inventory sections, one per InventorySections value in the same order; the
		/// ids are used as given.
		/// </summary>
		private static readonly int[] INVENTORY_SECTION_LOC_ID =
		{
			47,
			1306,
			34,
			39,
			37,
			35,
			36,
			923
		};
		/// <summary>
		/// Item info type per section. FillInventory keeps an item when its info object's type is
		/// assignable to the entry at the current section index, so a subclass of one of these
		/// types lands in that section.
		/// </summary>
		private static readonly Type[] INVENTORY_SECTION_TYPE =
		{
			typeof(MaterialInfo),
			typeof(SupplyItemInfo),
			typeof(ReceiverPartInfo),
			typeof(BarrelPartInfo),
			typeof(StockPartInfo),
			typeof(MagazinePartInfo),
			typeof(SightPartInfo),
			typeof(AmmunitionPartInfo)
		};

		//Proficiencies
		private const String PROFICIENCY_WINDOW = "ProficienciesWindow";
		private const String PROFICIENCY_NAME = "ProfActivatedName";
		private const String PROFICIENCY_DESCRIPTION = "ProfDescription";
		private const String PROFICIENCY_SELECTION = "ProfSelection";

		//Inventory window
		private const String INVENTORY_WINDOW = "InventoryWindow";
		private const String INVENTORY_SELECTION = "InventorySelection";
		private const String INVENTORY_DESCRIPTION = "InventoryDescription";

		//Secondary view
		private const String SECONDARY_VIEW = "SecondaryView";
		private const String SECONDARY_MINIMAP = "SecondaryMinimap";
		private const String SECONDARY_MAINOBJ = "SecondViewMainObj";
		private const String SECONDARY_OBJA = "SecondViewObjA";
		private const String SECONDARY_OBJB = "SecondViewObjB";
		private const String SECONDARY_TOGGLE = "SecondViewToggle";
		private const String SECONDARY_AREANAME = "SecondAreaMapName";
		private const String SECONDARY_OBJECTIVE = "SecondaryMissionInfo";

		//Rank icons
		private const String RANK_ICON = "2d\\Animations\\Menu\\RankIcon\\Rankicon";

		//PlayerID texture
		private const String PLAYER_CIRCLE = "Menu\\SubMenu\\Icon_PlayerDot";

		//Player IDs
		private static readonly String[] PLAYER_ID = { "P1", "P2", "P3", "P4" };

		//Toggle arrow
		private const String TOGGLE_ARROW = "Menu\\SubMenu\\Icon_ToggleArrow";

		//Inventory Section
		enum InventorySections
		{ 
			/// <summary>
			/// Section order shared by INVENTORY_SECTION_LOC_ID and INVENTORY_SECTION_TYPE. Both
			/// are indexed by this value or by the section selection, so all three must line up
			/// entry for entry.
			/// </summary>
			Materials,
			SupplyItems,
			Receivers,
			Barrels,
			Stocks,
			Magazines,
			Sights,
			Ammo,
			/// <summary>
			/// Bounds the Init loop that adds one selection row per section.
			/// </summary>
			Count
		};

		/// <summary>
		/// Transceiver control names, looked up in the same layout as the others.
		/// </summary>
		private const String TRANSCEIVER_WINDOW = "TransceiverWindow";
		private const String TRANSCEIVER_DIALOG = "TransceiverDialog";
		private const String TRANSCEIVER_CALLER = "TransceiverCaller";
		private const String TRANSCEIVER_QUESTION = "TranceiverQuestion";
		private const String TRANSCEIVER_MENU_ARROWS = "TransceiverMenuArrows";
		private const String TRANSCEIVER_PLAYER_ANIM = "TransceiverPlayer";
		private const String TRANSCEIVER_NPC_ANIM = "TransceiverNPC";

		//Menu states
		protected enum States
		{
			/// <summary>
			/// AddStates registers the handlers in this same order. Idle means the menu is closed:
			/// GoBack returns true and RenderSecondaryView draws the idle layout.
			/// </summary>
			Idle,
			Main,
			InventorySection,
			Inventory,
			MissionInfo,
			AbandonMission,
			Status,
			ActiveSkills,
			Proficiencies,
			/// <summary>
			/// Entered from Show when the sub menu is not requested; Cancel here closes the menu,
			/// and the Fail, Talk and Confirm states return here.
			/// </summary>
			TransceiverMain,
			TransceiverFail,
			TransceiverTalk,
			TransceiverConfirm
		};

		#endregion

		#region Functions


		/// <summary>
		/// Init this object
		/// </summary>
		public override void Init()
		{

			// The layout is loaded into m_menu before base.Init runs, and every lookup below reads
			// from it.
			ContextManager contextMgr = ContextManager.Singleton;
			m_menu = contextMgr.LoadContent<GameMenu>(GAME_MENU);

			base.Init();

			// Label for the minimap scroll button that StateMain enables on non-touch controllers.
			m_buttonDisplay.SetLocID(MenuButtons.ScrollMinimap, LocID.mnuScrollMap);

			m_mainWindow = (MenuTextureControl)m_menu.GetGameObjectByName(MAIN_WINDOW);
			m_mainSelection = (SelectionMenuControl)m_menu.GetGameObjectByName(MAIN_SELECTION);
			// One uppercased row per main entry, using the greyed colour for whichever row is
			// disabled.
			for (int i = 0; i < (int)MainMenuItems.Count; i++)
			{
				m_mainSelection.Add(new TextSelectionItem(LocManager.Singleton.GetString(MAINMENU_LOC_ID[i]).ToUpper(), 0, TEXT_COLOR, TEXT_COLOR, TEXT_COLOR_GREYED));
			}
			// Mission Info is disabled when a scene is active and it is either not a combat Level
			// or has no current mission; with no active scene the row stays enabled.
			m_mainSelection.Items[(int)MainMenuItems.MissionInfo].Disabled = Scene2d.Active != null && (Scene2d.Active.TypeOfLevel != Scene2d.LevelType.Level || MissionData.CurrentMission == null);
			m_mainAreaName = (MenuTextControl)m_menu.GetGameObjectByName(MAIN_AREA_NAME);
			m_minimap = (MiniMapControl)m_menu.GetGameObjectByName(MAIN_MINIMAP);

			// The area label uses the HQ name for level type None, for HQ, or when there is no
			// mission, and the mission's location otherwise. Each case is formatted into the
			// mnuLocation pattern and uppercased.
			MissionInfo mi = MissionData.CurrentMission;
			if (Scene2d.Active.TypeOfLevel == Scene2d.LevelType.None)
				m_mainAreaName.OverrideString = string.Format(LocManager.Singleton.GetString((int)LocID.mnuLocation), LocManager.Singleton.GetString((int)LocID.lvlNameHQ)).ToUpper();
			else if (Scene2d.Active.TypeOfLevel == Scene2d.LevelType.HQ || mi == null)
				m_mainAreaName.OverrideString = string.Format(LocManager.Singleton.GetString((int)LocID.mnuLocation), LocManager.Singleton.GetString((int)LocID.lvlNameHQ)).ToUpper();
			else
				m_mainAreaName.OverrideString = string.Format(LocManager.Singleton.GetString((int)LocID.mnuLocation), mi.LocationName).ToUpper();


			//Status window
			m_statusWindow = (MenuTextureControl)m_menu.GetGameObjectByName(STATUS_WINDOW);
			// Status sheet controls; their values are filled each time StateStatus is entered.
			m_statusPlayerName = (MenuTextControl)m_menu.GetGameObjectByName(STATUS_PLAYER_NAME);
			// Two equipped item slots, whose controls are named with suffixes 0 and 1.
			for (int i = 0; i < 2; i++)
			{
				m_statusItemName[i] = (MenuTextControl)m_menu.GetGameObjectByName(STATUS_ITEM_NAME + i.ToString());
				m_statusItemCount[i] = (FloatTextControl)m_menu.GetGameObjectByName(STATUS_ITEMS_COUNT + i.ToString());
			}
			m_statusRank = (MenuTextControl)m_menu.GetGameObjectByName(STATUS_RANK);
			m_statusRankPoints = (FloatTextControl)m_menu.GetGameObjectByName(STATUS_RANK_POINTS);
			m_statusNextRankPoints = (FloatTextControl)m_menu.GetGameObjectByName(STATUS_NEXT_RANK_POINTS);
			m_statusFunds = (FloatTextControl)m_menu.GetGameObjectByName(STATUS_FUNDS);
			m_statusTimePlayed = (MenuTextControl)m_menu.GetGameObjectByName(STATUS_TIME_PLAYED);
			m_statusArmor = (MenuTextControl)m_menu.GetGameObjectByName(STATUS_ARMOR);
			m_statusHP = (MenuTextControl)m_menu.GetGameObjectByName(STATUS_HP);
			m_statusItemsCarriedWt = (FloatTextControl)m_menu.GetGameObjectByName(STATUS_ITEMS_CARRIED_WT);
			m_statusWeaponName = (MenuTextControl)m_menu.GetGameObjectByName(STATUS_WEAPONNAME);
			m_statusWeaponWt = (FloatTextControl)m_menu.GetGameObjectByName(STATUS_WEAPON_WT);
			m_statusWeaponAmmo = (FloatTextControl)m_menu.GetGameObjectByName(STATUS_AMMO);
			m_statusWeaponAttack = (FloatTextControl)m_menu.GetGameObjectByName(STATUS_WEAPON_ATTACK);
			m_statusWeaponElemental = (FloatTextControl)m_menu.GetGameObjectByName(STATUS_WEAPON_ELEMENTAL);
			m_statusKnifeName = (MenuTextControl)m_menu.GetGameObjectByName(STATUS_KNIFENAME);
			m_statusKnifeWt = (FloatTextControl)m_menu.GetGameObjectByName(STATUS_KNIFE_WT);
			m_statusKnifeAttack = (FloatTextControl)m_menu.GetGameObjectByName(STATUS_KNIFE_ATTACK);
			m_statusKnifeElemental = (FloatTextControl)m_menu.GetGameObjectByName(STATUS_KNIFE_ELEMENTAL);
			// Two bionic slots. Their number labels are fixed here to 1 and 2, and their names are
			// filled in StateStatus.
			for (int i = 0; i < 2; i++)
			{
				m_statusBionicSlot[i] = (FloatTextControl)m_menu.GetGameObjectByName(STATUS_BIONICS_SLOT + i.ToString());
				m_statusBionicSlot[i].Value = i + 1;
				m_statusBionicName[i] = (MenuTextControl)m_menu.GetGameObjectByName(STATUS_BIONICS_NAME + i.ToString());
			}
			m_statusBionicWt = (FloatTextControl)m_menu.GetGameObjectByName(STATUS_BIONIC_WT);
			m_statusTotalWt = (FloatTextControl)m_menu.GetGameObjectByName(STATUS_TOTAL_WT);
			m_statusWtDesc = (MenuTextControl)m_menu.GetGameObjectByName(STATUS_WT_DESC);

			//Active skills menu
			m_activeSkillWindow = (MenuTextureControl)m_menu.GetGameObjectByName(ACTIVESKILL_WINDOW);
			m_activeSkillDescription = (DialogControl)m_menu.GetGameObjectByName(ACTIVESKILL_DESCRIPTION);
			m_activeSkillList = (SelectionMenuControl)m_menu.GetGameObjectByName(ACTIVESKILL_SELECTION);

			//Mission Info
			m_missionInfoWindow = (MenuTextureControl)m_menu.GetGameObjectByName(MISSIONINFO_WINDOW);
			m_missionInfoName = (MenuTextControl)m_menu.GetGameObjectByName(MISSIONINFO_NAME);
			m_missionInfoTimeLimit = (MenuTextControl)m_menu.GetGameObjectByName(MISSIONINFO_TIMELIMIT);
			m_missionInfoReward = (FloatTextControl)m_menu.GetGameObjectByName(MISSIONINFO_REWARD);
			m_missionInfoMainDesc = (MenuTextControl)m_menu.GetGameObjectByName(MISSIONINFO_MAIN_OBJ);
			m_missionInfoSubADesc = (MenuTextControl)m_menu.GetGameObjectByName(MISSIONINFO_SUBA_OBJ);
			m_missionInfoSubBDesc = (MenuTextControl)m_menu.GetGameObjectByName(MISSIONINFO_SUBB_OBJ);
			m_missionInfoMainValue = (MenuTextControl)m_menu.GetGameObjectByName(MISSIONINFO_MAIN_STATUS);
			m_missionInfoSubAValue = (MenuTextControl)m_menu.GetGameObjectByName(MISSIONINFO_SUBA_STATUS);
			m_missionInfoSubBValue = (MenuTextControl)m_menu.GetGameObjectByName(MISSIONINFO_SUBB_STATUS);

			// Mission text is filled once. With no current mission the labels keep their layout
			// defaults.
			if (mi != null)
			{
				m_missionInfoMainDesc.OverrideString = mi.MainMission.Description;
				m_missionInfoName.OverrideString = mi.TitleString;
				m_missionInfoReward.Value = mi.MainMission.Reward;
				m_missionInfoTimeLimit.OverrideString = mi.TimeLimitString;

				// Both objective descriptions default to mnuNone and are overridden per existing
				// secondary mission. With one secondary mission, A gets its text and a visible
				// value, while B keeps None and hides its value.
				m_missionInfoSubADesc.Text = LocID.mnuNone;
				m_missionInfoSubBDesc.Text = LocID.mnuNone;
				if (mi.SecondaryMissions != null)
				{
					if (mi.SecondaryMissions.Length >= 1)
					{
						m_missionInfoSubAValue.Visible = true;
						m_missionInfoSubADesc.OverrideString = mi.SecondaryMissions[0].Description;
					}
					else
						m_missionInfoSubAValue.Visible = false;

					if (mi.SecondaryMissions.Length >= 2)
					{
						m_missionInfoSubBDesc.OverrideString = mi.SecondaryMissions[1].Description;
						m_missionInfoSubBValue.Visible = true;
					}
					else
						m_missionInfoSubBValue.Visible = false;
				}
				else
				{
					m_missionInfoSubAValue.Visible = false;
					m_missionInfoSubBValue.Visible = false;
				}
			}

			//Quit warning menu
			m_quitWarningDialog = (DialogControl)m_menu.GetGameObjectByName(QUIT_WARNING_WINDOW);
			m_quitWarningSelection = (SelectionMenuControl)m_menu.GetGameObjectByName(QUIT_WARNING_SELECTION);
			// Yes is added first, at index 0, which is the index Accept checks in AbandonMission.
			TextSelectionItem tsi = new TextSelectionItem((LocID)LocID.mnuYes, 0, TEXT_COLOR, TEXT_COLOR, TEXT_COLOR);
			tsi.Case = TextCase.Uppercase;
			m_quitWarningSelection.Add(tsi);
			tsi = new TextSelectionItem((LocID)LocID.mnuNo, 0, TEXT_COLOR, TEXT_COLOR, TEXT_COLOR);
			tsi.Case = TextCase.Uppercase;
			m_quitWarningSelection.Add(tsi);

			//Transceiever menu
			m_transceiverWindow = (MenuTextureControl)m_menu.GetGameObjectByName(TRANSCEIVER_WINDOW);
			m_transceiverDialog = (DialogControl)m_menu.GetGameObjectByName(TRANSCEIVER_DIALOG);
			m_transceiverQuestion = (DialogControl)m_menu.GetGameObjectByName(TRANSCEIVER_QUESTION);
			m_transceiverMenuArrows = (MenuTextureControl)m_menu.GetGameObjectByName(TRANSCEIVER_MENU_ARROWS);
			m_transceiverPlayer = (AnimatedObjectControl)m_menu.GetGameObjectByName(TRANSCEIVER_PLAYER_ANIM);
			m_transceiverNPC = (AnimatedObjectControl)m_menu.GetGameObjectByName(TRANSCEIVER_NPC_ANIM);
			m_transceiverCaller = (MenuTextControl)m_menu.GetGameObjectByName(TRANSCEIVER_CALLER);

			//Inventory section
			m_inventorySectionWindow = (MenuTextureControl)m_menu.GetGameObjectByName(INVENTORYSECTION_WINDOW);
			m_inventorySectionSelection = (SelectionMenuControl)m_menu.GetGameObjectByName(INVENTORYSECTION_SELECTION);
			// One row per inventory section, labelled from INVENTORY_SECTION_LOC_ID at the same
			// index.
			for (InventorySections i = InventorySections.Materials; i < InventorySections.Count; i++)
				m_inventorySectionSelection.Add(new TextSelectionItem(LocManager.Singleton.GetString(INVENTORY_SECTION_LOC_ID[(int)i]), 0, TEXT_COLOR, TEXT_COLOR, TEXT_COLOR));

			//Proficiencies
			m_proficienciesWindow = (MenuTextureControl)m_menu.GetGameObjectByName(PROFICIENCY_WINDOW);
			m_proficienciesName = (MenuTextControl)m_menu.GetGameObjectByName(PROFICIENCY_NAME);
			m_proficienciesDescription = (DialogControl)m_menu.GetGameObjectByName(PROFICIENCY_DESCRIPTION);
			m_proficienciesSelection = (SelectionMenuControl)m_menu.GetGameObjectByName(PROFICIENCY_SELECTION);
			// Row 0 is a None entry tagged ProficiencyType.Count, so row i + 1 holds proficiency
			// i. StateProficiencies, its Tick step and SetProficiencyInfo all rely on this offset.
			m_proficienciesSelection.Add(new LockStateSelectionItem((LocID)LocID.mnuNone));
			m_proficienciesSelection.Items[0].Tag = ProficiencyType.Count;
			for (ProficiencyType pt = 0; pt < ProficiencyType.Count; pt++)
			{
				// Each row's Tag holds its ProficiencyType, which Accept equips directly.
				LockStateSelectionItem lssi = new LockStateSelectionItem(ProficienciesData.GetInfo(pt).Name);
				lssi.Tag = pt;
				m_proficienciesSelection.Add(lssi);
			}

			//Inventory
			m_inventoryWindow = (MenuTextureControl)m_menu.GetGameObjectByName(INVENTORY_WINDOW);
			m_inventorySelection = (SelectionMenuControl)m_menu.GetGameObjectByName(INVENTORY_SELECTION);
			m_inventoryDescription = (DialogControl)m_menu.GetGameObjectByName(INVENTORY_DESCRIPTION);

			//Secondary menu
			m_secondaryView = (MenuTextureControl)m_menu.GetGameObjectByName(SECONDARY_VIEW);
			m_minimapSecondary = (MiniMapControl)m_menu.GetGameObjectByName(SECONDARY_MINIMAP);
			// Only the animation path is set here; RenderSlot picks the frame by rank.
			m_rankIcon.AnimationSetPath = RANK_ICON;
			m_secondaryAreaName = (MenuTextControl)m_menu.GetGameObjectByName(SECONDARY_AREANAME);
			// Copies the main area text, so it must run after that text is computed above.
			m_secondaryAreaName.OverrideString = m_mainAreaName.OverrideString;

			m_secondaryMainObj = (DialogControl)m_menu.GetGameObjectByName(SECONDARY_MAINOBJ);
			m_secondaryObjA = (DialogControl)m_menu.GetGameObjectByName(SECONDARY_OBJA);
			m_secondaryObjB = (DialogControl)m_menu.GetGameObjectByName(SECONDARY_OBJB);
			m_secondaryToggle = (ButtonControl)m_menu.GetGameObjectByName(SECONDARY_TOGGLE);
			m_secondaryMissionView = (MenuTextureControl)m_menu.GetGameObjectByName(SECONDARY_OBJECTIVE);

			//Player circle
			m_playerCircle = contextMgr.LoadContent<Texture2D>(PLAYER_CIRCLE);
			// Both textures are loaded through the same context manager as the layout.
			m_toggleArrow = contextMgr.LoadContent<Texture2D>(TOGGLE_ARROW);
		}

		/// <summary>
		/// Adds the base states first, then one handler per States value in enum order.
		/// </summary>
		protected override void AddStates()
		{
			base.AddStates();

			m_fsm.AddState(new FSM.State(StateIdle));
			m_fsm.AddState(new FSM.State(StateMain));
			m_fsm.AddState(new FSM.State(StateInventorySection));
			m_fsm.AddState(new FSM.State(StateInventory));
			m_fsm.AddState(new FSM.State(StateMissionInfo));
			m_fsm.AddState(new FSM.State(StateAbandonMission));
			m_fsm.AddState(new FSM.State(StateStatus));
			m_fsm.AddState(new FSM.State(StateActiveSkills));
			m_fsm.AddState(new FSM.State(StateProficiencies));
			m_fsm.AddState(new FSM.State(StateTransceiverMain));
			m_fsm.AddState(new FSM.State(StateTransceiverFail));
			m_fsm.AddState(new FSM.State(StateTransceiverTalk));
			m_fsm.AddState(new FSM.State(StateTransceiverConfirm));
		}

		/// <summary>
		/// After the base close, the state machine returns to Idle, which GoBack and
		/// RenderSecondaryView treat as the closed menu.
		/// </summary>
		public override void Close()
		{
			base.Close();
			m_fsm.ChangeState((int)States.Idle);
		}

		/// <summary>
		/// The tribute flag is refreshed first so that code run during base.Tick reads this frame's
		/// value.
		/// </summary>
		public override void Tick(Player i_owner, float i_fDeltaTime)
		{
			m_bJustActivatedTributeCode = ((PlayerController)m_player.Controller).DidTributeCode();

			//base class;
			base.Tick(i_owner, i_fDeltaTime);
			// After the base update, pressing the sub menu button again while it is open closes
			// it.
			if (i_owner != null && i_owner.Controller != null)
			{
				if (i_owner.Controller.ShowSubMenu())
				{
					this.Close();
				}
			}
		}

		/// <summary>
		/// Draws only when a scene is active and its camera has no secondary view; otherwise
		/// nothing is drawn here, and a secondary-view layout is drawn by RenderSecondaryView.
		/// </summary>
		public override void Render()
		{
			// Hide sub menu if we have a secondary view.
			if (Scene2d.Active != null && !Scene2d.Active.CurrentCamera.HasSecondaryView)
				base.Render();
		}

		/// <summary>
		/// Draws the second-screen layout in one of three forms: a full-screen minimap in
		/// face-to-face mode, the open menu on black while not Idle, or the idle summary with
		/// player slots and objective completion. Outside face-to-face mode it also adds the toggle
		/// arrows.
		/// </summary>
		public void RenderSecondaryView(Player i_owner, bool faceToFaceMode)
		{
			Renderer renderer = Renderer.Singleton;
			// Captured before drawing so the arrow placement and the final dimming use the same
			// open or closed value.
			bool bShowSubMenu = !m_fsm.IsInState((int)States.Idle);

			// The minimap is temporarily moved to the origin and resized to the screen width by
			// 160 pixels, then its position and size are restored so the regular layout is
			// unaffected.
			if (faceToFaceMode)
			{
				renderer.DrawBox(new Rectangle(0, 0, (int)Constants.GAME_SCREENSIZE.X, (int)Constants.GAME_SCREENSIZE.Y), Color.Black);
				Vector2 oldPos = m_minimapSecondary.Position2D;
				m_minimapSecondary.Position2D = Vector2.Zero;

				Vector2 oldMapSize = m_minimapSecondary.MapSize;
				m_minimapSecondary.MapSize = new Vector2(Constants.GAME_SCREENSIZE.X, 160.0f);

				m_minimapSecondary.Show(i_owner);
				m_minimapSecondary.Render();
				m_minimapSecondary.Position2D = oldPos;

				m_minimapSecondary.MapSize = oldMapSize;
			}
			else
			{
				// Open menu: black backdrop, then the full menu and the toggle button on top.
				if (!m_fsm.IsInState((int)States.Idle))
				{
					renderer.DrawBox(new Rectangle(0, 0, (int)Constants.GAME_SCREENSIZE.X, (int)Constants.GAME_SCREENSIZE.Y), Color.Black);
					base.Render();
					m_secondaryToggle.Render();
				}
				else
				{
					// Visibility is saved and restored, so forcing the view visible for this
					// render does not change it elsewhere.
					bool flag = m_secondaryView.Visible;
					m_secondaryView.Visible = true;
					m_minimapSecondary.Show(i_owner);
					m_secondaryView.Render();
					RenderMultiplayerSlots();
					m_secondaryView.Visible = flag;

					// Completion lines are drawn only in a combat Level with a current mission.
					MissionInfo mission = MissionData.CurrentMission;
					if (Scene2d.Active.TypeOfLevel == Scene2d.LevelType.Level && mission != null)
					{
						// The colour is chosen from the main mission's completion alone and is
						// used for all three lines below.
						Color TextColor = TEXT_COLOR_GREYED;
						if (mission.MainMission.Completed)
							TextColor = TEXT_COLOR;

						// Each completion value is centred at offset (134, 12) from its objective
						// panel.
						renderer.DrawTextAligned((int)FontData.FontType.MenuFont, m_secondaryMainObj.Position2D + new Vector2(134.0f, 12.0f), mission.MainMission.Completion, TextColor, Renderer.Alignement.Centered);

						if (mission.SecondaryMissions != null)
						{
							if (mission.SecondaryMissions.Length > 0)
								renderer.DrawTextAligned((int)FontData.FontType.MenuFont, m_secondaryObjA.Position2D + new Vector2(134.0f, 12.0f), mission.SecondaryMissions[0].Completion, TextColor, Renderer.Alignement.Centered);

							if (mission.SecondaryMissions.Length > 1)
								renderer.DrawTextAligned((int)FontData.FontType.MenuFont, m_secondaryObjB.Position2D + new Vector2(134.0f, 12.0f), mission.SecondaryMissions[1].Completion, TextColor, Renderer.Alignement.Centered);
						}
					}
				}

				//Arrows
				float fWidth = m_secondaryToggle.GetWidth();
				// Arrows sit half the button width plus 8 pixels to each side: a 64-pixel button
				// puts them 40 pixels left and right of its position.
				Vector2 vOffset = new Vector2((fWidth / 2.0f) + 8.0f, 0.0f);
				// Lifted 2 pixels when the menu is open and 6 when it is idle.
				Vector2 vArrowBob = new Vector2(0.0f, bShowSubMenu ? -2 : -6);
				// Origin at the texture centre; the left arrow is also flipped vertically, and
				// both flip horizontally while the menu is open.
				Vector2 vMid = new Vector2(m_toggleArrow.Width / 2, m_toggleArrow.Height / 2);
				renderer.DrawTexture(m_toggleArrow, Vector2.Zero, Vector2.Zero, m_secondaryToggle.Position2D - vOffset + vArrowBob, Vector2.Zero, 0.0f, vMid,
					SpriteEffects.FlipVertically | (bShowSubMenu ? SpriteEffects.FlipHorizontally : SpriteEffects.None), Color.White, 0.1f);
				renderer.DrawTexture(m_toggleArrow, Vector2.Zero, Vector2.Zero, m_secondaryToggle.Position2D + vOffset + vArrowBob, Vector2.Zero, 0.0f, vMid,
					bShowSubMenu ? SpriteEffects.FlipHorizontally : SpriteEffects.None, Color.White, 0.1f);

				// When idle, the screen is darkened with black at alpha 100.
				if (!bShowSubMenu)
					renderer.DrawBox(new Rectangle(0, 0, (int)Constants.GAME_SCREENSIZE.X, (int)Constants.GAME_SCREENSIZE.Y), new Color(0, 0, 0, 100));
			}
		}

		/// <summary>
		/// Rebuilds the active skills list from the player's equipment: bionic mod skills and side
		/// effects, then the equipped proficiency unless it is Count, then the food skill unless it
		/// is ModFX.Count. It ends by resetting the cursor and the description.
		/// </summary>
		private void ListSkills()
		{
			//Clear 
			m_activeSkillList.Clear();

			//Handle bionic mods
			for (int i = 0; i < 2; i++)
			{
				// Each non-empty mod slot adds all of its skills followed by all of its side
				// effects.
				if (m_player.Invntry.Mods[i] != ItemType.None)
				{
					// The list is still empty only before the first equipped mod, so the bionic
					// header appears once even if just the second slot is filled.
					if (m_activeSkillList.Items.Count == 0)
						AddActiveSkillHeader(LocID.mnuBionicMods);

					ModInfo modInfo = ItemData.GetItemInfo<ModInfo>(m_player.Invntry.Mods[i]);
					foreach (ModFX mod in modInfo.Skills)
					{
						AddActiveSkill(ModData.Name(mod), ModData.FormatedDescription(mod));
					}
					foreach (ModFX mod in modInfo.SideEffects)
					{
						AddActiveSkill(ModData.Name(mod), ModData.FormatedDescription(mod));
					}
				}
			}

			//Handle proficiency
			if (m_player.Invntry.EquippedProficiency != ProficiencyType.Count)
			{
				// Proficiency name and description come from their localisation ids.
				AddActiveSkillHeader(LocID.mnuProficiencies);
				ProficienciesData.ProficiencyInfo pi = ProficienciesData.GetInfo(m_player.Invntry.EquippedProficiency);
				AddActiveSkill(LocManager.Singleton.GetString((int)pi.Name), LocManager.Singleton.GetString((int)pi.Description));
			}

			//Handle food
			if (m_player.Invntry.FoodSkill != ModFX.Count)
			{
				// The food skill is listed through the same ModData name and description helpers
				// as the mods.
				AddActiveSkillHeader(LocID.mnuFoodSkill);
				AddActiveSkill(ModData.Name(m_player.Invntry.FoodSkill), ModData.FormatedDescription(m_player.Invntry.FoodSkill));
			}

			//Reset cursor
			m_activeSkillList.ResetSelection();

			//Update description
			UpdateActiveSkillDescription();
		}

		/// <summary>
		/// Headers are disabled, orange and uppercase, with no Tag, so highlighting one makes
		/// UpdateActiveSkillDescription stop the dialog.
		/// </summary>
		private void AddActiveSkillHeader(LocID i_headerName)
		{
			TextSelectionItem tsi = new TextSelectionItem(i_headerName, 0, TEXT_COLOR_ORANGE, TEXT_COLOR_ORANGE, TEXT_COLOR_ORANGE);
			tsi.Disabled = true;
			tsi.Case = TextCase.Uppercase;
			m_activeSkillList.Add(tsi);
		}

		/// <summary>
		/// Adds a selectable row and stores its description in the Tag of that last-added item.
		/// </summary>
		private void AddActiveSkill(String i_sName, String i_sDescription)
		{
			m_activeSkillList.Add(new TextSelectionItem(i_sName, 0, TEXT_COLOR, TEXT_COLOR, TEXT_COLOR));
			// The new row is the last item, so its index is Count - 1.
			m_activeSkillList.Items[m_activeSkillList.Items.Count - 1].Tag = i_sDescription;
		}

		/// <summary>
		/// Plays the Tag text when the highlighted row has one; an empty list or a header row stops
		/// the dialog instead.
		/// </summary>
		private void UpdateActiveSkillDescription()
		{
			if (m_activeSkillList.SelectedItem != null && m_activeSkillList.SelectedItem.Tag != null)
			{
				m_activeSkillDescription.Dlg.Play((String)m_activeSkillList.SelectedItem.Tag, null);
			}
			else
				m_activeSkillDescription.Dlg.Stop();
		}

		/// <summary>
		/// Horizontal offset of the quantity column in each inventory row.
		/// </summary>
		private static readonly Vector2 INVENTORY_ITEM_COUNT_OFFSET = new Vector2(192.0f, 0.0f);

		/// <summary>
		/// Draws one green 3×6 bar per remaining battery, starting at (315, 57) and stepping 4
		/// pixels right: three batteries give bars at x = 315, 319 and 323.
		/// </summary>
		private void RenderTransceiver()
		{
			Renderer renderer = Renderer.Singleton;

			// Draw batteries left
			Rectangle bpBar = new Rectangle(315, 57, 3, 6);
			for (int i = 0; i < GameInfo.Singleton.BatteriesLeft; i++)
			{
				renderer.DrawBox(bpBar, TEXT_COLOR_GREEN);
				bpBar.X += 4;
			}
		}

		/// <summary>
		/// Checks net IDs 0 to 3 and draws a row for each player with a valid net ID and a loaded
		/// save. Rows are packed 18 pixels apart from (44, 180), so players at IDs 0 and 2 land at
		/// y = 180 and y = 198.
		/// </summary>
		private void RenderMultiplayerSlots()
		{
			Vector2 vPos = new Vector2(44.0f, 180.0f);
			for (byte i = 0; i < 4; i++)
			{
				Player player = PlayerSpawner.Singleton.GetPlayerByNetID(i);
				// byte.MaxValue as PlayerNetID marks a player without a slot, so it is skipped.
				if (player != null && player.PlayerNetID != byte.MaxValue && player.CurrentSave != null && player.CurrentSave.Loaded == true)
				{
					RenderSlot(vPos, i, player);

					// Only drawn slots advance the row, so absent players leave no gap.
					vPos.Y += 18.0f;
				}
			}
		}

		/// <summary>
		/// One slot row: rank icon, name at +12, coloured dot at +90, and the P1 to P4 label at
		/// +102. The net ID indexes PLAYER_ID and PLAYER_COLORS, so it must be below 4, which the
		/// caller's loop ensures.
		/// </summary>
		private void RenderSlot(Vector2 i_vPos, byte i_playerNetId, Player i_player)
		{
			Renderer renderer = Renderer.Singleton;

			// The rank value selects the icon frame of the rank animation.
			m_rankIcon.Render(i_vPos, 0.0f, (int)i_player.Rank, 0, 0, false, false, Color.White);

			int fontId = (int)FontData.FontType.MenuFont;
			renderer.DrawText(fontId, i_vPos + new Vector2(12.0f, 6.0f), i_player.PlayerName, Color.White);

			// The player label is left-aligned just right of the coloured dot.
			renderer.DrawTextAligned(fontId, i_vPos + new Vector2(102.0f, 6.0f), PLAYER_ID[i_playerNetId], Color.White, Renderer.Alignement.Left);

			renderer.DrawTexture(m_playerCircle, Vector2.Zero, Vector2.Zero, i_vPos + new Vector2(90.0f, -1.0f), Vector2.Zero, PlayerSettings.PLAYER_COLORS[i_playerNetId]);
		}

		/// <summary>
		/// Reset object for reuse
		/// </summary>
		public override void Reset()
		{
			// Runs the base reset, then restores the call table, the objective panel and the Idle
			// state.
			base.Reset();

			// The tribute flag is cleared, and the loop below enables exactly the calls numbered
			// below TributeCodeCallStart.
			m_bTributeCodeActive = false;

			//Enable the standard calls, disable the rest
			for (int i = 0; i < m_callAvailable.Length; i++)
				m_callAvailable[i] = i < (int)TransceiverCall.TributeCodeCallStart;

			// Enable objectives if in combat level
			MissionInfo mi = MissionData.CurrentMission;
			// The objective panel is shown only in a combat Level with a current mission. Its text
			// is the descriptions Init stored on the mission info labels, each jumped to the end
			// of its block.
			if (Scene2d.Active.TypeOfLevel == Scene2d.LevelType.Level && mi != null)
			{
				m_secondaryMissionView.Visible = true;

				m_secondaryMainObj.Dlg.Play(m_missionInfoMainDesc.OverrideString, null);
				m_secondaryMainObj.Dlg.GoToEndOfBlock();

				// Secondary missions: none leaves both panels hidden, one shows only A, and two or
				// more show A and B.
				bool subA = mi.SecondaryMissions != null && mi.SecondaryMissions.Length >= 1;
				bool subB = mi.SecondaryMissions != null && mi.SecondaryMissions.Length >= 2;

				m_secondaryObjA.Visible = subA;
				m_secondaryObjB.Visible = subB;
				if (subA)
				{
					m_secondaryObjA.Dlg.Play(m_missionInfoSubADesc.OverrideString, null);
					m_secondaryObjA.Dlg.GoToEndOfBlock();
				}
				if (subB)
				{
					m_secondaryObjB.Dlg.Play(m_missionInfoSubBDesc.OverrideString, null);
					m_secondaryObjB.Dlg.GoToEndOfBlock();
				}
			}
			else
			{
				// Outside combat, or without a mission, the whole objective panel is hidden.
				m_secondaryMissionView.Visible = false;
			}

			//Force to idle state
			m_fsm.SetState((int)States.Idle);
		}

		/// <summary>
		/// Backs out one screen per state. Base.Cancel always runs first, and its result is
		/// returned only for states not listed, such as Idle.
		/// </summary>
		protected override bool Cancel()
		{
			bool bResult = base.Cancel();

			// A tribute code entered this frame swallows the cancel, so the same input does not
			// also back out of the transceiver.
			if (m_bJustActivatedTributeCode)
                return false;

			// Main and TransceiverMain close the menu. Child screens go to their parent:
			// ActiveSkills to Status, Inventory to InventorySection, the rest to Main, and the
			// call sub-states to TransceiverMain.
			switch ((States)m_fsm.CurrentState)
			{
				case States.Main:
				case States.TransceiverMain:
					Close();
					return true;
				case States.Inventory:
					m_fsm.ChangeState((int)States.InventorySection);
					return true;
				case States.InventorySection:
					m_fsm.ChangeState((int)States.Main);
					return true;
				case States.MissionInfo:
					m_fsm.ChangeState((int)States.Main);
					return true;
				// AbandonMission is entered only from TransceiverConfirm through the operator
				// call, so cancelling returns there.
				case States.AbandonMission:
					m_fsm.ChangeState((int)States.TransceiverConfirm);
					return true;
				case States.Status:
					m_fsm.ChangeState((int)States.Main);
					return true;
				case States.ActiveSkills:
					m_fsm.ChangeState((int)States.Status);
					return true;
				case States.Proficiencies:
					m_fsm.ChangeState((int)States.Main);
					return true;
				case States.TransceiverFail:
				case States.TransceiverTalk:
				case States.TransceiverConfirm:
					m_fsm.ChangeState((int)States.TransceiverMain);
					return true;
			}

			// Falls through only for states not handled above.
			return bResult;
		}

		/// <summary>
		/// Acts on the current state's selection. Base.Accept always runs first, and its result is
		/// returned for unhandled states or an unknown main row.
		/// </summary>
		protected override bool Accept()
		{
			bool bResult = base.Accept();

			switch ((States)m_fsm.CurrentState)
			{
				case States.Main:
					// The row index is cast to MainMenuItems; an index outside the four entries
					// returns the base result.
					switch ((MainMenuItems)m_mainSelection.Selection)
					{
						case MainMenuItems.Status:
							m_fsm.ChangeState((int)States.Status);
							break;
						case MainMenuItems.Inventory:
							m_fsm.ChangeState((int)States.InventorySection);
							break;
						case MainMenuItems.Proficiencies:
							m_fsm.ChangeState((int)States.Proficiencies);
							break;
						case MainMenuItems.MissionInfo:
							m_fsm.ChangeState((int)States.MissionInfo);
							break;
						default:
							return bResult;
					}
					return true;

				// Opens the item list, whose constructor refills it for the highlighted section.
				case States.InventorySection:
					m_fsm.ChangeState((int)States.Inventory);
					return true;

				case States.AbandonMission:
					// Index 0 is Yes: broadcast QuitMission and close; No goes back to the confirm
					// prompt.
					if (m_quitWarningSelection.Selection == 0)
					{
						SendMessageAll((int)MessageType.QuitMission, null, true, true);
						Close();
					}
					else
					{
						m_fsm.ChangeState((int)States.TransceiverConfirm);
					}
					return true;

				case States.TransceiverMain:
					return HandleTransceiverMainMenu();

				// Disabled or missing rows are ignored, but the press is still reported as
				// handled.
				case States.Proficiencies:
					if (m_proficienciesSelection.SelectedItem != null && !m_proficienciesSelection.SelectedItem.Disabled)
					{
						// Row 0's Tag is ProficiencyType.Count, which equips no proficiency.
						m_player.Invntry.EquippedProficiency = (ProficiencyType)m_proficienciesSelection.SelectedItem.Tag;
						// Mod effects and the weapon are refreshed after the change so derived
						// stats follow the new proficiency.
						m_player.Invntry.ResetModFX();
						m_player.UpdateWeapon(true);
						m_proficienciesName.Text = m_player.Invntry.EquippedProficiency == ProficiencyType.Count ? LocID.mnuNone : ProficienciesData.GetInfo(m_player.Invntry.EquippedProficiency).Name;
					}
					return true;

				case States.TransceiverConfirm:
					// Index 0 of the confirm selection accepts; any other answer returns to the
					// caller list.
					if (m_confirmSelection.Selection == 0)
					{
						// Confirming the operator call does not use the transceiver. It opens
						// the abandon-mission warning instead, and cancelling that warning returns
						// here to TransceiverConfirm.
						if (m_iTransceiverNPCSelection == (int)TransceiverCall.Operator)
						{
							m_fsm.ChangeState((int)States.AbandonMission);
						}
						else
						{
							m_player.UseTransceiver((TransceiverCall)m_iTransceiverNPCSelection);
							Close();
						}
					}
					else
						m_fsm.ChangeState((int)States.TransceiverMain);
					return true;
			}

			return bResult;
		}

		/// <summary>
		/// In TransceiverMain inside a combat Level, moves to the next available caller, wrapping
		/// past the last to 0.
		/// </summary>
		protected override void PressedDown()
		{
			base.PressedDown();

			switch ((States)m_fsm.CurrentState)
			{
				case States.TransceiverMain:
					if (Scene2d.Active.TypeOfLevel == Scene2d.LevelType.Level)
					{
						// Example with five calls where only 0 and 2 are available: from 2 the
						// search tries 3, then 4, then 5, which wraps to 0, and stops at 0.
						int iNewCaller = m_iTransceiverNPCSelection + 1;
						// The loop stops only on an index within range whose m_callAvailable flag
						// is true.
						while (iNewCaller >= (int)TransceiverCall.Count || !m_callAvailable[iNewCaller])
						{
							if (iNewCaller >= (int)TransceiverCall.Count)
								iNewCaller = 0;
							else
								iNewCaller++;
						}
						// If the search lands on the current caller, SetTransceiverCallerInfo only
						// reapplies the buttons.
						SetTransceiverCallerInfo(iNewCaller);
					}
					
					break;
			}
		}

		/// <summary>
		/// Mirror of PressedDown: steps back, wrapping from -1 to the last call and skipping
		/// unavailable ones.
		/// </summary>
		protected override void PressedUp()
		{
			base.PressedUp();

			switch ((States)m_fsm.CurrentState)
			{
				case States.TransceiverMain:
					if (Scene2d.Active.TypeOfLevel == Scene2d.LevelType.Level)
					{
						// Example with five calls where only 0 and 2 are available: from 0 the
						// search tries -1, wraps to 4, then steps down to 3 and 2, and stops at 2.
						int iNewCaller = m_iTransceiverNPCSelection - 1;
						while (iNewCaller < 0 || !m_callAvailable[iNewCaller])
						{
							if (iNewCaller < 0)
								iNewCaller = (int)TransceiverCall.Count - 1;
							else
								iNewCaller--;
						}
						SetTransceiverCallerInfo(iNewCaller);
					}

					break;
			}
		}

		/// <summary>
		/// While idle the menu lets Back through at once; otherwise the base class decides.
		/// </summary>
		public override bool GoBack()
		{
			return m_fsm.IsInState((int)States.Idle) || base.GoBack();
		}

		/// <summary>
		/// Allow to set player on hud object
		/// </summary>
		public void Show(Player i_player, bool i_bShowSubMenu)
		{
			// The base call runs first; then the flag picks the full sub menu or the transceiver.
			base.Show(i_player);
			if (i_bShowSubMenu)
			{
				// The full sub menu opens on the first main row with the inventory list refilled,
				// then enters Main and plays the sub menu sound.
				m_mainSelection.ResetSelection();

				// Fill inventory
				FillInventory();

				m_fsm.SetState((int)States.Main);
				AudioManager.Singleton.PlaySound((int)SndID.Submenu);
			}
			else
			{
				// Outside combat the selection starts on the operator, since cycling is
				// disabled there and no other call can be reached.
				m_iTransceiverNPCSelection = Scene2d.Active.TypeOfLevel == Scene2d.LevelType.Level ? 0 : (int)TransceiverCall.Operator;
				// Only the host may call the operator. The spy boss call is offered while a
				// living, unfound boss exists in the scene, and the spy shock bomb call exactly
				// when the boss call is not.
				m_callAvailable[(int)TransceiverCall.Operator] = m_player.IsHost;
				m_callAvailable[(int)TransceiverCall.CadillacBoss] = HasUnfoundBoss();
				m_callAvailable[(int)TransceiverCall.CadillacShockBomb] = !m_callAvailable[(int)TransceiverCall.CadillacBoss];
				// TransceiverMain's constructor then shows the caller at
				// m_iTransceiverNPCSelection.
				m_fsm.SetState((int)States.TransceiverMain);
			}
		}

		/// <summary>
		/// Scans every game object in the active scene and returns true at the first Boss that is
		/// neither dead nor found; returns false when no such boss exists, including when there are
		/// no bosses.
		/// </summary>
		private bool HasUnfoundBoss()
		{
			foreach (GameObjectData gameObj in Scene2d.Active.GameObject2dList)
			{
				if (gameObj.m_gameObject is Boss)
				{
					Boss boss = (Boss)gameObj.m_gameObject;
					if (!boss.IsDead && !boss.IsFound)
						return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Clears the list, then adds one row per item type with a positive quantity whose info
		/// matches the highlighted section type, in ItemType order. A section with no matching
		/// items ends with an empty list.
		/// </summary>
		private void FillInventory()
		{
			m_inventorySelection.Clear();

			for (int i = 0; i < (int)ItemType.Count; i++)
			{
				if (m_player.Invntry.ItemQty[i] > 0)
				{
					// IsAssignableFrom accepts the section type itself and any class derived from
					// it.
					if(INVENTORY_SECTION_TYPE[m_inventorySectionSelection.Selection].
						IsAssignableFrom(ItemData.ItemInfos[(ItemType)i].GetType()))
					{
						GameItemSelectionItem item = new GameItemSelectionItem((ItemType)i, INVENTORY_ITEM_COUNT_OFFSET, m_player.Invntry, GameItemSelectionItem.DisplayType.Owned);
						m_inventorySelection.Add(item);
					}
				}
			}
		}

		/// <summary>
		/// Updates the proficiency description for the highlighted row. Row 0 (tag Count) or no
		/// selection stops the dialog.
		/// </summary>
		private void SetProficiencyInfo()
		{
			SelectionItem si = m_proficienciesSelection.SelectedItem;
			if (si != null && (ProficiencyType)si.Tag != ProficiencyType.Count)
			{
				LockStateSelectionItem lssi = (LockStateSelectionItem)si;
				ProficienciesData.ProficiencyInfo pi = ProficienciesData.GetInfo((ProficiencyType)si.Tag);
				// Locked entries show their unlock condition unless requirements are ignored;
				// Unlocked and JustUnlocked entries show the description.
				LocID locId = (m_player.IsIgnoringRequirement || lssi.State != LockState.Locked) ? pi.Description : pi.Condition;
				m_proficienciesDescription.Dlg.Play(LocUtils.GetText(locId), null);
			}
			else
				m_proficienciesDescription.Dlg.Stop();
		}

		private bool HandleTransceiverMainMenu()
		{
			//Check to see if they have a battery
			if (m_iTransceiverNPCSelection < (int)TransceiverCall.TributeCodeCallStart)
			{
				// A call costing 2 goes to Fail with 1 battery left and to Talk with 2 or more.
				if (GameInfo.Singleton.BatteriesLeft < TransceiverData.TRANSCEIVERCALL_INFO[m_iTransceiverNPCSelection].BPCost)
					m_fsm.ChangeState((int)States.TransceiverFail);
				else
					m_fsm.ChangeState((int)States.TransceiverTalk);

				// The confirm sound plays for both outcomes, and the press is reported as handled.
				AudioManager.Singleton.PlaySound((int)SndID.ConfirmButton);
				return true;
			}
			else
				//Invalid selection for now
				return false;
		}

		/// <summary>
		/// Selects a caller and refreshes its display, then reapplies the active buttons.
		/// </summary>
		private void SetTransceiverCallerInfo(int i_newCaller)
		{
			// Name, dialog and portrait change only when the caller actually changes.
			if (i_newCaller != m_iTransceiverNPCSelection)
			{
				m_iTransceiverNPCSelection = i_newCaller;
				m_transceiverCaller.Text = TransceiverData.TRANSCEIVERCALL_INFO[m_iTransceiverNPCSelection].Name;

				m_transceiverDialog.Dlg.Play(LocManager.Singleton.GetString((int)TransceiverData.TRANSCEIVERCALL_INFO[m_iTransceiverNPCSelection].Description), null);

				// The calls from TributeCodeCallStart upward start on animation NPC + 1. StateTransceiverMain
				// switches them to animation NPC once the dialog line ends. The standard calls use
				// animation 0.
				if (m_iTransceiverNPCSelection >= (int)TransceiverCall.TributeCodeCallStart)
				{
					m_transceiverNPC.Animator.CurrentAnimation = (int)TransceiverData.TRANSCEIVERCALL_INFO[m_iTransceiverNPCSelection].NPC + 1;
				}
				else
					m_transceiverNPC.Animator.CurrentAnimation = 0;
			}

			// Cancel is always offered. Accept is offered only for the standard calls below
			// TributeCodeCallStart, matching HandleTransceiverMainMenu, which rejects the rest. This runs even
			// when the caller is unchanged, so the buttons are re-applied on every call.
			ActiveButtons = (MenuButtons)((int)MenuButtons.Cancel | (m_iTransceiverNPCSelection >= (int)TransceiverCall.TributeCodeCallStart ? 0 : (int)MenuButtons.Confirm));
		}
		#endregion

		#region States

		/// <summary>
		/// All steps are empty; being in this state is what the rest of the class reads as the menu
		/// being closed.
		/// </summary>
		public void StateIdle(FSM.StateStep i_stateStep, float i_fDeltaTime)
		{
			switch (i_stateStep)
			{
				case FSM.StateStep.Constructor:
					break;

				case FSM.StateStep.Tick:
					break;

				case FSM.StateStep.Destructor:
					break;
			}
		}

		/// <summary>
		/// Main list screen. The constructor sets the buttons, window and focus, the Tick step
		/// scrolls the minimap, and the Destructor hides the window and drops the scroll button.
		/// </summary>
		public void StateMain(FSM.StateStep i_stateStep, float i_fDeltaTime)
		{
			switch (i_stateStep)
			{
				case FSM.StateStep.Constructor:
					{
						// Touch controllers get no minimap scroll button.
						ActiveButtons = MenuButtons.Cancel | MenuButtons.Confirm;
						if (m_menu.Ctrl.GetControllerType() != ParisInputType.Touch)
							ActiveButtons |= MenuButtons.ScrollMinimap;

						m_mainWindow.Visible = true;
						m_statusWindow.Visible = false;
						m_menu.Focus = m_mainSelection;
						m_missionInfoWindow.Visible = false;
						// The minimap is recentred on the player only when not returning from one
						// of the four child screens, so a scrolled map keeps its position after
						// backing out.
						if (m_fsm.PreviousState != (int)States.InventorySection && m_fsm.PreviousState != (int)States.MissionInfo && m_fsm.PreviousState != (int)States.Status && m_fsm.PreviousState != (int)States.Proficiencies)
						{
							m_minimap.Show(m_player);
						}
					}
					break;

				case FSM.StateStep.Tick:
					{
						// A sight reset recentres the map on the player instead of scrolling it.
						if (m_player.Controller.ResetSight())
						{
							m_minimap.Show(m_player);
						}
						else
						{
							// Stick (1, 0.5) at 300 units per second over 0.1 s: Y is negated,
							// giving a move of (30, -15).
							Vector2 vSight = m_player.Controller.GetSightDirection();
							vSight.Y = -vSight.Y;
							m_minimap.MiniMapPos += vSight * MINIMAP_SPEED * (float)i_fDeltaTime;
						}
					}
					break;

				case FSM.StateStep.Render:
					break;

				case FSM.StateStep.Destructor:
					{
						// Clearing only the scroll bit leaves the other button flags for the next
						// state to set.
						m_mainWindow.Visible = false;
						ActiveButtons &= ~MenuButtons.ScrollMinimap;
					}
					break;

			}
		}

		/// <summary>
		/// Section picker. Its cursor is kept when returning from the item list and reset
		/// otherwise.
		/// </summary>
		public void StateInventorySection(FSM.StateStep i_stateStep, float i_fDeltaTime)
		{
			switch (i_stateStep)
			{
				case FSM.StateStep.Constructor:
					{
						ActiveButtons = MenuButtons.Cancel | MenuButtons.Confirm;
						m_menu.Focus = m_inventorySectionSelection;
						m_inventorySectionWindow.Visible = true;
						// Coming back from Inventory keeps the section the player had chosen.
						if (m_fsm.PreviousState != (int)States.Inventory)
							m_inventorySectionSelection.ResetSelection();
					}
					break;

				case FSM.StateStep.Tick:
					break;

				case FSM.StateStep.Destructor:
					{
						m_inventorySectionWindow.Visible = false;
					}
					break;

			}

		}

		/// <summary>
		/// Item list for the chosen section. Only Cancel is offered, and the description follows
		/// the highlighted row.
		/// </summary>
		public void StateInventory(FSM.StateStep i_stateStep, float i_fDeltaTime)
		{
			switch (i_stateStep)
			{
				case FSM.StateStep.Constructor:
					{
						ActiveButtons = MenuButtons.Cancel;
						m_menu.Focus = m_inventorySelection;
						m_inventoryWindow.Visible = true;
						
						// Refilled on every entry, since the section may have changed since Show.
						FillInventory();

						m_inventorySelection.ResetSelection();
						// With no items the description is stopped, because there is no row to
						// read.
						if (m_inventorySelection.Items.Count > 0)
							m_inventoryDescription.Dlg.Play(LocManager.Singleton.GetString(((GameItemSelectionItem)m_inventorySelection.SelectedItem).ItemInfo.DescriptionLocID), null);
						else
							m_inventoryDescription.Dlg.Stop();
					}
					break;

				case FSM.StateStep.Tick:
					{
						// Highlighted rows are cast to GameItemSelectionItem, which is the only
						// row type FillInventory adds.
						if (m_inventorySelection.Changed == true)
							m_inventoryDescription.Dlg.Play(LocManager.Singleton.GetString(((GameItemSelectionItem)m_inventorySelection.SelectedItem).ItemInfo.DescriptionLocID), null);
					}
					break;

				case FSM.StateStep.Destructor:
					{
						m_inventoryWindow.Visible = false;
					}
					break;

			}

		}

		/// <summary>
		/// Mission info screen. Completion values and colours are refreshed only when entering from
		/// Main.
		/// </summary>
		public void StateMissionInfo(FSM.StateStep i_stateStep, float i_fDeltaTime)
		{
			switch (i_stateStep)
			{
				case FSM.StateStep.Constructor:
					{
						ActiveButtons = MenuButtons.Cancel;
						m_missionInfoWindow.Visible = true;
						// The refresh reads MissionData.CurrentMission directly.
						if (m_fsm.PreviousState == (int)States.Main)
						{
							// Refresh completion text
							MissionInfo mi = MissionData.CurrentMission;
							m_missionInfoMainValue.OverrideString = mi.MainMission.Completion;
							// Completed objectives use the normal colour; the rest are greyed.
							m_missionInfoMainValue.TextColor = mi.MainMission.Completed ? TEXT_COLOR : TEXT_COLOR_GREYED;

							if (mi.SecondaryMissions != null)
							{
								if (mi.SecondaryMissions.Length >= 1)
								{
									m_missionInfoSubAValue.OverrideString = mi.SecondaryMissions[0].Completion;
									m_missionInfoSubAValue.TextColor = mi.SecondaryMissions[0].Completed ? TEXT_COLOR : TEXT_COLOR_GREYED;
								}
								else
									m_missionInfoSubAValue.Visible = false;

								if (mi.SecondaryMissions.Length >= 2)
								{
									m_missionInfoSubBValue.OverrideString = mi.SecondaryMissions[1].Completion;
									m_missionInfoSubBValue.TextColor = mi.SecondaryMissions[1].Completed ? TEXT_COLOR : TEXT_COLOR_GREYED;
								}
								else
									m_missionInfoSubBValue.Visible = false;
							}
							else
							{
								m_missionInfoSubAValue.Visible = false;
								m_missionInfoSubBValue.Visible = false;
							}
						}
					}
					break;

				case FSM.StateStep.Tick:
					break;

				case FSM.StateStep.Render:
					break;

				// The window is not hidden here; StateMain's constructor hides it.
				case FSM.StateStep.Destructor:
					break;
			}
		}

		/// <summary>
		/// Quit warning reached from the operator call. It greys the mission info text while shown
		/// and clears that override on exit.
		/// </summary>
		public void StateAbandonMission(FSM.StateStep i_stateStep, float i_fDeltaTime)
		{
			switch (i_stateStep)
			{
				case FSM.StateStep.Constructor:
					{
						ActiveButtons = MenuButtons.Cancel | MenuButtons.Confirm;
						m_menu.Focus = m_quitWarningSelection;
						// Each visit starts on Yes, index 0.
						m_quitWarningSelection.ResetSelection();
						m_quitWarningDialog.Visible = true;
						// A null ForcedTextColor in the Destructor removes the override.
						m_missionInfoWindow.ForcedTextColor = TEXT_COLOR_GREYED;
					}
					break;

				case FSM.StateStep.Tick:
					break;

				case FSM.StateStep.Render:
					break;

				case FSM.StateStep.Destructor:
					{
						m_quitWarningDialog.Visible = false;
						m_missionInfoWindow.ForcedTextColor = null;
					}
					break;
			}
		}

		/// <summary>
		/// Status sheet, filled on every entry from the player's current equipment and save. Only
		/// Cancel and the active skills button are offered, and the Y action opens ActiveSkills.
		/// </summary>
		public void StateStatus(FSM.StateStep i_stateStep, float i_fDeltaTime)
		{
			switch (i_stateStep)
			{
				case FSM.StateStep.Constructor:
					{
						// The Y button is relabelled Active Skills here.
						ActiveButtons = MenuButtons.Cancel | MenuButtons.MenuActionY;
						m_buttonDisplay.SetLocID(MenuButtons.MenuActionY, LocID.mnuActiveSkills);
						m_menu.Focus = null;
						m_statusWindow.Visible = true;
						m_statusPlayerName.OverrideString = m_player.CurrentSave.PlayerName;
						int iActualItemCount = 0;
						// Equipped items are packed into the first rows. If slot 0 is empty and
						// slot 1 holds an item, row 0 shows slot 1's item and row 1 stays hidden.
						for (int i = 0; i < 2; i++)
						{
							m_statusItemName[i].Visible = false;
							m_statusItemCount[i].Visible = false;
							ItemType itmType = m_player.Invntry.EquippedItems[i].ItmType;
							if (itmType != ItemType.None)
							{
								m_statusItemName[iActualItemCount].Visible = true;
								m_statusItemCount[iActualItemCount].Visible = true;

								m_statusItemName[iActualItemCount].OverrideString = ItemData.GetItemInfo(itmType).Name;
								m_statusItemCount[iActualItemCount].Value = (int)m_player.Invntry.EquippedItems[i].QTY;
								iActualItemCount++;
							}
						}
						// The carried weight covers only the equipped item slots.
						m_statusItemsCarriedWt.Value = ItemData.CalculateEquippedItemsWeight(m_player.Invntry.EquippedItems) ;
						m_statusTimePlayed.OverrideString = MissionInfo.ConvertTimeToString(m_player.CurrentSave.TimePlayed);

						// Rank info
						m_statusRank.Text = (LocID)PlayerSettings.RANK_LOC_ID[(int)m_player.Rank];
						m_statusRankPoints.Value = m_player.RankPoints;
						// The top rank shows "--"; other ranks show the requirement of the next
						// rank, indexed by Rank + 1.
						if (m_player.Rank == Ranks.General5Star)
							m_statusNextRankPoints.StringValue = "--";
						else
							m_statusNextRankPoints.Value = MissionData.RANK_RP_REQUIREMENT[(int)m_player.Rank + 1];

						m_statusFunds.Value = m_player.Invntry.Money;

						// Armor info
						m_statusArmor.Text = (LocID)BodyArmorData.ARMORINFO[(int)m_player.Invntry.BodyArmor].NameLocID;
						
						m_statusHP.OverrideString = string.Format(LocManager.Singleton.GetString((int)LocID.mnuHPFormat), m_player.HP, m_player.MaxHP);

						// Weapon info
						m_statusWeaponName.OverrideString = ItemData.GetGunName(m_player.Invntry.EquippedWeapon);
						m_statusWeaponWt.Value = ItemData.CalculatePartsStats(m_player.Invntry.EquippedWeapon)[(int)PartStats.WT];
						// The format embeds the magazine size, so 12 rounds of 30 reads "12/30".
						m_statusWeaponAmmo.Format = "{0}/" + m_player.Weapon.MaxAmmo.ToString();
						m_statusWeaponAmmo.Value = m_player.Weapon.Ammo;
						m_statusWeaponAttack.Value = (int)m_player.Weapon.RawPower;
						// ElementalType.Count means no element and shows "--"; otherwise the
						// format is the element name, " - ", then the power.
						if (m_player.Weapon.ElmType != ElementalType.Count)
						{
							m_statusWeaponElemental.Value = (int)m_player.Weapon.ElemPower;
							m_statusWeaponElemental.Format = LocManager.Singleton.GetString(ItemData.ELEMENT_LOC_ID[(int)m_player.Weapon.ElmType]) + " - {0}";
						}
						else
							m_statusWeaponElemental.StringValue = "--";

						// Knife info
						KnifeInfo ki = ItemData.GetItemInfo<KnifeInfo>(m_player.Invntry.EquippedMeleeWeapon);
						m_statusKnifeName.Text = (LocID)ki.NameLocID;
						m_statusKnifeWt.Value = ki.Weight;
						m_statusKnifeAttack.Value = (int)m_player.MeleeWeap.RawDamage;
						if (ki.ElmType != ElementalType.Count)
						{
							m_statusKnifeElemental.Value = (int)m_player.MeleeWeap.ElementalDamage;
							m_statusKnifeElemental.Format = LocManager.Singleton.GetString(ItemData.ELEMENT_LOC_ID[(int)ki.ElmType]) + " - {0}";
						}
						else
							m_statusKnifeElemental.StringValue = "--";

						// Bionics info
						m_statusBionicWt.Value = ItemData.CalculateModWeight(m_player.Invntry.Mods);
						// Bionic weight is the mods' weight plus the cumulative Degrease and
						// Clumsy values.
						m_statusBionicWt.Value += m_player.Invntry.GetModFXCumulativeValue(ModFX.Degrease);
						m_statusBionicWt.Value += m_player.Invntry.GetModFXCumulativeValue(ModFX.Clumsy);
						for (int i = 0; i < 2; i++)
						{
							if (m_player.Invntry.Mods[i] == ItemType.None)
							{
								m_statusBionicName[i].OverrideString = "--";
							}
							else
							{
								m_statusBionicName[i].OverrideString = ItemData.GetItemInfo(m_player.Invntry.Mods[i]).Name;
							}
						}

						// A holstered gun leaves out the weapon weight, and Degrease is added
						// again here. For carried 5, bionic 4, knife 2, weapon 6 and Degrease 1
						// with the gun out, the total is 18.
						if (m_player.GunHolstered)
							m_statusTotalWt.Value = m_statusItemsCarriedWt.Value + m_statusBionicWt.Value + m_statusKnifeWt.Value + m_player.Invntry.GetModFXCumulativeValue(ModFX.Degrease);
						else
							m_statusTotalWt.Value = m_statusItemsCarriedWt.Value + m_statusBionicWt.Value + m_statusKnifeWt.Value + m_statusWeaponWt.Value + m_player.Invntry.GetModFXCumulativeValue(ModFX.Degrease);
						// The weight description comes from the player's CurrentWeight, not from
						// the total computed above.
						m_statusWtDesc.Text = (LocID)PlayerSettings.WEIGHT_DESCRIPTION_LOC_ID[(int)m_player.CurrentWeight];
					}
					break;

				case FSM.StateStep.Tick:
					{
						// The Abandon control acts as the Y action that opens active skills.
						if (m_player.Controller.Abandon())
						{
							m_fsm.ChangeState((int)States.ActiveSkills);
						}
					}
					break;

				case FSM.StateStep.Render:
					break;

				case FSM.StateStep.Destructor:
					{
					}
					break;
			}
		}

		/// <summary>
		/// Proficiency picker. It syncs lock states from the save, puts the cursor on the equipped
		/// entry and clears JustUnlocked marks as rows are highlighted.
		/// </summary>
		public void StateProficiencies(FSM.StateStep i_stateStep, float i_fDeltaTime)
		{
			switch (i_stateStep)
			{
				case FSM.StateStep.Constructor:
					{
						m_menu.Focus = m_proficienciesSelection;

						m_mainWindow.Visible = false;
						m_proficienciesWindow.Visible = true;
						m_proficienciesName.Text = m_player.Invntry.EquippedProficiency == ProficiencyType.Count ? LocID.mnuNone : ProficienciesData.GetInfo(m_player.Invntry.EquippedProficiency).Name;

						// Proficiency unlocks are updated before the lock states below are read.
						m_player.UpdateProficiencies();

						((LockStateSelectionItem)m_proficienciesSelection.Items[0]).State = LockState.Unlocked;
						// Row i + 1 mirrors save entry i, or shows Unlocked when the player
						// ignores requirements; row 0 is always Unlocked.
						for (int i = 0; i < (int)ProficiencyType.Count; i++)
						{
							((LockStateSelectionItem)m_proficienciesSelection.Items[i + 1]).State = m_player.IsIgnoringRequirement ? LockState.Unlocked : m_player.CurrentSave.ProficiencyLockState[i];
						}

						m_proficienciesSelection.ResetSelection();
						// Equipped type 3 puts the cursor on row 4; no proficiency selects row 0.
						m_proficienciesSelection.Selection = m_player.Invntry.EquippedProficiency == ProficiencyType.Count ? 0 : (int)m_player.Invntry.EquippedProficiency + 1;
						SetProficiencyInfo();
					}
					break;

				case FSM.StateStep.Tick:
					{
						// Highlighting a JustUnlocked row marks it Unlocked in the save, using
						// selection - 1 to map the row back to its type.
						if (m_proficienciesSelection.SelectedItem != null && !m_proficienciesSelection.SelectedItem.Disabled &&
							m_proficienciesSelection.Selection > 0 && m_player.CurrentSave.ProficiencyLockState[m_proficienciesSelection.Selection - 1] == LockState.JustUnlocked)
							m_player.CurrentSave.ProficiencyLockState[m_proficienciesSelection.Selection - 1] = LockState.Unlocked;
						if (m_proficienciesSelection.Changed == true)
							SetProficiencyInfo();
					}
					break;

				case FSM.StateStep.Destructor:
					{
						m_proficienciesWindow.Visible = false;
					}
					break;
			}
		}

		/// <summary>
		/// Caller list. The constructor sets the portraits and caller text, the Tick step handles
		/// tribute callers and loops the radio sound, and the Render step draws the batteries.
		/// </summary>
		public void StateTransceiverMain(FSM.StateStep i_stateStep, float i_fDeltaTime)
		{
			switch (i_stateStep)
			{
				case FSM.StateStep.Constructor:
					{
						ActiveButtons = MenuButtons.Cancel | MenuButtons.Confirm;
						m_menu.Focus = null;
						m_transceiverWindow.Visible = true;
						m_transceiverMenuArrows.Visible = true;
						m_transceiverQuestion.Visible = false;
						//Set player
						switch (m_player.Type)
						{
							// Each of the four player types uses animation type + 1; any other
							// type keeps its current animation.
							case PlayerType.Empress:
								m_transceiverPlayer.Animator.CurrentAnimation = (int)PlayerType.Empress + 1;
								break;
							case PlayerType.King:
								m_transceiverPlayer.Animator.CurrentAnimation = (int)PlayerType.King + 1;
								break;
							case PlayerType.Playertwo:
								m_transceiverPlayer.Animator.CurrentAnimation = (int)PlayerType.Playertwo + 1;
								break;
							case PlayerType.PlayerBot:
								m_transceiverPlayer.Animator.CurrentAnimation = (int)PlayerType.PlayerBot + 1;
								break;
						}
						//Set npc
						m_transceiverNPC.Animator.CurrentAnimation = 0;
						// Shows the caller that Show or the up/down handlers selected.
						m_transceiverCaller.Text = TransceiverData.TRANSCEIVERCALL_INFO[m_iTransceiverNPCSelection].Name;
						m_transceiverDialog.Dlg.Play(LocManager.Singleton.GetString((int)TransceiverData.TRANSCEIVERCALL_INFO[m_iTransceiverNPCSelection].Description), null);
					}
					break;

				case FSM.StateStep.Tick:
					{
						//Check to see if we activated a new one, then cycle through all the call types
						if (!m_bTributeCodeActive && m_bJustActivatedTributeCode)
						{
							// When the code is newly entered, a random caller from the tribute
							// range is shown.
							SetTransceiverCallerInfo(ParisMath.GetRandom((int)TransceiverCall.TributeCodeCallStart, (int)TransceiverCall.JeanRambois));
						}

						// Tribute-range callers switch from NPC + 1 to NPC once their line ends,
						// and loop the monitor sound; standard calls loop radio noise.
						if (m_iTransceiverNPCSelection >= (int)TransceiverCall.TributeCodeCallStart)
						{
							if (m_transceiverDialog.Dlg.OnEndOfLine && m_transceiverNPC.Animator.CurrentAnimation == (int)TransceiverData.TRANSCEIVERCALL_INFO[m_iTransceiverNPCSelection].NPC + 1)
								m_transceiverNPC.Animator.CurrentAnimation = (int)TransceiverData.TRANSCEIVERCALL_INFO[m_iTransceiverNPCSelection].NPC;
							// Played every tick while this state is active.
							AudioManager.Singleton.PlaySound((int)SndID.RadioMonitor_Loop);
						}
						else
							AudioManager.Singleton.PlaySound((int)SndID.RadioNoiseLoop);
					}
					break;

				case FSM.StateStep.Render:
					// The battery count is drawn in every transceiver state.
					RenderTransceiver();
					break;

				case FSM.StateStep.Destructor:
					{
						// Only the arrows are hidden; the window stays up for the Fail, Talk and
						// Confirm states.
						m_transceiverMenuArrows.Visible = false;
					}
					break;

			}
		}

		/// <summary>
		/// Shown when batteries are short. Only Cancel is offered, and it returns to the caller
		/// list.
		/// </summary>
		public void StateTransceiverFail(FSM.StateStep i_stateStep, float i_fDeltaTime)
		{
			switch (i_stateStep)
			{
				case FSM.StateStep.Constructor:
					{
						// The NPC portrait switches to the call's animation and plays its fail
						// line.
						ActiveButtons = MenuButtons.Cancel;
						m_transceiverNPC.Animator.CurrentAnimation = (int)TransceiverData.TRANSCEIVERCALL_INFO[m_iTransceiverNPCSelection].NPC;
						m_transceiverDialog.Dlg.Play(LocManager.Singleton.GetString((int)TransceiverData.TRANSCEIVERCALL_INFO[m_iTransceiverNPCSelection].Fail), null);
					}
					break;

				case FSM.StateStep.Tick:
					{
						AudioManager.Singleton.PlaySound((int)SndID.RadioMonitor_Loop);
					}
					break;

				case FSM.StateStep.Render:
					RenderTransceiver();
					break;

				case FSM.StateStep.Destructor:
					break;
			}
		}

		/// <summary>
		/// Plays the call's talk line and moves to the confirm prompt once the line ends.
		/// </summary>
		public void StateTransceiverTalk(FSM.StateStep i_stateStep, float i_fDeltaTime)
		{
			switch (i_stateStep)
			{
				case FSM.StateStep.Constructor:
					{
						// Focus goes to the dialog, so input drives the text rather than a list.
						m_menu.Focus = m_transceiverDialog;
						m_transceiverNPC.Animator.CurrentAnimation = (int)TransceiverData.TRANSCEIVERCALL_INFO[m_iTransceiverNPCSelection].NPC;
						m_transceiverDialog.Dlg.Play(LocManager.Singleton.GetString((int)TransceiverData.TRANSCEIVERCALL_INFO[m_iTransceiverNPCSelection].Talk), null);
					}
					break;

				case FSM.StateStep.Tick:
					{
						AudioManager.Singleton.PlaySound((int)SndID.RadioMonitor_Loop);
						// The end of the talk line leads straight to the confirm prompt.
						if (m_transceiverDialog.Dlg.OnEndOfLine)
						{
							m_fsm.ChangeState((int)States.TransceiverConfirm);
						}
					}
					break;

				case FSM.StateStep.Render:
					RenderTransceiver();
					break;

				case FSM.StateStep.Destructor:
					break;
			}
		}

		/// <summary>
		/// Yes/No prompt for the selected call. Accept acts on the answer, and the Destructor hides
		/// both the window and the question.
		/// </summary>
		public void StateTransceiverConfirm(FSM.StateStep i_stateStep, float i_fDeltaTime)
		{
			switch (i_stateStep)
			{
				case FSM.StateStep.Constructor:
					{
						// The confirm window and its selection are the ones Accept reads in
						// TransceiverConfirm.
						m_confirmWnd.Visible = true;
						m_menu.Focus = m_confirmSelection;
						m_confirmSelection.ResetSelection();
						m_transceiverQuestion.Visible = true;
						// The call's BPCost fills {0} in its confirm text, so a cost of 2 shows as
						// 2.
						m_transceiverQuestion.Dlg.Play(string.Format(LocManager.Singleton.GetString((int)TransceiverData.TRANSCEIVERCALL_INFO[m_iTransceiverNPCSelection].Confirm),
							TransceiverData.TRANSCEIVERCALL_INFO[m_iTransceiverNPCSelection].BPCost), null);
					}
					break;

				case FSM.StateStep.Tick:
					{
						AudioManager.Singleton.PlaySound((int)SndID.RadioMonitor_Loop);
					}
					break;

				case FSM.StateStep.Render:
					RenderTransceiver();
					break;

				case FSM.StateStep.Destructor:
					{
						m_confirmWnd.Visible = false;
						m_transceiverQuestion.Visible = false;
					}
					break;
			}
		}

		/// <summary>
		/// Active skills list opened from the status sheet. The status text is greyed while it is
		/// open.
		/// </summary>
		public void StateActiveSkills(FSM.StateStep i_stateStep, float i_fDeltaTime)
		{
			switch (i_stateStep)
			{
				case FSM.StateStep.Constructor:
					{
						ActiveButtons = MenuButtons.Cancel;
						m_menu.Focus = m_activeSkillList;
						m_activeSkillWindow.Visible = true;
						// Greys the status sheet underneath; the Destructor clears the override
						// with null.
						m_statusWindow.ForcedTextColor = TEXT_COLOR_GREYED;
						// The list is rebuilt on every entry, so it reflects the current
						// equipment.
						ListSkills();
					}
					break;

				case FSM.StateStep.Tick:
					{
						if (m_activeSkillList.Changed == true)
							UpdateActiveSkillDescription();

						// The same Abandon control that opened this screen returns to the status
						// sheet.
						if (m_player.Controller.Abandon())
						{
							m_fsm.ChangeState((int)States.Status);
						}
					}
					break;

				case FSM.StateStep.Render:
					break;

				case FSM.StateStep.Destructor:
					{
						// Hides the skills window and removes the forced colour from the status
						// window.
						m_activeSkillWindow.Visible = false;
						m_statusWindow.ForcedTextColor = null;
					}
					break;
			}
		}
		#endregion
	}
}

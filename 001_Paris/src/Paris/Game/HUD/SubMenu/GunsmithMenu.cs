/*
 * Runs the gunsmith NPC screen as a state machine on top of NPCMenu. From its main menu the player
 * can browse, equip or build gun parts slot by slot, save or equip gun sets across 15 pages,
 * upgrade body armor, talk, or leave. Init finds every widget in the loaded menu content by name
 * and fills the fixed selection lists, and AddStates registers one handler per GunSmithStates
 * value; each handler's Constructor and Destructor steps show, hide, grey and focus widgets. The
 * input overrides and Tick switch on the current state and call ChangeState, often reading
 * PreviousState to decide whether to rebuild a list or replay text. The part browser shares state
 * through m_partListSelection, the category cursor m_weaponPartsSelection and the text of the
 * category and stats labels, and it writes the player's EquippedWeapon, SavedSets, Money, ItemQty
 * and BodyArmor directly.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Paris.Engine;
using Paris.Engine.Audio;
using Paris.Engine.Context;
using static Paris.Engine.Graphics.Renderer;
using Paris.Engine.Messaging;
using Paris.Engine.Menu.Control;
using Paris.Engine.System.Localisation;
using Paris.Game.Actor;
using Paris.Game.Data;
using Paris.Game.Menu.Control;
using Paris.Menu;
using Paris.System.FSM;

namespace Paris.Game.HUD.SubMenu
{
  /// <summary>
  /// Adds its own states after the inherited ones and reuses inherited widgets such as
  /// m_mainSelection, m_confirmWnd, m_confirmSelection, m_descriptionDlg, m_talkWnd and
  /// m_talkMainWnd, which this class does not declare.
  /// </summary>
  public class GunsmithMenu : NPCMenu
  {
        #region Static consts

        /// <summary>
        /// Numbered from 2, and every value must stay distinct from the base States values, because
        /// Accept's switch mixes States.Main with these cases. The sequence matches the order in
        /// which AddStates registers the handlers, so change both together.
        /// </summary>
        protected enum GunSmithStates
        {
            WeaponMain = 2,
            WeaponParts,
            BuildParts,
            ConfirmBuildParts,
            HelpBuildParts,
            WarningAmmoTypeInvalid,
            UpgradeBodyArmor,
            GunSetSave,
            GunSetEquip,
            GunSetConfirm,
            ArmorMissingRequirements,

            Count,
            /// <summary>
            /// Custom equals Count, the first number past the last gunsmith state.
            /// </summary>
            Custom = Count
        }


        /// <summary>
        /// Runs parallel to MAIN_MENU_DESCRIPTION_LOC and follows MainMenuItems order. Init adds
        /// entry i with description i as its Tag, and Accept casts the selected index to
        /// MainMenuItems, so all three must be reordered together.
        /// </summary>
        private static readonly int[] MAIN_MENU_LOC = {(int)LocID.mnuWeapon, (int)LocID.mnuBodyArmor,
                                                       (int)LocID.mnuTalk,
                                                       (int)LocID.mnuLeave};
        private static readonly int[] MAIN_MENU_DESCRIPTION_LOC = {(int)LocID.mnuWeaponDescription, (int)LocID.mnuBodyArmorDescription, (int)LocID.mnuTalkDescription, (int)LocID.mnuLeaveDescription};

        /// <summary>
        /// Entry order must match WeaponMenuItems (Customize, EquipASet, SaveASet), because Accept
        /// casts m_mainWeaponSelection.Selection to that enum. WEAPON_MENU_DESCRIPTION_LOC is
        /// indexed by the same cursor.
        /// </summary>
        private static readonly int[] WEAPON_MENU_LOC = {(int)LocID.mnuCustomizeWeapon, (int)LocID.mnuEquipSet, (int)LocID.mnuSaveSet};
        private static readonly int[] WEAPON_MENU_DESCRIPTION_LOC = {(int)LocID.mnuCustomizeDescription, (int)LocID.mnuEquipASet, (int)LocID.mnuSaveASet};
        /// <summary>
        /// Indexed by the category cursor m_weaponPartsSelection. Init adds that cursor's entries
        /// in WeaponParts order starting at Receiver, so these descriptions must follow the same
        /// order.
        /// </summary>
        private static readonly int[] WEAPON_PARTS_MENU_DESCRIPTION_LOC = {(int)LocID.mnuReceiverDescription, (int)LocID.mnuBarrelDescription, (int)LocID.mnuMagazineDescription,
                                                                           (int)LocID.mnuSightDescription, (int)LocID.mnuStockDescription, (int)LocID.mnuAmmunitionDescription};

        /// <summary>
        /// Offset handed to every GameItemSelectionItem that BuildPartList creates with
        /// DisplayType.Price.
        /// </summary>
        private static readonly Vector2 BUILD_PARTS_ITEM_PRICE_OFFSET = new Vector2(152, 0);
        /// <summary>
        /// Position the shared confirm dialog is moved to, for both the part-build confirmation and
        /// the gun-set confirmation.
        /// </summary>
        private static readonly Vector2 BUILD_PARTS_CONFIRM_POS = new Vector2(264, 208);
        /// <summary>
        /// Order matches MAIN_MENU_LOC; Count is not a menu entry.
        /// </summary>
        private enum MainMenuItems
        {
            Weapon,
            UpgradeBodyArmor,
            Talk,
            Leave,

            Count,
        }
        #endregion consts

        private enum WeaponMenuItems
        {
            Customize,
            EquipASet,
            SaveASet,

            Count
        }







        #region Constants

        #region Game HUD GameObjects

        /// <summary>
        /// Menu content loaded by Init. Every name constant below must exist in it, because Init
        /// casts each GetGameObjectByName result straight to its control type.
        /// </summary>
        private const string GAME_MENU = @"Menu\Project\Gunsmith";

        #region Main weapon menu
        private const string WEAPON_MENU_SELECTION = "WeaponMenuSelection";
        private const string WEAPON_MENU_MAIN = "WeaponMenu";
        #endregion main weapon menu

        #region Weapon parts menu
        private const string WEAPON_PARTS_WINDOW = "WeaponPartMenu";
        private const string WEAPON_PARTS_SELECTION = "WeaponPartSelection";
        /// <summary>
        /// Used as a prefix: Init appends the slot index to it, once per weapon part.
        /// </summary>
        private const string WEAPON_PARTS_EQUIPPED = "WeaponPartEquipped";
        /// <summary>
        /// Button that opens the related-parts list. It is visible only while the part equipped in
        /// the browsed slot belongs to a Gun with more than one part.
        /// </summary>
        private const string WEAPON_BUILD_RELATED = "BuildRelatedParts";
        #endregion weapon parts menu

        #region Build part menu
        private const string BUILD_PARTS_WINDOW = "NewBuildPartMenu";
        private const string BUILD_PARTS_SELECTION = "NewBuildPartSelection";
        private const string BUILD_PARTS_REQ_MATS = "NewBuildPartMatsReq";
        private const string BUILD_PARTS_STATS = "NewBuildStats";
        private const string BUILD_PARTS_INSTRUC = "NewBuildPartInstruc";
        private const string BUILD_PARTS_MONEY = "NewBuildPartMoney";
        private const string BUILD_PARTS_TYPE = "NewBuildPartGunType";
        private const string BUILD_PARTS_GUN = "NewBuildPartGun";
        private const string BUILD_PARTS_GUN_NAME = "NewBuildPartGunName";
        private const string BUILD_PARTS_CATEGORY = "NewBuildPartCategory";
        private const string BUILD_PARTS_AMMUNITION_TYPE = "NewBuildPartAmmunitionType";
        private const string BUILD_PARTS_ITEM_CLASS = "NewBuildItemClass";
        private const string BUILD_PARTS_FILTER_SELECTION = "NewBuildPartFilter";
        private const string BUILD_PARTS_STATS_FILTER = "NewBuildPartStatFilter";

        #endregion build part menu

        #region Upgrade Armor Window Components
        private const string UPGRADE_ARMOR_WINDOW = "UpgradeArmorWindow";
        private const string UPGRADE_ARMOR_MATS = "UpgradeArmorMats";
        private const string UPGRADE_ARMOR_SELECTION = "UpgradeArmorSelection";
        private const string UPGRADE_ARMOR_PREVIOUS_TEXT = "UpgradeArmorPreviousText";
        private const string UPGRADE_ARMOR_NEXT_TEXT = "UpgradeArmorNextText";
        private const string UPGRADE_ARMOR_OK_SELECTION = "UpgradeArmorOkSelection";
        private const string UPGRADE_ARMOR_ERROR_DIALOG = "UpgradeErrorDialog";
        private const string UPGRADE_ARMOR_MONEY = "UpgradeArmorMoney";

        #endregion Upgrade Armor Window Components

        #region Help Window

        private const string HELP_WINDOW = "HelpBuildPart";

        #endregion Help Window

        #region Gun Set Window Components
        private const string GUN_SET_WINDOW = "GunSetWindow";
        private const string GUN_SET_CLASS = "GunSetClass";
        private const string GUN_SET_GUN = "GunSetGun";
        private const string GUN_SET_INSTRUC = "GunSetInstruc";
        private const string GUN_SET_ID = "GunSetID";
        private const string GUN_SET_TITLE = "GunSetTitle";
        /// <summary>
        /// Prefix that Init completes with 0 to 5 to find the six part-name labels of the gun-set
        /// page.
        /// </summary>
        private const string GUN_SET_PART_NAME = "GunSetPart";
        private const string GUN_SET_NAME = "GunSetName";
        private const string GUN_SET_PART_STATS = "GunSetPartStats";
        private const string GUN_SET_PART_AMMUNITION_TYPES = "GunSetAmmunitionType";
        #endregion Gun Set Window

        #region Warning ammo component
        private const string WARNING_AMMO_WINDOW = "WarningAmmo";
        private const string WARNING_AMMO_SELECTION = "WarningAmmoSelection";
        #endregion Warning ammo component

        #endregion GameHUD GameObjects



        #endregion Constants



        #region Variables

        #region Main Weapon menu Comp
        private SelectionMenuControl    m_mainWeaponSelection = null;
        private MenuTextureControl      m_mainWeaponMenu = null;
        #endregion Main Weapon Menu Comp

        #region Weapon Parts Comps
        private MenuTextureControl  m_weaponPartsMenu = null;
        /// <summary>
        /// One label per weapon-part slot, found in Init by index suffix and refilled each time
        /// StateWeaponParts starts.
        /// </summary>
        private MenuTextControl[]   m_weaponPartsEquipped = new MenuTextControl[6];
        private ButtonControl       m_buildRelatedParts = null;
        #endregion Weapon Parts Comps

        #region Build Parts Comps
        private MenuTextureControl      m_buildPartMenu = null;
        private PartsStatsControl       m_buildPartStats = null;
        private MenuTextControl         m_buildPartGunName = null;
        /// <summary>
        /// Besides showing a title, its Text acts as the part browser's mode. mnuBuildRelatedPart
        /// selects the related-parts list; Accept sets mnuNone before a normal category opens;
        /// StateBuildParts then replaces that with the slot name.
        /// </summary>
        private MenuTextControl         m_buildPartCategory = null;
        /// <summary>
        /// Shows either the ammunition compatibility verdict or the plain class label, depending on
        /// which slot is browsed.
        /// </summary>
        private MenuTextControl         m__buildPartClass = null;
        private MatsRequiredControl     m_buildPartRequiredMats = null;
        private DialogControl           m_buildPartInstruc = null;
        private FloatTextControl        m_buildPartMoney = null;
        private AmmunitionTypeControl   m_buildPartAmmunitionType = null;
        /// <summary>
        /// Ownership filter with three entries, 0 all, 1 owned and 2 not owned, read by
        /// RefreshBuildPartFilter.
        /// </summary>
        private SelectionMenuControl    m_buildPartFilterSelection = null;
        /// <summary>
        /// Its Text doubles as the comparison mode: StateBuildParts toggles it and
        /// SetBuildPartStats reads it.
        /// </summary>
        private ButtonControl           m_buildPartStatsFilter = null;
        private DialogControl           m_buildPartType = null;
        #endregion Build Parts Comps

        #region Polymorphic Build Part Component
        /// <summary>
        /// Category cursor. Its Selection is cast to WeaponParts throughout and supplies the slot
        /// whenever a list entry has no ItemInfo.
        /// </summary>
        private SelectionMenuControl    m_weaponPartsSelection = null;
        /// <summary>
        /// Holds the GameItemSelectionItem entries built by BuildPartList; every reader casts items
        /// to that type.
        /// </summary>
        private SelectionMenuControl    m_partListSelection = null;
        #endregion Polymorphic Build Part Component

        #region Gun UI Comp
        private GunControl          m_gunControl = null;
        #endregion Gun UI Comp

        #region Warning Ammo Comps
        private DialogControl m_warningAmmoDialog               = null;
        private SelectionMenuControl m_warningSelection					= null;
        #endregion Warning Ammo Comps



        private MenuTextureControl m_upgradeArmorWindow                 = null;
        private SelectionMenuControl m_upgradeArmorSelection						= null;
        private SelectionMenuControl m_upgradeArmorOkSelection					= null;
        private FloatTextControl m_upgradeArmorMoney										= null;
        private DialogControl m_upgradeErrorDialog							    = null;
        private MenuTextControl m_upgradeArmorPrevText									= null;
        private MenuTextControl m_upgradeArmorNextText									= null;
        private MatsRequiredControl m_upgradeArmorMats									= null;
        /// <summary>
        /// Set when StateUpgradeBodyArmor starts and the next tier would reach BodyArmorType.Count.
        /// Accept then treats any confirmation as leaving.
        /// </summary>
        private bool m_bNoMoreArmorUpgrades															= false;
        /// <summary>
        /// Written by HasRequirementsToBuildArmor when it fails, and read by
        /// StateArmorMissingRequirements to choose between the money message and the materials
        /// message. It is left unchanged when requirements are ignored or met.
        /// </summary>
        private bool m_bInsufficientFunds																= false;

        private MenuTextureControl m_helpBuildPartWindow                = null;
        
        #region Gun Set Window Components
        private MenuTextureControl m_gunSetWindow			    = null;
        private DialogControl m_gunSetSubClass				      = null;
        private DialogControl m_gunSetInstruc					      = null;
        /// <summary>
        /// Current gun-set page, from 1 to 15. Page p reads and writes SavedSets[p - 1].
        /// </summary>
        private FloatTextControl m_gunSetPageID					  = null;
        private MenuTextControl m_gunSetTitle						  = null;
        private GunControl m_gunSetGun							  = null;
        /// <summary>
        /// The six part-name labels of the shown set, found in Init by index suffix.
        /// </summary>
        private MenuTextControl[] m_gunSetPart = new MenuTextControl[6];
        private MenuTextControl m_gunSetName						  = null;
        private PartsStatsControl m_gunSetPartStats					= null;
        private AmmunitionTypeControl m_gunSetAmmunitionTypes        = null;
        #endregion


        #endregion Variables







        /// <summary>
        /// Supplies the gunsmith's dialogue lines to the base menu's talk option.
        /// </summary>
        protected override LocID[][] TalkList
        {
            get
            {
                return NPCTalkLines.GUNSMITHNPCLINES;
            }
        }


        #region Initialization
        // Called when the player interacts with an active event.
        public override void Init()
        {
            // The menu content is loaded and the Y button relabelled as Help before base.Init
            // runs; the main-menu entries are added only after it returns.
            ContextManager cm = ContextManager.Singleton;

            m_menu = cm.LoadContent<GameMenu>(GAME_MENU);
            m_buttonDisplay.SetLocID(MenuButtons.MenuActionY, LocID.mnuHelp);

            base.Init();

            // Each main entry carries its description LocID in Tag and starts Unlocked. Index i
            // here is the index that Accept later casts to MainMenuItems.
            for( int i = 0; i < MAIN_MENU_LOC.Length; ++i )
            {
                LockStateSelectionItem sectionItem = new LockStateSelectionItem((LocID)MAIN_MENU_LOC[i], FontData.FontType.Game, TEXT_COLOR, TEXT_COLOR, TEXT_COLOR_GREYED, TextCase.Uppercase );
                sectionItem.Tag = MAIN_MENU_DESCRIPTION_LOC[i];
                sectionItem.State = LockState.Unlocked;
                m_mainSelection.Add( sectionItem );
            }

            m_mainWeaponMenu = (MenuTextureControl)m_menu.GetGameObjectByName( WEAPON_MENU_MAIN );
            m_mainWeaponSelection = (SelectionMenuControl)m_menu.GetGameObjectByName( WEAPON_MENU_SELECTION );

            for( int i = 0; i < WEAPON_MENU_LOC.Length; ++i )
            {
                // These strings are resolved through LocManager and uppercased once, here, instead
                // of being kept as LocIDs.
                m_mainWeaponSelection.Add( new TextSelectionItem( LocManager.Singleton.GetString( WEAPON_MENU_LOC[i] ).ToUpper(), 0, TEXT_COLOR, TEXT_COLOR, TEXT_COLOR_GREYED ) );
            }

            m_weaponPartsMenu = (MenuTextureControl)m_menu.GetGameObjectByName( WEAPON_PARTS_WINDOW );
            m_weaponPartsSelection = (SelectionMenuControl)m_menu.GetGameObjectByName( WEAPON_PARTS_SELECTION );
            // Adds one selectable name and one equipped-part label per slot, in WeaponParts order,
            // so the cursor index and the slot value are the same number.
            for( int i = (int)WeaponParts.Receiver; i < (int)WeaponParts.Count; ++i )
            {
                m_weaponPartsSelection.Add( new TextSelectionItem( LocUtils.GetText( ItemData.GetWeaponPartName( (WeaponParts)i ) ).ToUpper(), 0, TEXT_COLOR_YELLOW, TEXT_COLOR_YELLOW, TEXT_COLOR_GREYED ) );
                m_weaponPartsEquipped[i] = (MenuTextControl)m_menu.GetGameObjectByName( WEAPON_PARTS_EQUIPPED + ((int)i).ToString() );
            }

            m_buildRelatedParts = (ButtonControl)m_menu.GetGameObjectByName( WEAPON_BUILD_RELATED );

            m_buildPartMenu = (MenuTextureControl)m_menu.GetGameObjectByName( BUILD_PARTS_WINDOW );
            m_partListSelection = (SelectionMenuControl)m_menu.GetGameObjectByName( BUILD_PARTS_SELECTION );
            m_buildPartRequiredMats = (MatsRequiredControl)m_menu.GetGameObjectByName( BUILD_PARTS_REQ_MATS );
            m_buildPartStats = (PartsStatsControl)m_menu.GetGameObjectByName( BUILD_PARTS_STATS );
            m_buildPartInstruc = (DialogControl)m_menu.GetGameObjectByName( BUILD_PARTS_INSTRUC );
            m_buildPartType = (DialogControl)m_menu.GetGameObjectByName( BUILD_PARTS_TYPE );
            m_buildPartMoney = (FloatTextControl)m_menu.GetGameObjectByName( BUILD_PARTS_MONEY );
            m_buildPartGunName = (MenuTextControl)m_menu.GetGameObjectByName( BUILD_PARTS_GUN_NAME );
            m_buildPartCategory = (MenuTextControl)m_menu.GetGameObjectByName( BUILD_PARTS_CATEGORY );
            m__buildPartClass = (MenuTextControl)m_menu.GetGameObjectByName( BUILD_PARTS_ITEM_CLASS );
            m_buildPartAmmunitionType = (AmmunitionTypeControl)m_menu.GetGameObjectByName( BUILD_PARTS_AMMUNITION_TYPE );
            m_gunControl = (GunControl)m_menu.GetGameObjectByName( BUILD_PARTS_GUN );

            m_buildPartFilterSelection = (SelectionMenuControl)m_menu.GetGameObjectByName( BUILD_PARTS_FILTER_SELECTION );
            // Filter entries go in as 0 all, 1 owned, 2 not owned. The second is centred and the
            // third right-aligned before RefreshPositioning lays them out.
            TextSelectionItem allBuildPartFilter = new TextSelectionItem( LocID.mnuAll, 6, TEXT_COLOR_YELLOW, TEXT_COLOR_GREYED, TEXT_COLOR_GREYED );
            m_buildPartFilterSelection.Add( allBuildPartFilter );
            TextSelectionItem ownedBuildPartFilter = new TextSelectionItem( LocID.mnuOwned, 6, TEXT_COLOR_YELLOW, TEXT_COLOR_GREYED, TEXT_COLOR_GREYED );
            ownedBuildPartFilter.Alignement = Alignement.Centered;
            m_buildPartFilterSelection.Add( ownedBuildPartFilter );
            TextSelectionItem notOwnedBuildPartFilter = new TextSelectionItem( LocID.mnuNotOwned, 6, TEXT_COLOR_YELLOW, TEXT_COLOR_GREYED, TEXT_COLOR_GREYED );
            notOwnedBuildPartFilter.Alignement = Alignement.Right;
            m_buildPartFilterSelection.Add( notOwnedBuildPartFilter );
            m_buildPartFilterSelection.RefreshPositioning();
            m_buildPartStatsFilter = (ButtonControl)m_menu.GetGameObjectByName( BUILD_PARTS_STATS_FILTER );


            m_warningAmmoDialog = (DialogControl)m_menu.GetGameObjectByName( WARNING_AMMO_WINDOW );
            m_warningSelection = (SelectionMenuControl)m_menu.GetGameObjectByName( WARNING_AMMO_SELECTION );
            // Index 0 is Yes and index 1 is No; Accept applies the part swap only on index 0.
            if( m_warningSelection != null )
            {
                TextSelectionItem selectionItem = new TextSelectionItem( LocID.mnuYes, 0, TEXT_COLOR, TEXT_COLOR, TEXT_COLOR );
                selectionItem.Case = TextCase.Uppercase;
                m_warningSelection.Add( selectionItem );

                selectionItem = new TextSelectionItem( LocID.mnuNo, 0, TEXT_COLOR, TEXT_COLOR, TEXT_COLOR );
                selectionItem.Case = TextCase.Uppercase;
                m_warningSelection.Add( selectionItem );
            }

            m_upgradeArmorWindow = (MenuTextureControl)m_menu.GetGameObjectByName( UPGRADE_ARMOR_WINDOW );
            m_upgradeArmorSelection = (SelectionMenuControl)m_menu.GetGameObjectByName( UPGRADE_ARMOR_SELECTION );
            m_upgradeArmorMats = (MatsRequiredControl)m_menu.GetGameObjectByName( UPGRADE_ARMOR_MATS );
            m_upgradeArmorPrevText = (MenuTextControl)m_menu.GetGameObjectByName( UPGRADE_ARMOR_PREVIOUS_TEXT );
            m_upgradeArmorNextText = (MenuTextControl)m_menu.GetGameObjectByName( UPGRADE_ARMOR_NEXT_TEXT );
            m_upgradeArmorOkSelection = (SelectionMenuControl)m_menu.GetGameObjectByName( UPGRADE_ARMOR_OK_SELECTION );
            m_upgradeArmorMoney = (FloatTextControl)m_menu.GetGameObjectByName( UPGRADE_ARMOR_MONEY );
            m_upgradeErrorDialog = (DialogControl)m_menu.GetGameObjectByName( UPGRADE_ARMOR_ERROR_DIALOG );
            // Same Yes/No order as above; Accept goes back to the main menu on index 1.
            if( m_upgradeArmorSelection != null )
            {
                TextSelectionItem selectionItem = new TextSelectionItem( LocID.mnuYes, 0, TEXT_COLOR, TEXT_COLOR, TEXT_COLOR );
                selectionItem.Case = TextCase.Uppercase;
                m_upgradeArmorSelection.Add( selectionItem );

                selectionItem = new TextSelectionItem( LocID.mnuNo, 0, TEXT_COLOR, TEXT_COLOR, TEXT_COLOR );
                selectionItem.Case = TextCase.Uppercase;
                m_upgradeArmorSelection.Add( selectionItem );
            }

            // The OK selection gets a single Continue entry.
            m_upgradeArmorOkSelection.Add( new TextSelectionItem(
                LocManager.Singleton.GetString( (int)LocID.mnuContinue ).ToUpper(),
                0, TEXT_COLOR, TEXT_COLOR, TEXT_COLOR_GREYED ) );

            m_helpBuildPartWindow = (MenuTextureControl)m_menu.GetGameObjectByName( HELP_WINDOW );

            #region Gun Set
            m_gunSetWindow = (MenuTextureControl)m_menu.GetGameObjectByName( GUN_SET_WINDOW );
            m_gunSetSubClass = (DialogControl)m_menu.GetGameObjectByName( GUN_SET_CLASS );
            m_gunSetGun = (GunControl)m_menu.GetGameObjectByName( GUN_SET_GUN );
            m_gunSetInstruc = (DialogControl)m_menu.GetGameObjectByName( GUN_SET_INSTRUC );
            m_gunSetPageID = (FloatTextControl)m_menu.GetGameObjectByName( GUN_SET_ID );
            // The page counter displays as value/15, matching the wrap limits in PressedLeft and
            // PressedRight.
            m_gunSetPageID.Format = "{0}/" + 15.ToString();
            m_gunSetTitle = (MenuTextControl)m_menu.GetGameObjectByName( GUN_SET_TITLE );
            for( int i = 0; i < 6; ++i )
                m_gunSetPart[i] = (MenuTextControl)m_menu.GetGameObjectByName( GUN_SET_PART_NAME + i.ToString() );
            m_gunSetName = (MenuTextControl)m_menu.GetGameObjectByName( GUN_SET_NAME );
            m_gunSetPartStats = (PartsStatsControl)m_menu.GetGameObjectByName( GUN_SET_PART_STATS );
            m_gunSetAmmunitionTypes = (AmmunitionTypeControl)m_menu.GetGameObjectByName( GUN_SET_PART_AMMUNITION_TYPES );
            #endregion
        }

        public override void Show( Player i_player )
        {
            // Each time the menu opens, both category cursors return to their first entry.
            base.Show( i_player );

            m_weaponPartsSelection.ResetSelection();
            m_mainWeaponSelection.ResetSelection();
        }

        public override void Close()
        {
            base.Close();
            // Tells every listener the conversation has ended, after the base menu has closed.
            SendMessageAll( (int)MessageType.DoneTalking, null );
        }

        protected override void AddStates()
        {
            // Handlers are added after the base ones, in the same order as GunSmithStates from
            // WeaponMain onwards.
            base.AddStates();

            m_fsm.AddState( new FSM.State( StateWeaponMain ) );
            m_fsm.AddState( new FSM.State( StateWeaponParts ) );
            m_fsm.AddState( new FSM.State( StateBuildParts ) );
            m_fsm.AddState( new FSM.State( StateConfirmBuildParts ) );
            m_fsm.AddState( new FSM.State( StateHelpBuildParts ) );
            m_fsm.AddState( new FSM.State( StateWarningAmmoTypeInvalid ) );
            m_fsm.AddState( new FSM.State( StateUpgradeBodyArmor ) );
            m_fsm.AddState( new FSM.State( StateGunSetSave ) );
            m_fsm.AddState( new FSM.State( StateGunSetEquip ) );
            m_fsm.AddState( new FSM.State( StateGunSetConfirm ) );
            m_fsm.AddState( new FSM.State( StateArmorMissingRequirements ) );
        }
        #endregion Initialization




        #region Virtual Inputs Methods
        protected override void Help()
        {
            base.Help();

            // Help works as a toggle. From BuildParts or either gun-set page it opens
            // HelpBuildParts; from HelpBuildParts it returns to the state that opened it. Other
            // states ignore it.
            switch( (GunSmithStates)m_fsm.CurrentState )
            {
                case GunSmithStates.HelpBuildParts:
                    m_fsm.ChangeState( m_fsm.PreviousState );
                    break;

                case GunSmithStates.BuildParts:
                case GunSmithStates.GunSetSave:
                case GunSmithStates.GunSetEquip:
                    m_fsm.ChangeState( (byte)GunSmithStates.HelpBuildParts );
                    break;
            }
        }

        protected override bool Cancel()
        {
            // The base result is returned only when the current state is not handled below; every
            // handled state reports true.
            bool bCancelResult = base.Cancel();

            switch( (GunSmithStates)m_fsm.CurrentState )
            {
                    // Go back to the main menu
                case GunSmithStates.WeaponMain:
                    m_fsm.ChangeState( (byte)States.Main );
                    return true;

                    // Go back to weapon categories
                case GunSmithStates.WeaponParts:
                    m_fsm.ChangeState( (byte)GunSmithStates.WeaponMain );
                    return true;

                case GunSmithStates.WarningAmmoTypeInvalid:
                    m_fsm.ChangeState( (byte)GunSmithStates.BuildParts );
                    return true;

                    // Go back to addons
                case GunSmithStates.BuildParts:
                    m_fsm.ChangeState( (byte)GunSmithStates.WeaponParts );
                    return true;

                    // Cancel part build
                case GunSmithStates.ConfirmBuildParts:
                    m_fsm.ChangeState( (byte)GunSmithStates.BuildParts );
                    return true;

                    // Cancel help
                case GunSmithStates.HelpBuildParts:
                    m_fsm.ChangeState( m_fsm.PreviousState );
                    return true;

                    // Cancel upgrade armor
                case GunSmithStates.UpgradeBodyArmor:
                    m_fsm.ChangeState( (byte)States.Main );
                    return true;

                case GunSmithStates.ArmorMissingRequirements:
                    m_fsm.ChangeState( (byte)GunSmithStates.UpgradeBodyArmor );
                    return true;

                // Both gun-set pages go straight back to the weapon menu. WeaponMain's constructor
                // hides the gun-set window, which the pages' own destructors leave visible.
                case GunSmithStates.GunSetSave:
                    m_fsm.ChangeState( (byte)GunSmithStates.WeaponMain );
                    return true;

                case GunSmithStates.GunSetEquip:
                    m_fsm.ChangeState( (byte)GunSmithStates.WeaponMain );
                    return true;

                case GunSmithStates.GunSetConfirm:
                    // Returns to the save or equip page without changing any set.
                    m_fsm.ChangeState( m_fsm.PreviousState );
                    return true;
            }

            return bCancelResult;
        }

        protected override bool Accept()
        {
            // As in Cancel, the base result is returned only when no case below handles the state.
            bool bAcceptResult = base.Accept();

            switch( (GunSmithStates)m_fsm.CurrentState )
            {
                // States.Main is cast into this switch, so its value must differ from every
                // GunSmithStates case.
                case (GunSmithStates)States.Main:
                    switch( (MainMenuItems)m_mainSelection.Selection )
                    {
                        case MainMenuItems.Leave:       // Close
                            Close();
                            return true;

                        case MainMenuItems.Weapon:     // Weapon menu
                            m_fsm.ChangeState( (byte)GunSmithStates.WeaponMain );
                            return true;

                        case MainMenuItems.UpgradeBodyArmor:     // Upgrade Body armor
                            m_fsm.ChangeState( (byte)GunSmithStates.UpgradeBodyArmor );
                            return true;

                        case MainMenuItems.Talk:        // Talk
                            Talk();
                            return true;
                    }
                    break;

                case GunSmithStates.WeaponMain:
                    switch( (WeaponMenuItems)m_mainWeaponSelection.Selection )
                    {
                        case WeaponMenuItems.Customize:
                            m_fsm.ChangeState( (byte)GunSmithStates.WeaponParts );
                            return true;
						// Save a set
						case WeaponMenuItems.SaveASet:
							m_fsm.ChangeState( (byte)GunSmithStates.GunSetSave );
							return true;
						// Equip a set
						case WeaponMenuItems.EquipASet:
							m_fsm.ChangeState( (byte)GunSmithStates.GunSetEquip );
							return true;
                    }
                    break;

                    // Open the part list of the selected category
                case GunSmithStates.WeaponParts:
                    // Clearing the label stops StateBuildParts from treating this as the
                    // related-parts list; StateBuildParts then writes the slot name into it.
                    m_buildPartCategory.Text = LocID.mnuNone;
                    m_fsm.ChangeState( (byte)GunSmithStates.BuildParts );
                    return true;

                case GunSmithStates.WarningAmmoTypeInvalid:
                    // Yes equips the part despite the ammo conflict and falls back to
                    // SoftPointRounds; No leaves the gun as it was. Both answers return to
                    // BuildParts, which keeps its list because it was not entered from
                    // WeaponParts.
                    if( m_warningSelection.Selection == 0 )
                    {
                        var selectedItem = (GameItemSelectionItem)m_partListSelection.SelectedItem;
                        AudioManager.Singleton.PlaySound( (int)SndID.Coins );
                        // Only a real part has ItemInfo. The empty "none" entry takes its slot
                        // from the category cursor, so the slot is cleared.
                        WeaponParts partSlot = selectedItem.ItemInfo == null ? (WeaponParts)m_weaponPartsSelection.Selection : ((GunPartInfo)selectedItem.ItemInfo).PartType;
                        m_player.Invntry.EquippedWeapon[(int)partSlot] = selectedItem.ItmType;
                        m_player.Invntry.EquippedWeapon[(int)WeaponParts.Ammunition] = ItemType.SoftPointRounds;
                        m_player.UpdateWeapon( true );
                    }
                    m_fsm.ChangeState( (byte)GunSmithStates.BuildParts );
                    return true;

                case GunSmithStates.BuildParts:    // Equip / build an item
                    // Owned parts and the empty entry are equipped at once, provided
                    // HasRequirements is set and they differ from the slot's current part. A swap
                    // that would leave the equipped ammo unusable goes through the warning first.
                    // Unowned parts with HasRequirements go to build confirmation. Example: an
                    // owned, unequipped barrel that keeps the ammo valid is equipped and the list
                    // refreshed in place, with no state change.
                    GameItemSelectionItem selection = (GameItemSelectionItem)m_partListSelection.SelectedItem;
                    if( selection != null )
                    {
                        // The None check comes first, so the empty entry never indexes ItemQty.
                        if( selection.ItmType == ItemType.None || m_player.Invntry.ItemQty[(int)selection.ItmType] > 0 )
                        {
                            WeaponParts wpnType = selection.ItemInfo == null ? (WeaponParts)m_weaponPartsSelection.Selection : ((GunPartInfo)selection.ItemInfo).PartType;

                            // In the ammunition list, StateBuildParts sets HasRequirements of each
                            // owned round to whether the gun can fire it, so incompatible owned
                            // ammo is ignored here.
                            if( selection.HasRequirements && m_player.Invntry.EquippedWeapon[(int)wpnType] != selection.ItmType )
                            {
                                if( CanKeepAmmoType() )
                                {
                                    AudioManager.Singleton.PlaySound( (int)SndID.Coins );
                                    m_player.Invntry.EquippedWeapon[(int)wpnType] = ((GameItemSelectionItem)m_partListSelection.SelectedItem).ItmType;
                                    m_player.UpdateWeapon( true );
                                    SetPartInfo( false );
                                    RefreshEquipped();
                                }
                                else
                                {
                                    m_fsm.ChangeState( (byte)GunSmithStates.WarningAmmoTypeInvalid );
                                    return true;
                                }
                            }
                        }
                        else if( selection != null && selection.HasRequirements )
                        {
                            m_fsm.ChangeState( (byte)GunSmithStates.ConfirmBuildParts );
                            return true;
                        }
                    }
                    break;

                case GunSmithStates.ConfirmBuildParts:
                    // Entry 0 of the shared confirm list builds the item. Either answer returns to
                    // BuildParts, whose constructor refreshes ownership marks without rebuilding
                    // the list.
                    if( m_confirmSelection.Selection == 0 )
                    {
                        GameItemSelectionItem buyItem = (GameItemSelectionItem)m_partListSelection.SelectedItem;
                        if( buyItem != null && buyItem.HasRequirements )
                            m_player.Invntry.BuildItem( m_player, buyItem.ItmType );

                        m_fsm.ChangeState( (byte)GunSmithStates.BuildParts );
                    }
                    else
                        m_fsm.ChangeState( (byte)GunSmithStates.BuildParts );
                    return true;

                case GunSmithStates.UpgradeBodyArmor:
                    // Leaves to the main menu when no tier is left or when No (index 1) is chosen.
                    if( m_bNoMoreArmorUpgrades || m_upgradeArmorSelection.Selection == 1 )
                    {
                        m_fsm.ChangeState( (byte)States.Main );
                    }
                    else
                    {
                        // After a successful build, UpgradeBodyArmor is requested again; its
                        // constructor reads the raised BodyArmor value to show the following tier
                        // and the new money.
                        if( HasRequirementsToBuildArmor() )
                        {
                            BuildArmor();
                            m_fsm.ChangeState( (byte)GunSmithStates.UpgradeBodyArmor );
                        }
                        else
                            m_fsm.ChangeState( (byte)GunSmithStates.ArmorMissingRequirements );
                    }
                    return true;

                case GunSmithStates.ArmorMissingRequirements:
                    m_fsm.ChangeState( (byte)GunSmithStates.UpgradeBodyArmor );
                    return true;

                case GunSmithStates.GunSetSave:
                    m_fsm.ChangeState( (byte)GunSmithStates.GunSetConfirm );
                    return true;

                case GunSmithStates.GunSetEquip:
                    // The gun preview is visible only when the page's set has a receiver, so an
                    // empty set cannot be confirmed for equipping.
                    if( m_gunSetGun.Visible )
                    {
                        m_fsm.ChangeState( (byte)GunSmithStates.GunSetConfirm );
                        return true;
                    }
                    break;

                case GunSmithStates.GunSetConfirm:
                    if( m_confirmSelection.Selection == 0 )
                    {
                        // The state prior has to be the GunSetSave state, otherwise we want to equip the selected set
                        if( m_fsm.PreviousState == (byte)GunSmithStates.GunSetSave )
                        {
                            // Saving copies every slot of the equipped gun. Example: page value 3
                            // stores into SavedSets[2]. Player stats and equipment are then
                            // refreshed through messages.
                            for( int i = 0; i < (int)WeaponParts.Count; ++i )
                                m_player.Invntry.SavedSets[((int)m_gunSetPageID.Value - 1)][i] = m_player.Invntry.EquippedWeapon[i];
                            SendMessage( m_player, (int)MessageType.PlayerStatUpdate, null );
                            MessageSystem.Singleton.SendMessage( null, (int)MessageType.ApplyEquipment, null, false, false );
                        }
                        else
                        {
                            // Equipping copies the saved set over the current gun. If the saved
                            // ammunition no longer fits that gun, the default gun's ammunition is
                            // used instead.
                            AudioManager.Singleton.PlaySound( (int)SndID.Coins );
                            for( int i = 0; i < (int)WeaponParts.Count; ++i )
                                m_player.Invntry.EquippedWeapon[i] = m_player.Invntry.SavedSets[((int)m_gunSetPageID.Value - 1)][i];

                            if( !ItemData.GunHasStatsForAmmoType( m_player.Invntry.EquippedWeapon, m_player.Invntry.EquippedWeapon[(int)WeaponParts.Ammunition], m_player.Invntry ) )
                                m_player.Invntry.EquippedWeapon[(int)WeaponParts.Ammunition] = Inventory.DEFAULT_GUN[(int)WeaponParts.Ammunition];
                            m_player.UpdateWeapon( true );
                        }
                    }
                    // Returning to the save or equip page re-runs its constructor. Because the
                    // previous state is now GunSetConfirm, not WeaponMain or HelpBuildParts, the
                    // page number stays and SetGunSetInfo redraws the page.
                    m_fsm.ChangeState( m_fsm.PreviousState );
                    return true;
            }

            return bAcceptResult;
        }

        public override void Tick( Player i_owner, float i_fDeltaTime )
        {
            base.Tick( i_owner, i_fDeltaTime );

            // Tick only polls the active cursor's Changed flag to refresh descriptions or part
            // details; other per-frame input is handled in the state handlers.
            switch( (GunSmithStates)m_fsm.CurrentState )
            {
                case GunSmithStates.WeaponMain:
                    if( m_mainWeaponSelection.Changed )
                        UpdateWeaponMainDescription();
                    break;

                case GunSmithStates.WeaponParts:
                    if( m_weaponPartsSelection.Changed )
                        UpdateWeaponPartsDescription();
                    break;

                case GunSmithStates.BuildParts:
                    if( m_partListSelection.Changed )
                        SetPartInfo( false );
                    break;
            }
        }

        protected override void PressedLeft()
        {
            base.PressedLeft();

            switch( (GunSmithStates)m_fsm.CurrentState )
            {
                // Previous page
                case GunSmithStates.GunSetSave:
                case GunSmithStates.GunSetEquip:
                    {
                        // Stepping back from page 1 gives 0, which wraps to 15.
                        int pageID = (int)m_gunSetPageID.Value;
                        --pageID;
                        if( pageID <= 0 )
                            pageID = 15;
                        m_gunSetPageID.Value = pageID;
                        SetGunSetInfo();
                    }
                    break;
            }
        }

        protected override void PressedRight()
        {
            base.PressedRight();

            switch( (GunSmithStates)m_fsm.CurrentState )
            {
                // Next page
                case GunSmithStates.GunSetSave:
                case GunSmithStates.GunSetEquip:
                    {
                        // Stepping past page 15 gives 16, which wraps to 1.
                        int pageID = (int)m_gunSetPageID.Value;
                        ++pageID;
                        if( pageID > 15 )
                            pageID = 1;
                        m_gunSetPageID.Value = pageID;
                        SetGunSetInfo();
                    }
                    break;
            }
        }

        private void SetGunSetInfo()
        {
            // The preview gun, stats and name come from the equipped gun when saving and from the
            // page's saved set when equipping, while the six part labels always list the saved
            // set. Example: on save page 2 the labels show SavedSets[1] and the preview shows what
            // Accept would store there.
            int setIndex = (int)m_gunSetPageID.Value - 1;
            ItemType[] weapons = m_fsm.CurrentState == (byte)GunSmithStates.GunSetSave ? m_player.Invntry.EquippedWeapon : m_player.Invntry.SavedSets[setIndex];
            // A set without a receiver counts as empty: its gun and name are hidden and the stat
            // panels cleared.
            bool hasNoWeapon = weapons[(int)WeaponParts.Receiver] == ItemType.None;

            for( int i = 0; i < (int)WeaponParts.Count; ++i )
            {
                if( m_player.Invntry.SavedSets[setIndex][i] == ItemType.None )
                {
                    m_gunSetPart[i].OverrideString = "--";
                }
                else
                {
                    m_gunSetPart[i].OverrideString = ItemData.GetItemInfo( m_player.Invntry.SavedSets[setIndex][i] ).Name;
                }
            }

            if( !hasNoWeapon )
            {
                m_gunSetName.Visible = true;
                m_gunSetGun.Visible = true;
                m_gunSetName.OverrideString = ItemData.GetGunName( weapons );
                m_gunSetGun.Gun.UpdateGun( weapons, ItemData.CalculatePartsStats( weapons ), m_player.Invntry, false );
                int[] newAmmoType = ItemData.CalculateAmmunitionTypes( weapons, m_player.Invntry );
                float[] newStats = ItemData.CalculatePartsStats( weapons );
                float[] newElementalStats = ItemData.CalculateElementalDmg( weapons );
                AmmunitionPartInfo ammoInfo = ItemData.GetItemInfo<AmmunitionPartInfo>( weapons[(int)WeaponParts.Ammunition] );
                ReceiverPartInfo recInfo = ItemData.GetItemInfo<ReceiverPartInfo>( weapons[(int)WeaponParts.Receiver] );
                // No comparison array is passed, so only the set's own stats show; the
                // semi-automatic flag comes from the receiver's trigger type.
                m_gunSetPartStats.SetStats( newStats, ammoInfo.ELMType, null, recInfo.TriggerType == ShotType.SemiAutomatic );
                m_gunSetPartStats.SetElementalStats( newElementalStats, newElementalStats, ammoInfo.ELMType );
                m_gunSetAmmunitionTypes.SetAmmoType( newAmmoType, null );
                m_gunSetAmmunitionTypes.SetAmmoTypeUpgrade( ammoInfo.PrimaryAmmoType, ammoInfo.SecondaryAmmoType );
                // The subclass box shows the receiver's gun type, jumped straight to the end of
                // its text.
                m_gunSetSubClass.Dlg.Play( LocManager.Singleton.GetString( ItemData.GUNTYPE_LOC_ID[(int)recInfo.GunType] ) , null);
                m_gunSetSubClass.Dlg.GoToEndOfBlock();
            }
            else
            {
                m_gunSetGun.Visible = false;
                m_gunSetName.Visible = false;
                m_gunSetPartStats.SetStats( null, ElementalType.Incendiary, null, false );
                m_gunSetPartStats.SetElementalStats( null, null, ElementalType.Count );
                m_gunSetAmmunitionTypes.Clear();
                m_gunSetSubClass.Dlg.Stop();
            }
        }

        private void UpdateWeaponMainDescription()
        {
            // Plays the description of the highlighted weapon-menu entry in the shared description
            // box; the part-category version below works the same way.
            m_descriptionDlg.Dlg.Play( LocManager.Singleton.GetString( WEAPON_MENU_DESCRIPTION_LOC[m_mainWeaponSelection.Selection] ) , null);
        }


        private void UpdateWeaponPartsDescription()
        {
            m_descriptionDlg.Dlg.Play( LocManager.Singleton.GetString( WEAPON_PARTS_MENU_DESCRIPTION_LOC[m_weaponPartsSelection.Selection] ) , null);
        }


        private bool HasRequirementsToBuildArmor()
        {
            // Ignoring requirements passes without touching m_bInsufficientFunds. Callers must
            // make sure a next tier exists, since BodyArmor + 1 indexes ARMORINFO directly.
            if( m_player.IsIgnoringRequirement )
                return true;

            BodyArmorType nextUpgradeType = m_player.Invntry.BodyArmor + 1;
            BodyArmorInfo nextArmorInfo = BodyArmorData.ARMORINFO[(int)nextUpgradeType];

            // Money is checked before materials, so a player short of both gets the money message.
            // Example: a tier needing 3 of a material when the player holds 2 fails with
            // m_bInsufficientFunds false, which gives the materials message.
            if( m_player.Invntry.Money < nextArmorInfo.Price )
            {
                m_bInsufficientFunds = true;
                return false;
            }
            else if( nextArmorInfo.MaterialsNeeded != null )
            {
                for( int i = 0; i < nextArmorInfo.MaterialsNeeded.Length; ++i )
                {
                    if( nextArmorInfo.MaterialsNeeded[i].Count > m_player.Invntry.ItemQty[(int)nextArmorInfo.MaterialsNeeded[i].MaterialType] )
                    {
                        m_bInsufficientFunds = false;
                        return false;
                    }
                }
            }

            return true;
        }


        private bool CanKeepAmmoType()
        {
            // Tests whether the equipped ammunition would still fit the gun after the highlighted
            // part replaces its slot. Changes to the ammunition slot itself are not tested here;
            // StateBuildParts marks incompatible owned ammo through HasRequirements instead.
            GameItemSelectionItem selectedItem = (GameItemSelectionItem)m_partListSelection.SelectedItem;
            // The empty entry has no part info, so its slot is taken from the category cursor.
            WeaponParts wpnType = selectedItem.ItmType == ItemType.None ? (WeaponParts)m_weaponPartsSelection.Selection : ((GunPartInfo)selectedItem.ItemInfo).PartType;

            if( wpnType != WeaponParts.Ammunition )
            {
                ItemType itemType = selectedItem.ItmType;
                // Works on a copy, so the test leaves the player's EquippedWeapon untouched.
                ItemType[] itemSet = new ItemType[(int)WeaponParts.Count];
                for( int i = 0; i < (int)WeaponParts.Count; ++i )
                {
                    itemSet[i] = m_player.Invntry.EquippedWeapon[i];
                }
                itemSet[(int)wpnType] = itemType;

                return ItemData.GunHasStatsForAmmoType( itemSet, m_player.Invntry.EquippedWeapon[(int)WeaponParts.Ammunition], m_player.Invntry );
            }

            return true;
        }

        private void BuildArmor()
        {
            // Money and materials are deducted only when requirements are not ignored, but the
            // tier is raised in every case. HasRequirementsToBuildArmor must have passed first,
            // because nothing here checks the balances.
            BodyArmorType nextUpgradeType = m_player.Invntry.BodyArmor + 1;
            BodyArmorInfo nextArmorInfo = BodyArmorData.ARMORINFO[(int)nextUpgradeType];

            if( !m_player.IsIgnoringRequirement )
            {
                AudioManager.Singleton.PlaySound( (int)SndID.Coins );

                m_player.Invntry.Money -= nextArmorInfo.Price;
                if( nextArmorInfo.MaterialsNeeded != null )
                {
                    for( int i = 0; i < nextArmorInfo.MaterialsNeeded.Length; ++i )
                    {
                        m_player.Invntry.ItemQty[(int)nextArmorInfo.MaterialsNeeded[i].MaterialType] -= nextArmorInfo.MaterialsNeeded[i].Count;
                    }
                }
            }

            m_player.Invntry.BodyArmor = nextUpgradeType;
        }


        private void SetBuildPartStats()
        {
            // Fills the stat panel with a before/after pair. "Current" is computed from a gun
            // array; then the browsed slot in that array is replaced by the highlighted part to
            // compute "new".
            GameItemSelectionItem selectedItem = (GameItemSelectionItem)m_partListSelection.SelectedItem;
            if( selectedItem != null )
            {
                GunPartInfo itemInfo = (GunPartInfo)selectedItem.ItemInfo;
                ReceiverPartInfo currentReceiverInfo = ItemData.GetItemInfo<ReceiverPartInfo>( m_player.Invntry.EquippedWeapon[(int)WeaponParts.Receiver] );
                ItemType[] currentWeapon = new ItemType[(int)WeaponParts.Count];
                WeaponParts whichWeaponPart = itemInfo == null ? (WeaponParts)m_weaponPartsSelection.Selection : itemInfo.PartType;

                // While the stats button reads mnuCompareParts, every equipped part is kept, so
                // the numbers are whole-gun totals. Otherwise only the browsed slot is kept and
                // the rest set to None, so the numbers describe that single part.
                for( int i = 0; i < (int)WeaponParts.Count; ++i )
                {
                    if( i == (int)whichWeaponPart || m_buildPartStatsFilter.Text == LocID.mnuCompareParts )
                        currentWeapon[i] = m_player.Invntry.EquippedWeapon[i];
                    else
                        currentWeapon[i] = ItemType.None;
                }

                float[] currentStats = ItemData.CalculatePartsStats( currentWeapon );
                float[] currentElementalDmg = ItemData.CalculateElementalDmg( currentWeapon );
                int[] currentAmmoTypeSet = ItemData.CalculateAmmunitionTypes( currentWeapon, m_player.Invntry );

                currentWeapon[(int)whichWeaponPart] = selectedItem.ItmType;
                float[] newStats = ItemData.CalculatePartsStats( currentWeapon );
                float[] newElementalDmg = ItemData.CalculateElementalDmg( currentWeapon );
                ShotType newTriggerType = currentReceiverInfo.TriggerType;
                ReceiverPartInfo newReceiverInfo = itemInfo as ReceiverPartInfo;
                GunPartInfo currentPartInfo = ItemData.GetItemInfo<GunPartInfo>( m_player.Invntry.EquippedWeapon[(int)whichWeaponPart] );
                // Only a receiver can change the trigger type. Receiver lists never hold the empty
                // entry, and the empty entry's slot is never Receiver, so itemInfo is set here. A
                // machine-gun receiver's DefaultCapacity replaces the value at the Ammunition
                // index of the stat arrays.
                if( whichWeaponPart == WeaponParts.Receiver )
                {
                    newTriggerType = newReceiverInfo.TriggerType;
                    var newMachineGunReceiverInfo = newReceiverInfo as MachinGunReceiverPartInfo;
                    if( newMachineGunReceiverInfo != null )
                        newStats[(int)WeaponParts.Ammunition] = newMachineGunReceiverInfo.DefaultCapacity;
                    if( currentPartInfo is MachinGunReceiverPartInfo )
                        currentStats[(int)WeaponParts.Ammunition] = ( (ReceiverPartInfo)currentPartInfo ).DefaultCapacity;
                }

                m_buildPartStats.SetStats( currentStats, itemInfo == null ? ElementalType.Count : itemInfo.ELMType, newStats, newTriggerType == ShotType.SemiAutomatic );
                m_buildPartStats.SetElementalStats( currentElementalDmg, newElementalDmg, ItemData.GetElementalType( currentWeapon ) );

                // Read after the swap, so for the ammunition slot it describes the highlighted
                // round rather than the equipped one.
                AmmunitionPartInfo currentAmmoInfo = ItemData.GetItemInfo<AmmunitionPartInfo>( currentWeapon[(int)WeaponParts.Ammunition] );

                // For ammunition, the class label becomes a green or red verdict on whether the
                // equipped gun can fire the round, and only the current ammo types are shown. For
                // other parts, the current and new ammo type sets are compared.
                if( whichWeaponPart == WeaponParts.Ammunition )
                {
                    bool bCanKeepAmmoType = ItemData.GunHasStatsForAmmoType( m_player.Invntry.EquippedWeapon, selectedItem.ItmType, m_player.Invntry );
                    m__buildPartClass.Text = bCanKeepAmmoType ? LocID.mnuCompatible : LocID.mnuNotCompatible;
                    m__buildPartClass.TextColor = bCanKeepAmmoType ? TEXT_COLOR_GREEN : TEXT_COLOR_RED;
                    m_buildPartAmmunitionType.SetAmmoType( currentAmmoTypeSet, null );
                    m_buildPartAmmunitionType.SetAmmoTypeUpgrade( currentAmmoInfo.PrimaryAmmoType, currentAmmoInfo.SecondaryAmmoType );
                }
                else
                {
                    var ammunitionInfo = ItemData.GetItemInfo<AmmunitionPartInfo>( m_player.Invntry.EquippedWeapon[(int)WeaponParts.Ammunition] );
                    m__buildPartClass.Text = LocID.mnuClass;
                    m__buildPartClass.TextColor = TEXT_COLOR_ORANGE;
                    int[] newAmmoTypeSet = ItemData.CalculateAmmunitionTypes( currentWeapon, m_player.Invntry );
                    m_buildPartAmmunitionType.SetAmmoType( currentAmmoTypeSet, newAmmoTypeSet );
                    m_buildPartAmmunitionType.SetAmmoTypeUpgrade( ammunitionInfo.PrimaryAmmoType, ammunitionInfo.SecondaryAmmoType );
                }
            }
            else
            {
                // With nothing selected, the stats are cleared but the trigger flag still follows
                // the equipped receiver.
                m_buildPartStats.SetStats( null, ElementalType.Count, null, ItemData.GetItemInfo<ReceiverPartInfo>( m_player.Invntry.EquippedWeapon[(int)WeaponParts.Receiver] ).TriggerType == ShotType.SemiAutomatic );
                m_buildPartAmmunitionType.SetAmmoTypeUpgrade( null );
            }

            // The stat-change display stays on after every update, selected or not.
            m_buildPartStats.ShowStatChange = true;
        }


        private void SetPartInfo( bool i_bCheckPreviousState )
        {
            // Updates everything in the build window that depends on the highlighted part and
            // always finishes with SetBuildPartStats.
            GameItemSelectionItem selectedItem = (GameItemSelectionItem)m_partListSelection.SelectedItem;
            // Displaying all weapons of a category
            if( selectedItem != null )
            {
                GunPartInfo itemInfo = (GunPartInfo)selectedItem.ItemInfo;
                if( selectedItem.ItmType != ItemType.None )
                {
                    m_buildPartGunName.Visible = true;
                    m_buildPartGunName.Text = (LocID)itemInfo.NameLocID;

                    // Viewing a real part marks it Unlocked in the inventory's lock states.
                    m_player.Invntry.ItemLockState[(int)selectedItem.ItmType] = LockState.Unlocked;
                }
                else
                    m_buildPartGunName.Visible = false;

                ReceiverPartInfo recInfo = ItemData.GetItemInfo<ReceiverPartInfo>( m_player.Invntry.EquippedWeapon[(int)WeaponParts.Receiver] );
                GunPartInfo currElementPartInfo = ItemData.GetItemInfo<GunPartInfo>( m_player.Invntry.EquippedWeapon[(int)( itemInfo == null ? (WeaponParts)m_weaponPartsSelection.Selection : itemInfo.PartType )] );
                GunType previousGunType = recInfo.GunType;
                ItemType[] curSet = new ItemType[(int)WeaponParts.Count];
                for( int i = 0; i < (int)WeaponParts.Count; ++i )
                    curSet[i] = m_player.Invntry.EquippedWeapon[i];
                // The preview shows the gun with the highlighted part fitted, while the stats
                // passed with it are those of the equipped gun.
                curSet[(int)( itemInfo == null ? (WeaponParts)m_weaponPartsSelection.Selection : itemInfo.PartType )] = selectedItem.ItmType;

                m_gunControl.Gun.UpdateGun( curSet, ItemData.CalculatePartsStats( m_player.Invntry.EquippedWeapon ), m_player.Invntry, false );

                // When StateBuildParts calls this with true just after help closes, the
                // instruction text is left as it was instead of restarting.
                if( !i_bCheckPreviousState || m_fsm.PreviousState != (byte)GunSmithStates.HelpBuildParts )
                {
                    if( selectedItem.ItmType != ItemType.None )
                        m_buildPartInstruc.Dlg.Play( selectedItem.ItemInfo.Description , null);
                    else
                        m_buildPartInstruc.Dlg.Stop();
                }

                // Material requirements appear only for parts the player does not own.
                m_buildPartRequiredMats.SetRequirements( itemInfo != null && m_player.Invntry.ItemQty[(int)itemInfo.ItemType] <= 0 ? itemInfo.MaterialsNeeded : null, m_player.Invntry );

                // Gun type is special for ammunition
                m_buildPartType.Visible = true;
                // Ammunition and the empty entry have no gun type to show, so the type box is
                // hidden for them.
                if( itemInfo != null && itemInfo.PartType != WeaponParts.Ammunition )
                {
                    m_buildPartType.Dlg.Play( LocManager.Singleton.GetString( ItemData.GUNTYPE_LOC_ID[(int)itemInfo.GunType] ) , null);
                    m_buildPartType.Dlg.GoToEndOfBlock();
                    m_buildPartType.Visible = true;
                }
                else
                    m_buildPartType.Visible = false;
            }
            // Nothing in the list
            else
            {
                // With nothing listed, every detail is hidden and the preview falls back to the
                // equipped gun.
                m_buildPartType.Visible = false;
                m_buildPartGunName.Visible = false;
                m_buildPartRequiredMats.SetRequirements( null, null );
                m_buildPartInstruc.Dlg.Stop();

                for( int i = 0; i < 5; ++i )
                {
                    m_gunControl.Gun.UpdateGun( m_player.Invntry.EquippedWeapon, ItemData.CalculatePartsStats( m_player.Invntry.EquippedWeapon ), m_player.Invntry, true );
                }
            }
            SetBuildPartStats();
        }


        private bool ShouldListPart( ItemType i_itemType, WeaponParts i_partType, bool i_bCheckStock )
        {
            // When asked, the stock check comes first; the rest of the test is left to the
            // ItemInfo overload.
            if( i_bCheckStock && m_player.Invntry.ItemQty[(int)i_itemType] <= 0 )
                return false;

            return ShouldListPart( ItemData.GetItemInfo( i_itemType ), i_partType );
        }


        private bool ShouldListPart( ItemInfo i_Item, WeaponParts i_wpnPartType )
        {
            // Parts above the player's rank are left out unless requirements are ignored.
            // Otherwise a part is listed only if its info type matches the slot, and an unknown
            // slot lists nothing.
            if( m_player.Rank < i_Item.RequiredRank && !m_player.IsIgnoringRequirement )
                return false;

            switch( i_wpnPartType )
            {
                case Paris.Game.Data.WeaponParts.Receiver:
                    return i_Item is ReceiverPartInfo;
                case Paris.Game.Data.WeaponParts.Ammunition:
                    return i_Item is AmmunitionPartInfo;
                case Paris.Game.Data.WeaponParts.Barrel:
                    return i_Item is BarrelPartInfo;
                case Paris.Game.Data.WeaponParts.Magazine:
                    return i_Item is MagazinePartInfo;
                case Paris.Game.Data.WeaponParts.Sight:
                    return i_Item is SightPartInfo;
                case Paris.Game.Data.WeaponParts.Stock:
                    return i_Item is StockPartInfo;
                default:
                    return false;
            }
        }
        
        
        private void RefreshEquipped()
        {
            // Recomputes the Equipped flag of every entry against that part's own slot; the empty
            // entry has no ItemInfo and is never flagged.
            foreach( SelectionItem item in m_partListSelection.Items )
            {
                GameItemSelectionItem gunPartItem = (GameItemSelectionItem)item;
                ItemInfo itemInfo = gunPartItem.ItemInfo;
                gunPartItem.Equipped = itemInfo != null && itemInfo.ItemType == m_player.Invntry.EquippedWeapon[(int)( gunPartItem.ItmType == ItemType.None ? (WeaponParts)m_weaponPartsSelection.Selection : ((GunPartInfo)itemInfo).PartType )];
            }
        }


        private void UpdateBuildRelatedVisibility()
        {
            // Needs a part in the browsed slot whose Gun groups more than one part. Example: a
            // part whose Gun lists a single part, or a part with no Gun, hides the button.
            bool bShouldShow = m_player.Invntry.EquippedWeapon[(int)m_weaponPartsSelection.Selection] != ItemType.None;
            if( bShouldShow )
            {
                GunPartInfo gunPartInfo = ItemData.GetItemInfo<GunPartInfo>( m_player.Invntry.EquippedWeapon[(int)m_weaponPartsSelection.Selection] );
                bShouldShow = gunPartInfo.Gun != null && gunPartInfo.Gun.GunParts.Count > 1;
            }

            m_buildRelatedParts.Visible = bShouldShow;
        }


        private void BuildPartList()
        {
            // Rebuilds the list for the browsed slot; m_buildPartCategory.Text selects
            // related-parts mode.
            m_partListSelection.Clear();

            bool bIsBuildRelatedList = m_buildPartCategory.Text == LocID.mnuBuildRelatedPart;

            // The empty entry, which unequips a slot, is offered only in normal lists and never
            // for Receiver or Ammunition, so those slots cannot be emptied here.
            if( !bIsBuildRelatedList && m_weaponPartsSelection.Selection != (int)WeaponParts.Receiver && m_weaponPartsSelection.Selection != (int)WeaponParts.Ammunition )
                m_partListSelection.Add( new GameItemSelectionItem( ItemType.None, BUILD_PARTS_ITEM_PRICE_OFFSET, m_player.Invntry, GameItemSelectionItem.DisplayType.Price ) );

            if( bIsBuildRelatedList )
            {
                var gunPartInfo = ItemData.GetItemInfo<GunPartInfo>( m_player.Invntry.EquippedWeapon[(int)m_weaponPartsSelection.Selection] );
                // Related mode lists the parts of the Gun that the equipped part belongs to,
                // across all slots. Each must be buildable (materials listed and a price above 0)
                // or already owned, machine-gun magazines are left out, and the order is by price,
                // then name.
                foreach( var relatedInfo in gunPartInfo.Gun.GunParts.Select( x => x ).Where( x => x != null ).Where( x => ( ( x.MaterialsNeeded != null && x.MaterialsNeeded.Length != 0 && x.Price > 0 ) || m_player.Invntry.ItemQty[(int)x.ItemType] > 0 ) &&
                    !( x.PartType == WeaponParts.Magazine && x.GunType == GunType.MachineGun ) ).OrderBy( x => x.Price ).ThenBy( x => x.Name ) )
                {
                    var newItem = new GameItemSelectionItem( relatedInfo.ItemType, BUILD_PARTS_ITEM_PRICE_OFFSET, m_player.Invntry, GameItemSelectionItem.DisplayType.Price );
                    newItem.DisplayCategoryName = true;
                    m_partListSelection.Add( newItem );

                    // The cursor lands on the part equipped in the browsed slot, while the
                    // Equipped mark checks each part against its own slot.
                    if( relatedInfo.ItemType == m_player.Invntry.EquippedWeapon[(int)m_weaponPartsSelection.Selection] )
                    {
                        m_partListSelection.Selection = m_partListSelection.Items.Count - 1;
                    }

                    if( relatedInfo.ItemType == m_player.Invntry.EquippedWeapon[(int)relatedInfo.PartType] )
                        newItem.Equipped = true;
                }
            }
            else
            {
                // Normal mode scans every GunPartInfo in ItemData with the same buildable-or-owned
                // and magazine filters, plus ShouldListPart's rank and slot-type test, ordered by
                // price, then name.
                foreach( var kv in ( ItemData.ItemInfos.Select( x => x.Value as GunPartInfo ) ).Where( x => x != null ).Where( x => ( ( x.MaterialsNeeded != null && x.MaterialsNeeded.Length != 0 && x.Price > 0 ) || m_player.Invntry.ItemQty[(int)x.ItemType] > 0 ) &&
                    ShouldListPart( x, (WeaponParts)m_weaponPartsSelection.Selection ) &&
                    !( x.PartType == WeaponParts.Magazine && x.GunType == GunType.MachineGun ) ).OrderBy( x => x.Price ).ThenBy( x => x.Name ) )
                {
                    GameItemSelectionItem gameItem = new GameItemSelectionItem( kv.ItemType, BUILD_PARTS_ITEM_PRICE_OFFSET, m_player.Invntry, GameItemSelectionItem.DisplayType.Price );
                    m_partListSelection.Add( gameItem );

                    // The part equipped in this slot receives both the cursor and the Equipped
                    // mark.
                    if( kv.ItemType == m_player.Invntry.EquippedWeapon[(int)m_weaponPartsSelection.Selection] )
                    {
                        m_partListSelection.Selection = m_partListSelection.Items.Count - 1;
                        gameItem.Equipped = true;
                    }
                }
            }
        }


        private void RefreshBuildPartFilter()
        {
            foreach( var item in m_partListSelection.Items )
            {
                GameItemSelectionItem gameItem = (GameItemSelectionItem)item;
                // Filter 0 shows everything, 1 keeps owned parts and 2 keeps unowned ones; the
                // empty entry passes both 1 and 2. Items are hidden rather than removed, so the
                // list keeps its order.
                bool bAssertion = m_buildPartFilterSelection.Selection == 0;

                ItemInfo itemInfo = gameItem.ItemInfo;
                if( m_buildPartFilterSelection.Selection == 1 )
                    bAssertion = itemInfo == null || m_player.Invntry.ItemQty[(int)itemInfo.ItemType] > 0;
                else if( m_buildPartFilterSelection.Selection == 2 )
                    bAssertion = itemInfo == null || m_player.Invntry.ItemQty[(int)itemInfo.ItemType] == 0;

                item.Hidden = !bAssertion;
            }
            // Selection is reassigned after the Hidden flags change, and positions are refreshed,
            // before SetPartInfo reads the selected item.
            m_partListSelection.Selection = m_partListSelection.Selection;
            m_partListSelection.RefreshPositioning();
            SetPartInfo( false );
        }
        #endregion Initialization




        #region FSM
        public override void StateMain( FSM.StateStep i_stateStep, float i_fDeltaTime )
        {
            base.StateMain( i_stateStep, i_fDeltaTime );
            switch( i_stateStep )
            {
                case FSM.StateStep.Constructor:
                    // Entering the main menu makes the part-list cursor visible again.
                    m_partListSelection.Cursor.Visible = true;
                    break;

                case FSM.StateStep.Tick:
                    break;

                case FSM.StateStep.Destructor:
                    break;
            }
        }


        public void StateWeaponMain( FSM.StateStep i_stateStep, float i_fDeltaTime )
        {
            switch( i_stateStep )
            {
                case FSM.StateStep.Constructor:
                    ActiveButtons = MenuButtons.Confirm | MenuButtons.Cancel;
                    m_menu.Focus = m_mainWeaponSelection;
                    m_talkMainWnd.Visible = false;
                    m_talkWnd.Visible = true;
                    // The gun-set window is hidden here because the save and equip pages leave it
                    // visible when they exit.
                    m_gunSetWindow.Visible = false;
                    m_mainWeaponMenu.Visible = true;

                    UpdateWeaponMainDescription();
                    break;

                case FSM.StateStep.Tick:
                    break;

                case FSM.StateStep.Destructor:
                    m_mainWeaponMenu.Visible = false;
                    break;
            }
        }


        public void StateWeaponParts( FSM.StateStep i_stateStep, float i_fDeltaTime )
        {
            switch( i_stateStep )
            {
                case FSM.StateStep.Constructor:
                    ActiveButtons = MenuButtons.Confirm | MenuButtons.Cancel;
                    m_menu.Focus = m_weaponPartsSelection;
                    m_talkMainWnd.Visible = false;
                    m_talkWnd.Visible = true;
                    m_weaponPartsMenu.Visible = true;
                    m_buildPartMenu.Visible = false;

                    UpdateWeaponPartsDescription();

                    // Empty slots show "--". Filled slots clear that override and show the part
                    // name through Text.
                    for( int i = 0; i < 6; ++i )
                    {
                        if( m_player.Invntry.EquippedWeapon[i] == ItemType.None )
                            m_weaponPartsEquipped[i].OverrideString = "--";
                        else
                        {
                            m_weaponPartsEquipped[i].OverrideString = "";
                            m_weaponPartsEquipped[i].Text = (LocID)ItemData.GetItemInfo( m_player.Invntry.EquippedWeapon[i] ).NameLocID;
                        }
                    }

                    UpdateBuildRelatedVisibility();
                    break;

                case FSM.StateStep.Tick:
                    // Changing category re-evaluates the related-parts button. While the button is
                    // visible, the Deposit input opens BuildParts in related mode by setting the
                    // category label first.
                    if( m_weaponPartsSelection.Changed )
                        UpdateBuildRelatedVisibility();
                    if( m_buildRelatedParts.Visible && m_player.Controller.Deposit() )
                    {
                        m_buildPartCategory.Text = LocID.mnuBuildRelatedPart;
                        m_fsm.ChangeState( (byte)GunSmithStates.BuildParts );
                    }
                    break;

                case FSM.StateStep.Destructor:
                    m_weaponPartsMenu.Visible = false;
                    break;
            }
        }


        public void StateBuildParts( FSM.StateStep i_stateStep, float i_fDeltaTime )
        {
            switch( i_stateStep )
            {
                case FSM.StateStep.Constructor:
                    // Y opens help through Help; the Deposit input toggles the comparison mode in
                    // Tick below.
                    ActiveButtons = MenuButtons.Confirm | MenuButtons.Cancel | MenuButtons.MenuActionY | MenuButtons.MenuActionX;
                    m_buildPartMoney.Value = m_player.Invntry.Money;
                    m_buildPartMenu.Visible = true;
                    m_menu.Focus = m_partListSelection;
                    m_talkWnd.Visible = false;

                    // The list is rebuilt and the filters reset only when arriving from the
                    // category menu. Returns from confirmation, the ammo warning or help keep the
                    // list and its cursor.
                    if( m_fsm.PreviousState == (byte)GunSmithStates.WeaponParts )
                    {
                        m_buildPartStatsFilter.Text = LocID.mnuCompareParts;
                        m_partListSelection.ResetSelection();
                        m_buildPartFilterSelection.ResetSelection();

                        if( m_buildPartCategory.Text != LocID.mnuBuildRelatedPart )
                            m_buildPartCategory.Text = ItemData.GetWeaponPartName( (WeaponParts)m_weaponPartsSelection.Selection );

                        BuildPartList();
                    }

                    // Equipped marks, filter visibility and item display are refreshed on every
                    // entry, since a build or swap may have changed ownership.
                    RefreshEquipped();
                    RefreshBuildPartFilter();
                    m_partListSelection.Refresh();

                    // Only ammunition the current gun can fire stays selectable
                    if( m_weaponPartsSelection.Selection == (int)WeaponParts.Ammunition )
                    {
                        for( int i = 0; i < m_partListSelection.Items.Count; ++i )
                        {
                            GameItemSelectionItem item = (GameItemSelectionItem)m_partListSelection.Items[i];
                            if( item != null )
                            {
                                // Only owned rounds are re-marked: their HasRequirements becomes
                                // whether the equipped gun can fire them, which Accept checks
                                // before equipping.
                                if( m_player.Invntry.ItemQty[(int)item.ItmType] > 0 )
                                    item.HasRequirements = ItemData.GunHasStatsForAmmoType( m_player.Invntry.EquippedWeapon, item.ItmType, m_player.Invntry );
                            }
                        }
                    }

                    // Passes true so that a return from help does not restart the instruction
                    // text.
                    SetPartInfo( true );
                    // In related mode the filter bar is hidden and does not take focus.
                    m_buildPartFilterSelection.Visible = m_buildPartCategory.Text != LocID.mnuBuildRelatedPart;
                    m_buildPartFilterSelection.IsMenuFocus = m_buildPartFilterSelection.Visible;
                    break;

                case FSM.StateStep.Tick:
                    if( m_buildPartCategory.Text != LocID.mnuBuildRelatedPart )
                    {
                        // Horizontal input moves the ownership filter in normal mode only, then
                        // re-applies it to the list.
                        Vector2 menuDirection = m_player.Controller.GetMenuDirection( true );
                        if( menuDirection.X != 0 )
                        {
                            m_buildPartFilterSelection.Selection += (int)menuDirection.X;
                            RefreshBuildPartFilter();
                        }
                    }

                    if( m_player.Controller.Deposit() )
                    {
                        // Deposit flips the stats button between mnuCompareParts and
                        // mnuCompareTotals, and the panel is recomputed at once.
                        m_buildPartStatsFilter.Text = m_buildPartStatsFilter.Text == LocID.mnuCompareTotals ? LocID.mnuCompareParts : LocID.mnuCompareTotals;
                        SetBuildPartStats();
                    }
                    break;

                case FSM.StateStep.Destructor:
                    // The filter bar drops focus on exit so it does not react in the next state.
                    m_buildPartFilterSelection.IsMenuFocus = false;
                    break;
            }
        }


        public void StateConfirmBuildParts( FSM.StateStep i_stateStep, float i_fDeltaTime )
        {
            switch( i_stateStep )
            {
                case FSM.StateStep.Constructor:
                    // Greys the build window except its instruction box, hides the list cursor and
                    // asks for confirmation of the named part; the destructor undoes each of
                    // these.
                    MoveConfirmDialog( BUILD_PARTS_CONFIRM_POS );
                    m_confirmWnd.Visible = true;
                    m_confirmSelection.ResetSelection();
                    m_menu.Focus = m_confirmSelection;
                    ActiveButtons = MenuButtons.Confirm | MenuButtons.Cancel;
                    m_buildPartMenu.ForcedTextColor = TEXT_COLOR_GREYED;
                    m_buildPartInstruc.Parent.IgnoreParentForceTextColor = true;
                    m_partListSelection.Cursor.Visible = false;

                    GameItemSelectionItem selectedItem = (GameItemSelectionItem)m_partListSelection.SelectedItem;
                    if( selectedItem != null )
                    {
                        // Accept reaches this state only for a non-empty, unowned entry.
                        GunPartInfo itemInfo = (GunPartInfo)selectedItem.ItemInfo;
                        string formattedText = string.Format( LocUtils.GetText( LocID.mnuInstructConfirmBuildPart ), itemInfo.Name, LocUtils.GetText( ItemData.GetWeaponPartName( itemInfo.PartType ) ).ToLower() );
                        m_buildPartInstruc.Dlg.Play( formattedText , null);
                    }

                    break;

                case FSM.StateStep.Tick:
                    break;

                case FSM.StateStep.Destructor:
                    m_partListSelection.Cursor.Visible = true;
                    m_buildPartInstruc.Parent.IgnoreParentForceTextColor = false;
                    m_buildPartMenu.ForcedTextColor = null;
                    m_confirmWnd.Visible = false;
                    break;
            }
        }


        // Help dialog
        public void StateHelpBuildParts( FSM.StateStep i_stateStep, float i_fDeltaTime )
        {
            switch( i_stateStep )
            {
                case FSM.StateStep.Constructor:
                    // Only Cancel is shown and focus is cleared, so no list reacts, and both the
                    // build window and the gun-set window are greyed beneath the help window; Help
                    // or Cancel returns to PreviousState.
                    ActiveButtons = MenuButtons.Cancel;
                    m_buildPartMenu.ForcedTextColor = TEXT_COLOR_GREYED;
                    m_gunSetWindow.ForcedTextColor = TEXT_COLOR_GREYED;
                    m_helpBuildPartWindow.Visible = true;
                    m_menu.Focus = null;
                    break;

                case FSM.StateStep.Tick:
                    break;

                case FSM.StateStep.Destructor:
                    m_helpBuildPartWindow.Visible = false;
                    m_gunSetWindow.ForcedTextColor = null;
                    m_buildPartMenu.ForcedTextColor = null;
                    break;
            }
        }


        public void StateWarningAmmoTypeInvalid( FSM.StateStep i_stateStep, float i_fDeltaTime )
        {
            switch( i_stateStep )
            {
                case FSM.StateStep.Constructor:
                    ActiveButtons = MenuButtons.Confirm | MenuButtons.Cancel;
                    // The build window is greyed and focus moved to the Yes/No list, which always
                    // starts at Yes.
                    m_buildPartMenu.ForcedTextColor = TEXT_COLOR_GREYED;
                    m_warningSelection.ResetSelection();
                    m_warningAmmoDialog.Visible = true;
                    m_menu.Focus = m_warningSelection;


                    // The message names the equipped round and either the replacing part or, for
                    // the empty entry, the slot being emptied.
                    ItemInfo ammoInfo = ItemData.GetItemInfo( m_player.Invntry.EquippedWeapon[(int)WeaponParts.Ammunition] );
                    GunPartInfo itemInfo = (GunPartInfo)( (GameItemSelectionItem)m_partListSelection.SelectedItem ).ItemInfo;
                    WeaponParts wpnType = itemInfo == null ? (WeaponParts)m_weaponPartsSelection.Selection : itemInfo.PartType;

                    string formattedText;
                    if( itemInfo == null )
                    {
                        formattedText = string.Format( LocUtils.GetText( LocID.mnuWarnIncompatibleAmmoUnequip ), ammoInfo.Name, LocUtils.GetText( ItemData.GetWeaponPartName( wpnType ) ).ToLower() );
                    }
                    else
                    {
                        formattedText = string.Format( LocUtils.GetText( LocID.mnuWarnIncompatibleAmmo ), ammoInfo.Name, itemInfo.Name, LocUtils.GetText( ItemData.GetWeaponPartName( wpnType ) ).ToLower() );
                    }
                    m_warningAmmoDialog.Dlg.Play( formattedText , null);
                    m_warningAmmoDialog.Dlg.GoToEndOfBlock();

                    break;

                case FSM.StateStep.Tick:
                    break;

                case FSM.StateStep.Destructor:
                    m_buildPartMenu.ForcedTextColor = null;
                    m_warningAmmoDialog.Visible = false;
                    break;
            }
        }


        public void StateUpgradeBodyArmor( FSM.StateStep i_stateStep, float i_fDeltaTime )
        {
            switch( i_stateStep )
            {
                case FSM.StateStep.Constructor:
                    // Resets the window on every entry: the error box left by
                    // ArmorMissingRequirements is hidden and the Yes/No list shown again.
                    // UpdateArmor runs before the tier is read.
                    m_menu.Focus = m_upgradeArmorSelection;
                    m_talkMainWnd.Visible = false;
                    m_talkWnd.Visible = true;
                    m_upgradeArmorWindow.Visible = true;
                    m_upgradeErrorDialog.Visible = false;
                    m_upgradeArmorSelection.Visible = true;
                    m_player.UpdateArmor();

                    // Holds the tier after the current one. Example: a BodyArmor value of 1 gives
                    // 2, so the left text shows ARMORINFO[1] and the right text ARMORINFO[2], each
                    // with its HP.
                    BodyArmorType currentArmorType = (BodyArmorType)( (int)m_player.Invntry.BodyArmor + 1 );
                    m_bNoMoreArmorUpgrades = currentArmorType >= BodyArmorType.Count;

                    if( m_bNoMoreArmorUpgrades )
                    {
                        m_descriptionDlg.Dlg.Play( LocManager.Singleton.GetString( (int)LocID.mnuNoMoreUpgrade ), null );
                        m_upgradeArmorMats.Clear();
                        m_upgradeArmorNextText.Visible = false;
                    }
                    else
                    {
                        m_upgradeArmorNextText.Visible = true;
                        m_upgradeArmorPrevText.OverrideString = string.Format( "{0} ({1} {2})",
                            LocManager.Singleton.GetString( BodyArmorData.ARMORINFO[(int)currentArmorType - 1].NameLocID ),
                            BodyArmorData.ARMORINFO[(int)currentArmorType - 1].HP,
                            LocManager.Singleton.GetString( (int)LocID.mnuHP ) );
                        m_upgradeArmorNextText.OverrideString = string.Format( "{0} ({1} {2})",
                            LocManager.Singleton.GetString( BodyArmorData.ARMORINFO[(int)currentArmorType].NameLocID ),
                            BodyArmorData.ARMORINFO[(int)currentArmorType].HP,
                            LocManager.Singleton.GetString( (int)LocID.mnuHP ) );
                        m_upgradeArmorSelection.ResetSelection();

                        // After returning from the error dialog, the description box keeps its
                        // previous text instead of replaying the price instruction.
                        if( m_fsm.PreviousState != (byte)GunSmithStates.ArmorMissingRequirements )
                            m_descriptionDlg.Dlg.Play( string.Format( LocManager.Singleton.GetString( (int)LocID.mnuUpgradeArmorInstruct ), BodyArmorData.ARMORINFO[(int)currentArmorType].Price ), null );

                        BodyArmorInfo armorInfo = BodyArmorData.ARMORINFO[(int)currentArmorType];
                        // Material requirements and money are shown for the next tier only; the
                        // no-more-upgrades branch clears the materials instead.
                        m_upgradeArmorMats.SetRequirements( armorInfo.MaterialsNeeded, m_player.Invntry );
                        m_upgradeArmorMoney.Value = m_player.Invntry.Money;
                    }
                    break;

                case FSM.StateStep.Tick:
                    break;

                case FSM.StateStep.Destructor:
                    break;
            }
        }

        // Save menu
		public void StateGunSetSave( FSM.StateStep i_stateStep, float i_fDeltaTime )
		{
			switch( i_stateStep )
			{
				case FSM.StateStep.Constructor:
                    {
                        ActiveButtons = MenuButtons.Confirm | MenuButtons.Cancel | MenuButtons.MenuActionY | MenuButtons.MenuActionX;
                        // Focus is cleared because page changes arrive through PressedLeft and
                        // PressedRight, not through a selection list.
                        m_menu.Focus = null;
                        m_gunSetWindow.Visible = true;
                        // The page restarts at 1 only when entered from the weapon menu; after
                        // confirmation or help, the same page stays.
                        if( m_fsm.PreviousState == (byte)GunSmithStates.WeaponMain )
                            m_gunSetPageID.Value = 1;
                        m_gunSetTitle.Text = LocID.mnuSaveSet;
                        // Coming back from help, the instructions and page contents are left as
                        // they were.
                        if( m_fsm.PreviousState != (byte)GunSmithStates.HelpBuildParts )
                        {
                            m_gunSetInstruc.Dlg.Play( LocManager.Singleton.GetString( (int)LocID.mnuSaveSetInstructions ), null );
                            SetGunSetInfo();
                        }
                        break;
                    }

				case FSM.StateStep.Tick:
					break;

				case FSM.StateStep.Destructor:
					break;
			}
		}

        // Equip menu
		public void StateGunSetEquip( FSM.StateStep i_stateStep, float i_fDeltaTime )
		{
			switch( i_stateStep )
			{
				case FSM.StateStep.Constructor:
                    {
                        ActiveButtons = MenuButtons.Confirm | MenuButtons.Cancel | MenuButtons.MenuActionY | MenuButtons.MenuActionX;
                        m_menu.Focus = null;
                        m_gunSetWindow.Visible = true;
                        // As on the save page, only entry from the weapon menu resets the page to
                        // 1.
                        if( m_fsm.PreviousState == (byte)GunSmithStates.WeaponMain )
                            m_gunSetPageID.Value = 1;
						m_gunSetTitle.Text = LocID.mnuEquipSet;
                        // Skipped after help so that the equip instructions and page contents stay
                        // as they were.
                        if( m_fsm.PreviousState != (byte)GunSmithStates.HelpBuildParts )
						{
							m_gunSetInstruc.Dlg.Play( LocManager.Singleton.GetString( (int)LocID.mnuEquipSetInstructions ), null );
                            SetGunSetInfo();
						}
                        break;
                    }

				case FSM.StateStep.Tick:
					break;

				case FSM.StateStep.Destructor:
					break;
			}
		}

        // Confirm menu
		public void StateGunSetConfirm( FSM.StateStep i_stateStep, float i_fDeltaTime )
		{
			switch( i_stateStep )
			{
				case FSM.StateStep.Constructor:
                    {
                        MoveConfirmDialog( BUILD_PARTS_CONFIRM_POS );
                        m_confirmWnd.Visible = true;
                        m_confirmSelection.ResetSelection();
                        ActiveButtons = MenuButtons.Confirm | MenuButtons.Cancel;
                        m_menu.Focus = m_confirmSelection;
                        // Both gun-set pages share this confirm list; Accept reads PreviousState
                        // to decide between saving and equipping.
                        if( m_fsm.PreviousState == (byte)GunSmithStates.GunSetSave )
                        {
                            m_gunSetInstruc.Dlg.Play( LocManager.Singleton.GetString( (int)LocID.mnuSaveSetConfirm ), null );
                        }
                        else
                        {
                            // The equip prompt inserts the set's gun name, which SetGunSetInfo
                            // stored in m_gunSetName.OverrideString.
                            m_gunSetInstruc.Dlg.Play( string.Format( LocManager.Singleton.GetString( (int)LocID.mnuEquipSetConfirm ), m_gunSetName.OverrideString ), null );
                        }
                        break;
                    }

				case FSM.StateStep.Tick:
					break;

				case FSM.StateStep.Destructor:
					// Only the confirm window is hidden; the gun-set page stays drawn behind it.
					m_confirmWnd.Visible = false;
					break;
            }
        }

        // Insufficient resources dialog
        public void StateArmorMissingRequirements( FSM.StateStep i_stateStep, float i_fDeltaTime )
        {
            switch( i_stateStep )
            {
                case FSM.StateStep.Constructor:
                    // The Yes/No list is hidden and focus cleared, so Accept or Cancel, both of
                    // which return to UpgradeBodyArmor, are the only way out. The message follows
                    // m_bInsufficientFunds.
                    m_menu.Focus = null;
                    m_upgradeErrorDialog.Visible = true;
                    m_upgradeArmorSelection.Visible = false;
                    if( m_bInsufficientFunds )
                        m_upgradeErrorDialog.Dlg.Play( LocManager.Singleton.GetString( (int)LocID.mnuNotEnoughMoney ), null );
                    else
                        m_upgradeErrorDialog.Dlg.Play( LocManager.Singleton.GetString( (int)LocID.mnuNotEnoughMaterials ), null );
                    break;

                case FSM.StateStep.Tick:
                    break;

                case FSM.StateStep.Destructor:
                    break;
            }
        }
        #endregion FSM
    }
}

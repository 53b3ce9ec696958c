/*
 * Runs the shopkeeper NPC menu as a finite-state machine built on NPCMenu. From the start screen
 * the player can open a supply box and backpack manager, buy supplies or single materials, or sell
 * items filtered by category. Init loads the menu asset, caches its controls by name and builds
 * the fixed lists. AddStates registers one callback per shop state, and Accept and Cancel move
 * between those states. Each state's Constructor step sets focus, visibility and list contents,
 * and its Tick step reacts to cursor changes. Purchases, sales and slot edits write straight into
 * the player's Invntry.
 */
using Microsoft.Xna.Framework;
using Paris.Engine;
using Paris.Engine.Audio;
using Paris.Engine.Context;
using Paris.Engine.Menu.Control;
using Paris.Engine.System.Localisation;
using Paris.Game.Data;
using Paris.Game.Menu.Control;
using Paris.Menu;
using Paris.System.FSM;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Paris.Game.HUD.SubMenu
{
    public class ShopKeeperMenu : NPCMenu
    {
        #region constants
        /// <summary>
        /// Content path given to ContextManager.LoadContent in Init; the object names below are
        /// looked up inside that loaded menu.
        /// </summary>
        private const string GAME_MENU = "Menu\\Project\\ShopKeeper";

        /// <summary>
        /// State id of the base menu's start screen. Accept and Cancel compare against it or return
        /// to it, and several constructors check PreviousState against it to decide whether to
        /// reset a list cursor.
        /// </summary>
        private const byte START_MENU_STATE = 1;

        /// <summary>
        /// Names of objects in the loaded menu asset, each looked up once in Init and cast to the
        /// control type of its field; a name must match an object of that type.
        /// </summary>
        private const string SELLSELECTTYPE_WINDOW = "SellSelectTypeWindow";
        private const string SELLSELECTTYPE_SELECTION = "SellSelectTypeSelection";

        private const string SELL_WINDOW = "SellWindow";
        private const string SELL_DIALOG = "SellDialog";
        private const string SELL_TITLE = "SellTitle";
        private const string SELL_OWNED = "SellOwned";
        private const string SELL_ITEM_NAME = "SellItemName";
        private const string SELL_MONEY = "SellMoney";
        private const string SELL_SELECTION = "SellSelection";

        private const string SELL_QTY_WINDOW = "SellQuantityWindow";
        private const string SELL_QTY_TOTAL_MONEY = "SellMoneyTotal";
        private const string SELL_QTY_COUNT = "SellQuantity";

        private const string SELL_WEAPON_PARTS_WINDOW = "SellWeaponParts";
        private const string SELL_WEAPON_PARTS_SELECTION = "SellWeaponPartSelection";

        private const string BUY_WINDOW = "BuyWindow";
        private const string BUY_MONEY = "BuyMoney";
        private const string BUY_SELECTION = "BuySelection";
        private const string BUY_BACKPACK_COUNT = "BuyBackpackCount";
        private const string BUY_SUPPLY_COUNT = "BuySupplyCount";
        private const string BUY_ITEM_NAME = "BuyItemName";
        private const string BUY_WT = "BuyWt";
        private const string BUY_DIALOG = "BuyDlg";

        private const string BUY_QUANTITY_WINDOW = "BuyQuantityWindow";
        private const string BUY_QUANTITY_COUNT = "BuyQuantity";
        private const string BUY_TOTAL_MONEY = "BuyMoneyTotal";

        private const string BUY_DEPOSIT_WINDOW = "BuyDepositWindow";
        private const string BUY_DEPOSIT_SELECTION = "BuyDepositSelection";

        private const string BUY_TYPE_WINDOW = "BuySelectWindow";
        private const string BUY_TYPE_SELECTION = "BuyTypeSelection";

        private const string BUY_MAT_WINDOW = "BuyMats";
        private const string BUY_MAT_NAME = "BuyMatName";
        private const string BUY_MAT_SELECTION = "BuyMatSelection";
        private const string BUY_MAT_OOS = "BuyMatOOS";
        private const string BUY_MAT_DESC = "BuyMatDlg";
        private const string BUY_MAT_PRICE = "BuyMatPrice";
        private const string BUY_MAT_MONEY = "BuyMatMoney";
        private const string BUY_MAT_OWNED = "BuyMatOwned";
        private const string BUY_MAT_HELP = "BuyMatHelp";

        private const string SUPPLYBOX_WINDOW = "SupplyBoxWindow";
        private const string BACKPACK_SELECTION = "BackpackSelection";
        private const string BACKPACK_WEIGHT = "BackPackTotalWeight";
        private const string SUPPLYBOX_DESCRIPTION = "SupplyBoxDescription";
        private const string SUPPLYBOX_SELECTION = "SupplyBoxSelection";
        private const string BACKPACK_WEIGHT_WINDOW = "BackpackWeightWindow";
        private const string BACKPACK_ITEM_WEIGHT = "BackpackItemWeight";
        private const string SUPPLYBOX_WEIGHT_WINDOW = "SupplyBoxWeightWindow";
        private const string SUPPLYBOX_ITEM_WEIGHT = "SupplyBoxItemWeight";
        private const string SUPPLYBOX_QTY_WINDOW = "SupplyBoxQtyWindow";
        private const string SUPPLYBOX_QTY_VALUE = "SupplyBoxQtyValue";

        /// <summary>
        /// Loc ids for the main-menu rows, read by index over MainMenuItems.Count, so the order
        /// must follow that enum; the next array gives each row's description id, stored as the
        /// row's Tag.
        /// </summary>
        private int[] MAINMENU_LOC_ID = { 1062, 1064, 1063, 20, 21 };
        private int[] MAINMENU_DESCRIPTION_LOC = { 1111, 1110, 1109, 25, 26 };
        /// <summary>
        /// Each of these arrays is read by index i inside a loop bounded by a matching enum's
        /// Count: BuyType here, SellSelectTypeItems for the next one and DepositType for the last,
        /// so length and order must follow those enums.
        /// </summary>
        private int[] MAINMENU_BUY_TYPE_NAME_LOC = { 1306, 47};
        private int[] SELLSELECTTYPEITEM_LOC_ID = { 1306, 30, 1307, 929, 47 };
        private int[] DEPOSIT_LOC_ID = { 1114, 1062 };

        /// <summary>
        /// X offset passed to GameItemSelectionItem for the value column of buy and sell rows.
        /// </summary>
        private static readonly Vector2 BUY_ITEM_PRICE_OFFSET = new Vector2(150, 0);
        /// <summary>
        /// X offset for the value column of supply box rows.
        /// </summary>
        private static readonly Vector2 SUPPLYBOX_ITEMS_VALUE_OFFSET = new Vector2(188, 0);
        /// <summary>
        /// X offset for the value column of the backpack slot rows built in Init.
        /// </summary>
        private static readonly Vector2 SUPPLYBOX_EQUIPPEDITEMS_VALUE_OFFSET = new Vector2(144, 0);
        #endregion

        #region fields
        /// <summary>
        /// Controls cached from the menu asset in Init and never reassigned afterwards; the states
        /// only change their contents, values and visibility.
        /// </summary>
        private MenuTextureControl m_sellSelectTypeWnd = null;
        private SelectionMenuControl m_sellSelectTypeSelection = null;

        private MenuTextureControl m_sellWindow = null;
        private DialogControl m_sellDlg = null;
        private MenuTextControl m_sellTitle = null;
        private FloatTextControl m_sellOwned = null;
        private MenuTextControl m_sellItemName = null;
        private FloatTextControl m_sellMoney = null;
        /// <summary>
        /// Refilled by FillSellItems whenever a category screen leads into Sell; after a sale, rows
        /// at minimum stock are hidden instead of removed.
        /// </summary>
        private SelectionMenuControl m_sellSelection = null;

        private MenuTextureControl m_sellQtyWindow = null;
        private FloatTextControl m_sellTotalMoney = null;
        private FloatTextControl m_sellQtyCount = null;

        private MenuTextureControl m_sellWeaponPartsWindow = null;
        /// <summary>
        /// One row per WeaponParts member in enum order, so its Selection casts straight back to
        /// WeaponParts in CanBeListedToSell.
        /// </summary>
        private SelectionMenuControl m_sellWeaponPartsSelection = null;

        private MenuTextureControl m_buySelectionWindow = null;
        private SelectionMenuControl m_buyTypeSelection = null;

        //Materials
        private MenuTextureControl m_buyMatWindow = null;
        private MenuTextControl m_buyMatName = null;
        /// <summary>
        /// Rebuilt from the save's materials for sale on each entry to BuyMaterials; every row's
        /// Tag is the material's ItemInfo.
        /// </summary>
        private SelectionMenuControl m_buyMatSelection = null;
        private MenuTextControl m_buyMatOOS = null;
        private DialogControl m_buyMatDesc = null;
        /// <summary>
        /// Shows the selected material's price, and Accept also checks and deducts this same value,
        /// so SetBuyMatInfo must have run for the current row before a purchase.
        /// </summary>
        private FloatTextControl m_buyMatPrice = null;
        private FloatTextControl m_buyMatMoney = null;
        private FloatTextControl m_buyMatOwned = null;
        private DialogControl m_buyMatHelp = null;

        private MenuTextureControl m_buyWindow = null;
        private FloatTextControl m_buyMoney = null;
        /// <summary>
        /// The supply catalogue built once in Init; its rows are kept and are only relinked, hidden
        /// and refreshed later.
        /// </summary>
        private SelectionMenuControl m_buySelection = null;
        private FloatTextControl m_buyBackpackCount = null;
        private FloatTextControl m_buySupplyCount = null;
        private MenuTextControl m_buyItemName = null;
        private FloatTextControl m_buyWt = null;
        private DialogControl m_buyDialog = null;

        private MenuTextureControl m_buyQuantityWindow = null;
        private FloatTextControl m_buyQuantityCount = null;
        /// <summary>
        /// Holds unit price times quantity. Accept charges this value, so every handler that
        /// changes the buy quantity recomputes it too.
        /// </summary>
        private FloatTextControl m_buyTotalMoney = null;

        private MenuTextureControl m_buyDepositWindow = null;
        /// <summary>
        /// Its Selection is read by GetMaxBuyCount and by Accept after the quantity step, which is
        /// why the deposit target is chosen before the quantity.
        /// </summary>
        private SelectionMenuControl m_buyDepositSelection = null;

        private MenuTextureControl m_supplyBoxWindow = null;
        /// <summary>
        /// One row per equipped slot, created empty in Init and refilled from EquippedItems each
        /// time SupplyBox is entered; its Selection is also the slot index into EquippedItems.
        /// </summary>
        private SelectionMenuControl m_backPackSelection = null;
        private FloatTextControl m_backPackTotalWeight = null;
        private DialogControl m_supplyBoxDescription = null;
        /// <summary>
        /// Owned supplies that can be moved into a slot; rebuilt only when SupplyBox is entered
        /// from the start screen.
        /// </summary>
        private SelectionMenuControl m_supplyBoxSelection = null;
        private MenuTextureControl m_backPackWeightWindow = null;
        private FloatTextControl m_backPackItemWeight = null;
        private MenuTextureControl m_supplyBoxWeightWindow = null;
        private FloatTextControl m_supplyBoxItemWeight = null;
        /// <summary>
        /// Quantity picker shown during PickSupplyItemQty; its value is written into the slot by
        /// Accept.
        /// </summary>
        private MenuTextureControl m_supplyBoxQtyWindow = null;
        private FloatTextControl m_supplyBoxQtyValue = null;
        #endregion

        #region enum
        /// <summary>
        /// Values start at 2, which keeps them apart from START_MENU_STATE in the shared switches.
        /// They are passed to ChangeState as bytes, and AddStates registers the callbacks in this
        /// same order.
        /// </summary>
        protected enum ShopKeeperStates
        {
            SupplyBox = 2,
            PickSupplyItem,
            PickSupplyItemQty,

            SelectSellType,
            SellWeaponParts,
            Sell,
            SellSelectQty,

            BuySelection,
            BuySupplies,
            BuyMaterials,
            BuyMatConfirm,

            BuySelectQty,
            BuySelectDeposit,

            Count
        }

        /// <summary>
        /// Row order of the main menu; Accept casts m_mainSelection.Selection to this enum.
        /// </summary>
        private enum MainMenuItems
        {
            SupplyBox = 0,
            Buy,
            Sell,
            Talk,
            Leave,
            Count

        }

        /// <summary>
        /// Row order of the buy type list; Accept treats any row other than Supplies as Materials.
        /// </summary>
        private enum BuyType
        {
            Supplies = 0,
            Materials,

            Count
        }

        /// <summary>
        /// Row order of the sell category list; CanBeListedToSell filters the sell rows by the
        /// selected member.
        /// </summary>
        private enum SellSelectTypeItems
        {
            Supplies = 0,
            WeaponParts,
            Knives,
            BionicMods,
            Materials,

            Count
        }

        /// <summary>
        /// Row order of the deposit list. Backpack also limits the buy quantity in GetMaxBuyCount
        /// and makes Accept call DepositInBackpack after paying.
        /// </summary>
        private enum DepositType
        {
            Backpack = 0,
            SupplyBox,

            Count
        }
        #endregion

        /// <summary>
        /// Talk lines for this NPC, handed to the NPCMenu base class.
        /// </summary>
        protected override LocID[][] TalkList
        {
            get
            {
                return NPCTalkLines.SHOPKEEPERNPCLINES;
            }
        }

        /// <summary>
        /// Must run before any state is entered. It caches every control the handlers read and
        /// builds the fixed lists once: main menu, sell categories, weapon parts, buy types, supply
        /// catalogue, deposit targets and backpack slots.
        /// </summary>
        public override void Init()
        {
            ContextManager contextMgr = ContextManager.Singleton;

            // The asset is loaded before base.Init is called. Each cast below throws
            // InvalidCastException if a named object has a different control type.
            m_menu = contextMgr.LoadContent<GameMenu>(GAME_MENU);
            base.Init();

            // The X button is labelled as deposit; StateSupplyBox and SetSupplyBoxInfo turn it on
            // and off.
            m_buttonDisplay.SetLocID(MenuButtons.MenuActionX, LocID.mnuDeposit);

            for (int i = 0; i < (int)MainMenuItems.Count; i++)
            {
                LockStateSelectionItem item = new LockStateSelectionItem((LocID)MAINMENU_LOC_ID[i], FontData.FontType.Game,
                    TEXT_COLOR, TEXT_COLOR, TEXT_COLOR_GREYED, TextCase.Uppercase);
                // The row's Tag carries its description loc id, and every main-menu row starts
                // unlocked.
                item.Tag = MAINMENU_DESCRIPTION_LOC[i];
                item.State = Engine.LockState.Unlocked;
                m_mainSelection.Add(item);
            }

            m_sellSelectTypeWnd = (MenuTextureControl)m_menu.GetGameObjectByName(SELLSELECTTYPE_WINDOW);
            m_sellSelectTypeSelection = (SelectionMenuControl)m_menu.GetGameObjectByName(SELLSELECTTYPE_SELECTION);
            for (int i = 0; i < (int)SellSelectTypeItems.Count; i++)
            {
                // Category labels are resolved to upper-case strings here, once at Init time, and
                // are not stored as loc ids.
                TextSelectionItem item = new TextSelectionItem(LocManager.Singleton.GetString(SELLSELECTTYPEITEM_LOC_ID[i]).ToUpper(),
                    0, TEXT_COLOR, TEXT_COLOR, TEXT_COLOR_GREYED);
                m_sellSelectTypeSelection.Add(item);
            }

            m_sellWindow = (MenuTextureControl)m_menu.GetGameObjectByName(SELL_WINDOW);
            m_sellDlg = (DialogControl)m_menu.GetGameObjectByName(SELL_DIALOG);
            m_sellTitle = (MenuTextControl)m_menu.GetGameObjectByName(SELL_TITLE);
            m_sellOwned = (FloatTextControl)m_menu.GetGameObjectByName(SELL_OWNED);
            m_sellItemName = (MenuTextControl)m_menu.GetGameObjectByName(SELL_ITEM_NAME);
            m_sellMoney = (FloatTextControl)m_menu.GetGameObjectByName(SELL_MONEY);
            m_sellSelection = (SelectionMenuControl)m_menu.GetGameObjectByName(SELL_SELECTION);

            m_sellQtyWindow = (MenuTextureControl)m_menu.GetGameObjectByName(SELL_QTY_WINDOW);
            m_sellTotalMoney = (FloatTextControl)m_menu.GetGameObjectByName(SELL_QTY_TOTAL_MONEY);
            m_sellQtyCount = (FloatTextControl)m_menu.GetGameObjectByName(SELL_QTY_COUNT);

            m_sellWeaponPartsWindow = (MenuTextureControl)m_menu.GetGameObjectByName(SELL_WEAPON_PARTS_WINDOW);
            m_sellWeaponPartsSelection = (SelectionMenuControl)m_menu.GetGameObjectByName(SELL_WEAPON_PARTS_SELECTION);
            // Part names come from ItemData.GetWeaponPartName for each part index in order.
            for (int i = 0; i < (int)WeaponParts.Count; i++)
            {
                TextSelectionItem item = new TextSelectionItem(LocManager.Singleton.GetString((int)ItemData.GetWeaponPartName((WeaponParts)i))
                    .ToUpper(), 0, TEXT_COLOR, TEXT_COLOR, TEXT_COLOR_GREYED);
                m_sellWeaponPartsSelection.Add(item);
            }

            m_buyTypeSelection = (SelectionMenuControl)m_menu.GetGameObjectByName(BUY_TYPE_SELECTION);
            m_buySelectionWindow = (MenuTextureControl)m_menu.GetGameObjectByName(BUY_TYPE_WINDOW);
            for(int i = 0; i < (int)BuyType.Count; i++)
            {
                // Stored as a loc id and shown upper-case through the Case property, unlike the
                // category rows, which hold resolved strings.
                TextSelectionItem item = new TextSelectionItem((LocID)MAINMENU_BUY_TYPE_NAME_LOC[i],
                    0, TEXT_COLOR, TEXT_COLOR, TEXT_COLOR_GREYED);
                item.Case = TextCase.Uppercase;

                m_buyTypeSelection.Add(item);
            }

            m_buyMatWindow = (MenuTextureControl)m_menu.GetGameObjectByName(BUY_MAT_WINDOW);
            m_buyMatName = (MenuTextControl)m_menu.GetGameObjectByName(BUY_MAT_NAME);
            m_buyMatSelection = (SelectionMenuControl)m_menu.GetGameObjectByName(BUY_MAT_SELECTION);
            m_buyMatOOS = (MenuTextControl)m_menu.GetGameObjectByName(BUY_MAT_OOS);
            m_buyMatDesc = (DialogControl)m_menu.GetGameObjectByName(BUY_MAT_DESC);
            m_buyMatPrice = (FloatTextControl)m_menu.GetGameObjectByName(BUY_MAT_PRICE);
            m_buyMatMoney = (FloatTextControl)m_menu.GetGameObjectByName(BUY_MAT_MONEY);
            m_buyMatOwned = (FloatTextControl)m_menu.GetGameObjectByName(BUY_MAT_OWNED);
            m_buyMatHelp = (DialogControl)m_menu.GetGameObjectByName(BUY_MAT_HELP);

            m_buyWindow = (MenuTextureControl)m_menu.GetGameObjectByName(BUY_WINDOW);
            m_buyMoney = (FloatTextControl)m_menu.GetGameObjectByName(BUY_MONEY);
            m_buySelection = (SelectionMenuControl)m_menu.GetGameObjectByName(BUY_SELECTION);
            m_buyBackpackCount = (FloatTextControl)m_menu.GetGameObjectByName(BUY_BACKPACK_COUNT);
            m_buySupplyCount = (FloatTextControl)m_menu.GetGameObjectByName(BUY_SUPPLY_COUNT);
            m_buyItemName = (MenuTextControl)m_menu.GetGameObjectByName(BUY_ITEM_NAME);
            m_buyWt = (FloatTextControl)m_menu.GetGameObjectByName(BUY_WT);
            m_buyDialog = (DialogControl)m_menu.GetGameObjectByName(BUY_DIALOG);
            // Only SupplyItemInfo entries with a positive Price are included, cheapest first and
            // then by name. The positive price also keeps the Money / Price division in
            // GetMaxBuyCount from dividing by zero for these rows. No inventory is linked here;
            // StateBuySupplies links one when the list is entered.
            foreach(KeyValuePair<ItemType, ItemInfo> infoKeyValue in ItemData.ItemInfos.Where(x => x.Value is SupplyItemInfo && x.Value.Price > 0).OrderBy(x => x.Value.Price).ThenBy(x => x.Value.Name))
            {
                GameItemSelectionItem item = new GameItemSelectionItem(infoKeyValue.Key, BUY_ITEM_PRICE_OFFSET, null, GameItemSelectionItem.DisplayType.Price);
                m_buySelection.Add(item);
            }

            m_buyQuantityWindow = (MenuTextureControl)m_menu.GetGameObjectByName(BUY_QUANTITY_WINDOW);
            m_buyQuantityCount = (FloatTextControl)m_menu.GetGameObjectByName(BUY_QUANTITY_COUNT);
            m_buyTotalMoney = (FloatTextControl)m_menu.GetGameObjectByName(BUY_TOTAL_MONEY);

            m_buyDepositWindow = (MenuTextureControl)m_menu.GetGameObjectByName(BUY_DEPOSIT_WINDOW);
            m_buyDepositSelection = (SelectionMenuControl)m_menu.GetGameObjectByName(BUY_DEPOSIT_SELECTION);
            // One option per DepositType member, labelled from DEPOSIT_LOC_ID.
            for(int i = 0; i < (int)DepositType.Count; i++)
            {
                m_buyDepositSelection.Add(new TextSelectionItem(LocManager.Singleton.GetString(DEPOSIT_LOC_ID[i]),
                    0, TEXT_COLOR, TEXT_COLOR, TEXT_COLOR_GREYED));
            }

            m_supplyBoxWindow = (MenuTextureControl)m_menu.GetGameObjectByName(SUPPLYBOX_WINDOW);
            m_backPackSelection = (SelectionMenuControl)m_menu.GetGameObjectByName(BACKPACK_SELECTION);
            m_backPackTotalWeight = (FloatTextControl)m_menu.GetGameObjectByName(BACKPACK_WEIGHT);
            m_supplyBoxDescription = (DialogControl)m_menu.GetGameObjectByName(SUPPLYBOX_DESCRIPTION);
            m_supplyBoxSelection = (SelectionMenuControl)m_menu.GetGameObjectByName(SUPPLYBOX_SELECTION);
            m_backPackWeightWindow = (MenuTextureControl)m_menu.GetGameObjectByName(BACKPACK_WEIGHT_WINDOW);
            m_backPackItemWeight = (FloatTextControl)m_menu.GetGameObjectByName(BACKPACK_ITEM_WEIGHT);
            m_supplyBoxWeightWindow = (MenuTextureControl)m_menu.GetGameObjectByName(SUPPLYBOX_WEIGHT_WINDOW);
            m_supplyBoxItemWeight = (FloatTextControl)m_menu.GetGameObjectByName(SUPPLYBOX_ITEM_WEIGHT);
            m_supplyBoxQtyWindow = (MenuTextureControl)m_menu.GetGameObjectByName(SUPPLYBOX_QTY_WINDOW);
            m_supplyBoxQtyValue = (FloatTextControl)m_menu.GetGameObjectByName(SUPPLYBOX_QTY_VALUE);

            // Placeholder rows, one per equipped slot. Their type and value are overwritten from
            // EquippedItems each time SupplyBox is entered.
            for(int i = 0; i < Inventory.MAX_EQUIPPED_ITEM; i++)
            {
                GameItemSelectionItem item = new GameItemSelectionItem(ItemType.None, SUPPLYBOX_EQUIPPEDITEMS_VALUE_OFFSET, 0);
                m_backPackSelection.Add(item);
            }
        }

        /// <summary>
        /// The base states are registered first, and the shop states follow in the same order as
        /// the ShopKeeperStates members.
        /// </summary>
        protected override void AddStates()
        {
            base.AddStates();

            FSM.State stateSupplyBox = new FSM.State(StateSupplyBox);
            FSM.State statePickSupplyItem = new FSM.State(StatePickSupplyItem);
            FSM.State statePickSupplyQty = new FSM.State(StatePickSupplyItemQty);

            FSM.State stateSelectSellType = new FSM.State(StateSelectSellType);
            FSM.State stateSelectWeaponPart = new FSM.State(StateSelectWeaponPart);
            FSM.State stateSell = new FSM.State(StateSell);
            FSM.State stateSellSelectQty = new FSM.State(StateSellSelectQty);

            FSM.State stateBuySelection = new FSM.State(StateBuySelection);
            FSM.State stateBuySupplies = new FSM.State(StateBuySupplies);
            FSM.State stateBuyMaterials = new FSM.State(StateBuyMaterials);
            FSM.State stateBuyMatConfirm = new FSM.State(StateBuyMatConfirm);
            FSM.State stateBuySelectQty = new FSM.State(StateBuySelectQty);
            FSM.State stateBuySelectDesposit = new FSM.State(StateBuySelectDesposit);

            m_fsm.AddState(stateSupplyBox);
            m_fsm.AddState(statePickSupplyItem);
            m_fsm.AddState(statePickSupplyQty);
            m_fsm.AddState(stateSelectSellType);
            m_fsm.AddState(stateSelectWeaponPart);
            m_fsm.AddState(stateSell);
            m_fsm.AddState(stateSellSelectQty);
            m_fsm.AddState(stateBuySelection);
            m_fsm.AddState(stateBuySupplies);
            m_fsm.AddState(stateBuyMaterials);
            m_fsm.AddState(stateBuyMatConfirm);
            m_fsm.AddState(stateBuySelectQty);
            m_fsm.AddState(stateBuySelectDesposit);
        }

        /// <summary>
        /// Left sets the active quantity to 1. Buy and sell totals are recomputed from the unit
        /// price, because Accept reads that total. The count turns red when it equals the maximum.
        /// </summary>
        protected override void PressedLeft()
        {
            base.PressedLeft();
            switch((ShopKeeperStates)m_fsm.CurrentState)
            {
                // Example: with a maximum of 4 the value becomes 1 in the normal colour; with a
                // maximum of 1 the same value shows red.
                case ShopKeeperStates.PickSupplyItemQty:
                    m_supplyBoxQtyValue.Value = 1;
                    int maxEquip = GetMaxEquipCount();
                    m_supplyBoxQtyValue.TextColor = m_supplyBoxQtyValue.Value == maxEquip ? TEXT_COLOR_RED : TEXT_COLOR;
                    break;
                case ShopKeeperStates.SellSelectQty:
                    GameItemSelectionItem itemS = (GameItemSelectionItem)m_sellSelection.SelectedItem;
                    m_sellQtyCount.Value = 1;
                    m_sellTotalMoney.Value = itemS.ItemInfo.SellPrice * m_sellQtyCount.Value;

                    int maxSell = GetMaxSellCount(itemS.ItmType);
                    m_sellQtyCount.TextColor = m_sellQtyCount.Value == maxSell ? TEXT_COLOR_RED : TEXT_COLOR;
                    break;
                case ShopKeeperStates.BuySelectQty:
                    GameItemSelectionItem itemB = (GameItemSelectionItem)m_buySelection.SelectedItem;
                    m_buyQuantityCount.Value = 1;
                    m_buyTotalMoney.Value = itemB.ItemInfo.Price * m_buyQuantityCount.Value;

                    int maxBuy = GetMaxBuyCount(itemB.ItmType);
                    m_buyQuantityCount.TextColor = m_buyQuantityCount.Value == maxBuy ? TEXT_COLOR_RED : TEXT_COLOR;
                    break;
            }
        }

        /// <summary>
        /// Right sets the active quantity to its maximum, which always shows red. Example for
        /// buying: Money 250, Price 30 and supply box deposit give a maximum of 8, so the quantity
        /// is 8 and the total is 240.
        /// </summary>
        protected override void PressedRight()
        {
            base.PressedRight();
            switch((ShopKeeperStates)m_fsm.CurrentState)
            {
                case ShopKeeperStates.PickSupplyItemQty:
                    int maxEquip = GetMaxEquipCount();
                    m_supplyBoxQtyValue.Value = maxEquip;
                    m_supplyBoxQtyValue.TextColor = m_supplyBoxQtyValue.Value == maxEquip ? TEXT_COLOR_RED : TEXT_COLOR;
                    break;
                case ShopKeeperStates.SellSelectQty:
                    GameItemSelectionItem itemS = (GameItemSelectionItem)m_sellSelection.SelectedItem;
                    int maxSell = GetMaxSellCount(itemS.ItmType);
                    m_sellQtyCount.Value = maxSell;
                    m_sellTotalMoney.Value = itemS.ItemInfo.SellPrice * m_sellQtyCount.Value;
                    m_sellQtyCount.TextColor = m_sellQtyCount.Value == maxSell ? TEXT_COLOR_RED : TEXT_COLOR;
                    break;
                case ShopKeeperStates.BuySelectQty:
                    GameItemSelectionItem itemB = (GameItemSelectionItem)m_buySelection.SelectedItem;
                    int maxBuy = GetMaxBuyCount(itemB.ItmType);
                    m_buyQuantityCount.Value = maxBuy;
                    m_buyTotalMoney.Value = itemB.ItemInfo.Price * m_buyQuantityCount.Value;

                    m_buyQuantityCount.TextColor = m_buyQuantityCount.Value == maxBuy ? TEXT_COLOR_RED : TEXT_COLOR;
                    break;
            }
        }

        /// <summary>
        /// Down lowers the quantity by one and wraps to the maximum once it would drop below 1.
        /// Totals are rewritten only when the value actually changes. Example: maximum 5, value 1,
        /// so 0 wraps to 5.
        /// </summary>
        protected override void PressedDown()
        {
            base.PressedDown();
            switch((ShopKeeperStates)m_fsm.CurrentState)
            {
                case ShopKeeperStates.PickSupplyItemQty:
                    int newSupplyQty = (int)m_supplyBoxQtyValue.Value - 1;
                    int maxEquip = GetMaxEquipCount();
                    if (newSupplyQty <= 0) newSupplyQty = maxEquip;
                    // Writing only on a real change leaves the control untouched when the wrap
                    // lands on the same value.
                    if (newSupplyQty != (int)m_supplyBoxQtyValue.Value)
                    {
                        m_supplyBoxQtyValue.Value = newSupplyQty;
                    }

                    m_supplyBoxQtyValue.TextColor = m_supplyBoxQtyValue.Value == maxEquip ? TEXT_COLOR_RED : TEXT_COLOR;
                    break;
                case ShopKeeperStates.SellSelectQty:
                    int newSellQty = (int)m_sellQtyCount.Value - 1;
                    GameItemSelectionItem itemS = (GameItemSelectionItem)m_sellSelection.SelectedItem;
                    int maxSell = GetMaxSellCount(itemS.ItmType);
                    if (newSellQty <= 0) newSellQty = maxSell;
                    if (newSellQty != (int)m_sellQtyCount.Value)
                    {
                        // The total is updated before the count, both from the new quantity.
                        m_sellTotalMoney.Value = itemS.ItemInfo.SellPrice * newSellQty;
                        m_sellQtyCount.Value = newSellQty;
                    }
                    m_sellQtyCount.TextColor = m_sellQtyCount.Value == maxSell ? TEXT_COLOR_RED : TEXT_COLOR;
                    break;
                case ShopKeeperStates.BuySelectQty:
                    int newBuyQty = (int)m_buyQuantityCount.Value - 1;
                    GameItemSelectionItem itemB = (GameItemSelectionItem)m_buySelection.SelectedItem;
                    int maxBuy = GetMaxBuyCount(itemB.ItmType);
                    if (newBuyQty <= 0) newBuyQty = maxBuy;
                    if (newBuyQty != (int)m_buyQuantityCount.Value)
                    {
                        m_buyTotalMoney.Value = itemB.ItemInfo.Price * newBuyQty;
                        m_buyQuantityCount.Value = newBuyQty;
                    }
                    m_buyQuantityCount.TextColor = m_buyQuantityCount.Value == maxBuy ? TEXT_COLOR_RED : TEXT_COLOR;
                    break;
            }
        }

        /// <summary>
        /// Up raises the quantity by one and wraps back to 1 past the maximum. Example for selling:
        /// SellPrice 20, maximum 3, value 3, so 4 wraps to 1 with a total of 20; from 1 the next
        /// press gives 2 with a total of 40.
        /// </summary>
        protected override void PressedUp()
        {
            base.PressedUp();
            switch((ShopKeeperStates)m_fsm.CurrentState)
            {
                case ShopKeeperStates.PickSupplyItemQty:
                    int newSupplyQty = (int)m_supplyBoxQtyValue.Value + 1;
                    int maxEquip = GetMaxEquipCount();
                    if (newSupplyQty > maxEquip) newSupplyQty = 1;
                    if (newSupplyQty != (int)m_supplyBoxQtyValue.Value)
                    {
                        m_supplyBoxQtyValue.Value = newSupplyQty;
                    }
                    m_supplyBoxQtyValue.TextColor = m_supplyBoxQtyValue.Value == maxEquip ? TEXT_COLOR_RED : TEXT_COLOR;
                    break;
                case ShopKeeperStates.SellSelectQty:
                    int newSellQty = (int)m_sellQtyCount.Value + 1;
                    GameItemSelectionItem itemS = (GameItemSelectionItem)m_sellSelection.SelectedItem;
                    int maxSell = GetMaxSellCount(itemS.ItmType);
                    if (newSellQty > maxSell) newSellQty = 1;
                    if (newSellQty != (int)m_sellQtyCount.Value)
                    {
                        m_sellTotalMoney.Value = itemS.ItemInfo.SellPrice * newSellQty;
                        m_sellQtyCount.Value = newSellQty;
                    }
                    m_sellQtyCount.TextColor = m_sellQtyCount.Value == maxSell ? TEXT_COLOR_RED : TEXT_COLOR;
                    break;
                case ShopKeeperStates.BuySelectQty:
                    int newBuyQty = (int)m_buyQuantityCount.Value + 1;
                    GameItemSelectionItem itemB = (GameItemSelectionItem)m_buySelection.SelectedItem;
                    int maxBuy = GetMaxBuyCount(itemB.ItmType);
                    if (newBuyQty > maxBuy) newBuyQty = 1;
                    if (newBuyQty != (int)m_buyQuantityCount.Value)
                    {
                        m_buyTotalMoney.Value = itemB.ItemInfo.Price * newBuyQty;
                        m_buyQuantityCount.Value = newBuyQty;
                    }
                    m_buyQuantityCount.TextColor = m_buyQuantityCount.Value == maxBuy ? TEXT_COLOR_RED : TEXT_COLOR;
                    break;
            }
        }

        /// <summary>
        /// Returns true whenever a shop state consumed the press, and otherwise falls back to the
        /// base result. Cases whose condition fails (empty supply list, no selected sell row,
        /// missing requirements, too little money) break out and return that base result without
        /// changing state.
        /// </summary>
        protected override bool Accept()
        {
            bool handled = base.Accept();
            switch((ShopKeeperStates)m_fsm.CurrentState)
            {
                // The start screen comes from the base state set, so its constant is cast to the
                // enum to share this switch.
                case (ShopKeeperStates)START_MENU_STATE:
                    switch((MainMenuItems)m_mainSelection.Selection)
                    {
                        case MainMenuItems.SupplyBox:
                            m_fsm.ChangeState((byte)ShopKeeperStates.SupplyBox);
                            return true;
                        case MainMenuItems.Buy:
                            m_fsm.ChangeState((byte)ShopKeeperStates.BuySelection);
                            return true;
                        case MainMenuItems.Sell:
                            m_fsm.ChangeState((byte)ShopKeeperStates.SelectSellType);
                            return true;
                        case MainMenuItems.Talk:
                            Talk();
                            return true;
                        case MainMenuItems.Leave:
                            Close();
                            return true;
                    }
                    break;
                case ShopKeeperStates.BuySelection:
                    // Any buy-type row other than Supplies opens the materials list.
                    if (m_buyTypeSelection.Selection == (byte)BuyType.Supplies) m_fsm.ChangeState((byte)ShopKeeperStates.BuySupplies);
                    else m_fsm.ChangeState((byte)ShopKeeperStates.BuyMaterials);
                    return true;
                case ShopKeeperStates.SupplyBox:
                    // Choosing a supply needs at least one row in the supply box list.
                    if(m_supplyBoxSelection.Items.Count > 0)
                    {
                        m_fsm.ChangeState((byte)ShopKeeperStates.PickSupplyItem);
                        return true;
                    }
                    break;
                case ShopKeeperStates.BuyMaterials:
                    if(m_buyMatSelection.SelectedItem != null)
                    {
                        // The price checked is the value currently shown in m_buyMatPrice. With
                        // IsIgnoringRequirement set, the player can buy without enough money.
                        if(m_player.IsIgnoringRequirement || m_player.Invntry.Money >= m_buyMatPrice.Value)
                        {
                            m_fsm.ChangeState((byte)ShopKeeperStates.BuyMatConfirm);
                            return true;
                        }
                        else
                        {
                            // Too little money keeps the state and shows the message in the help
                            // dialog.
                            m_buyMatHelp.Dlg.Play(LocUtils.GetText(LocID.mnuNotEnoughMoney), null);
                        }
                    }
                    break;
                case ShopKeeperStates.BuyMatConfirm:
                    // Row 0 of the confirm list buys the item; any other row returns to the
                    // materials list without buying.
                    if(m_confirmSelection.Selection == 0)
                    {
                        AudioManager.Singleton.PlaySound((int)SndID.ConfirmButton);
                        if(!m_player.IsIgnoringRequirement)
                        {
                            // Money is deducted only while requirements are enforced.
                            m_player.Invntry.Money -= m_buyMatPrice.Value;
                        }
                        // The row Tag holds the ItemInfo set in StateBuyMaterials. One unit is
                        // added to ItemQty and the material is removed from MatsForSale, so the
                        // list rebuilt on return to BuyMaterials no longer shows it.
                        ItemInfo materialInfo = (ItemInfo)m_buyMatSelection.SelectedItem.Tag;
                        m_player.Invntry.ItemQty[(int)materialInfo.ItemType]++;
                        m_player.CurrentSave.MatsForSale.Remove(materialInfo.ItemType);
                    }
                    m_fsm.ChangeState((byte)ShopKeeperStates.BuyMaterials);
                    return true;
                case ShopKeeperStates.PickSupplyItem:
                    // The quantity step opens only when at least one unit of the chosen supply
                    // fits in the selected slot.
                    if(GetMaxEquipCount() > 0)
                    {
                        m_fsm.ChangeState((byte)ShopKeeperStates.PickSupplyItemQty);
                        return true;
                    }
                    break;
                case ShopKeeperStates.PickSupplyItemQty:
                    AudioManager.Singleton.PlaySound((int)SndID.Coins);
                    GameItemSelectionItem supplySelection = (GameItemSelectionItem)m_supplyBoxSelection.SelectedItem;
                    // The chosen type and quantity overwrite the selected slot and replace
                    // whatever it held.
                    m_player.Invntry.EquippedItems[m_backPackSelection.Selection].ItmType = supplySelection.ItmType;
                    m_player.Invntry.EquippedItems[m_backPackSelection.Selection].QTY = (int)m_supplyBoxQtyValue.Value;

                    // Refresh items
                    foreach (SelectionItem selectionItem in m_supplyBoxSelection.Items)
                    {
                        GameItemSelectionItem supplyBoxItem = (GameItemSelectionItem)selectionItem;
                        supplyBoxItem.Refresh(-1);
                    }
                    // After the rows are re-laid out, control returns to the slot list, whose
                    // constructor reloads the slot rows and the total weight.
                    m_supplyBoxSelection.RefreshPositioning();

                    m_fsm.ChangeState((byte)ShopKeeperStates.SupplyBox);
                    return true;
                case ShopKeeperStates.SelectSellType:
                    // The weapon parts category goes through an extra part-type list; every other
                    // category opens the sell list directly.
                    if (m_sellSelectTypeSelection.Selection == (int)SellSelectTypeItems.WeaponParts) m_fsm.ChangeState((byte)ShopKeeperStates.SellWeaponParts);
                    else m_fsm.ChangeState((byte)ShopKeeperStates.Sell);
                    return true;
                case ShopKeeperStates.SellWeaponParts:
                    m_fsm.ChangeState((byte)ShopKeeperStates.Sell);
                    return true;
                case ShopKeeperStates.Sell:
                    GameItemSelectionItem item = (GameItemSelectionItem)m_sellSelection.SelectedItem;
                    if (item != null)
                    {
                        m_fsm.ChangeState((byte)ShopKeeperStates.SellSelectQty);
                        return true;
                    }
                    break;
                case ShopKeeperStates.SellSelectQty:
                    GameItemSelectionItem sellItem = (GameItemSelectionItem)m_sellSelection.SelectedItem;
                    // The amount sold is read from the count control. Back in Sell, the row is
                    // hidden if stock has dropped to its minimum.
                    m_player.Invntry.Sell(m_player, sellItem.ItmType, (int)m_sellQtyCount.Value);
                    m_player.ResetPlayerInventory();
                    m_fsm.ChangeState((byte)ShopKeeperStates.Sell);
                    return true;
                case ShopKeeperStates.BuySupplies:
                    GameItemSelectionItem buyItem = (GameItemSelectionItem)m_buySelection.SelectedItem;
                    // HasRequirements gates the purchase before the deposit choice is offered.
                    if (buyItem != null && buyItem.HasRequirements)
                    {
                        m_fsm.ChangeState((byte)ShopKeeperStates.BuySelectDeposit);
                        return true;
                    }
                    break;
                case ShopKeeperStates.BuySelectQty:
                    // Charges the displayed total and adds the quantity to ItemQty. With a
                    // Backpack deposit the same units are also placed in a slot; slot QTY counts
                    // inside ItemQty, as SetBuyItemInfo shows when it subtracts it.
                    GameItemSelectionItem itemToBuy = (GameItemSelectionItem)m_buySelection.SelectedItem;
                    AudioManager.Singleton.PlaySound((int)SndID.ConfirmButton);
                    if (!m_player.IsIgnoringRequirement)
                    {
                        m_player.Invntry.Money -= m_buyTotalMoney.Value;
                    }
                    m_player.Invntry.ItemQty[(int)itemToBuy.ItmType] += (int)m_buyQuantityCount.Value;
                    if (m_buyDepositSelection.Selection == (int)DepositType.Backpack)
                    {
                        DepositInBackpack();
                    }
                    m_fsm.ChangeState((byte)ShopKeeperStates.BuySupplies);
                    return true;
                case ShopKeeperStates.BuySelectDeposit:
                    // The deposit is chosen before the quantity because GetMaxBuyCount limits the
                    // amount to free backpack space when Backpack is selected.
                    m_fsm.ChangeState((byte)ShopKeeperStates.BuySelectQty);
                    return true;
            }
            return handled;
        }

        /// <summary>
        /// Each shop state steps back one screen along the path Accept took, and unlisted states
        /// fall back to the base result. Returning to a list state re-runs its constructor, which
        /// for BuyMaterials rebuilds the list.
        /// </summary>
        protected override bool Cancel()
        {
            bool handled = base.Cancel();
            switch((ShopKeeperStates)m_fsm.CurrentState)
            {
                case ShopKeeperStates.SupplyBox:
                    m_fsm.ChangeState(START_MENU_STATE);
                    return true;
                case ShopKeeperStates.SelectSellType:
                    m_fsm.ChangeState(START_MENU_STATE);
                    return true;
                case ShopKeeperStates.SellWeaponParts:
                    m_fsm.ChangeState((byte)ShopKeeperStates.SelectSellType);
                    return true;
                case ShopKeeperStates.Sell:
                    // Goes back to the part list when the sale came through weapon parts, because
                    // Accept routed it that way.
                    if (m_sellSelectTypeSelection.Selection == (int)SellSelectTypeItems.WeaponParts) m_fsm.ChangeState((byte)ShopKeeperStates.SellWeaponParts);
                    else m_fsm.ChangeState((byte)ShopKeeperStates.SelectSellType);
                    return true;
                case ShopKeeperStates.SellSelectQty:
                    m_fsm.ChangeState((byte)ShopKeeperStates.Sell);
                    return true;
                case ShopKeeperStates.BuySelectDeposit:
                    m_fsm.ChangeState((byte)ShopKeeperStates.BuySupplies);
                    return true;
                case ShopKeeperStates.PickSupplyItem:
                    m_fsm.ChangeState((byte)ShopKeeperStates.SupplyBox);
                    return true;
                case ShopKeeperStates.PickSupplyItemQty:
                    m_fsm.ChangeState((byte)ShopKeeperStates.PickSupplyItem);
                    return true;
                case ShopKeeperStates.BuySelection:
                    m_fsm.ChangeState(START_MENU_STATE);
                    return true;
                case ShopKeeperStates.BuySupplies:
                case ShopKeeperStates.BuyMaterials:
                    m_fsm.ChangeState((byte)ShopKeeperStates.BuySelection);
                    return true;
                case ShopKeeperStates.BuyMatConfirm:
                    m_fsm.ChangeState((byte)ShopKeeperStates.BuyMaterials);
                    return true;
                case ShopKeeperStates.BuySelectQty:
                    m_fsm.ChangeState((byte)ShopKeeperStates.BuySelectDeposit);
                    return true;
            }
            return handled;
        }

        #region functions
        /// <summary>
        /// Fills the materials panel from the ItemInfo in the selected row's Tag. With no row it
        /// only hides price and owned count, and leaves the name and description that
        /// StateBuyMaterials set. The price written here is the one Accept checks and charges.
        /// </summary>
        private void SetBuyMatInfo()
        {
            SelectionItem materialItem = m_buyMatSelection.SelectedItem;
            if(materialItem != null)
            {
                ItemInfo materialInfo = (ItemInfo)materialItem.Tag;
                m_buyMatPrice.Visible = true;
                m_buyMatPrice.Value = materialInfo.Price;
                m_buyMatOwned.Visible = true;
                m_buyMatOwned.Value = m_player.CurrentSave.PlayerInventory.ItemQty[(int)materialInfo.ItemType];
                m_buyMatName.Text = (LocID)materialInfo.NameLocID;
                m_buyMatDesc.Dlg.Play(materialInfo.Description, null);
            }
            else
            {
                m_buyMatPrice.Visible = false;
                m_buyMatOwned.Visible = false;
            }
        }

        /// <summary>
        /// Updates the buy panel for the selected supply and marks that item type Unlocked in the
        /// player's inventory. The backpack count sums QTY over the slots holding the type, and the
        /// supply box count is the rest of ItemQty. Example: ItemQty 7 with one slot holding 3
        /// gives backpack 3 and supply box 4.
        /// </summary>
        private void SetBuyItemInfo()
        {
            GameItemSelectionItem item = (GameItemSelectionItem)m_buySelection.SelectedItem;
            if (item != null)
            {
                m_player.Invntry.ItemLockState[(int)item.ItmType] = Paris.Engine.LockState.Unlocked;
                m_buyItemName.Text = (LocID)item.ItemInfo.NameLocID;
                m_buyWt.Value = item.ItemInfo.Weight;
                int equipCount = 0;
                for (int j = 0; j < Inventory.MAX_EQUIPPED_ITEM; j++)
                {
                    if (m_player.Invntry.EquippedItems[j].ItmType == item.ItmType)
                    {
                        equipCount += m_player.Invntry.EquippedItems[j].QTY;
                    }
                }
                m_buyBackpackCount.Value = equipCount;
                m_buySupplyCount.Value = m_player.Invntry.ItemQty[(int)item.ItmType] - equipCount;
                m_buyDialog.Dlg.Play(LocManager.Singleton.GetString(item.ItemInfo.DescriptionLocID), null);
            }
        }

        /// <summary>
        /// With no selection the owned count drops to 0, the description stops and the name is
        /// hidden; otherwise the panel shows the name, the description and the total owned.
        /// </summary>
        private void SetSellItemInfo()
        {
            GameItemSelectionItem item = (GameItemSelectionItem)m_sellSelection.SelectedItem;
            if (item == null)
            {
                m_sellOwned.Value = 0;
                m_sellDlg.Dlg.Stop();
                m_sellItemName.Visible = false;
            }
            else
            {
                m_sellItemName.Visible = true;
                m_sellItemName.Text = (LocID)item.ItemInfo.NameLocID;
                m_sellDlg.Dlg.Play(LocManager.Singleton.GetString(item.ItemInfo.DescriptionLocID), null);
                m_sellOwned.Value = m_player.Invntry.ItemQty[(int)item.ItmType];
            }
        }

        /// <summary>
        /// Serves both supply screens and picks the list by current state. In SupplyBox it
        /// describes the selected slot with its total weight; in the others it describes the
        /// selected supply row with its unit weight. The deposit button is enabled only for a
        /// filled slot in SupplyBox. Example: unit weight 0.5 and slot QTY 4 give an item weight of
        /// 2.
        /// </summary>
        private void SetSupplyBoxInfo()
        {
            GameItemSelectionItem item = null;
            bool isEquippedItem = m_fsm.CurrentState == (int)ShopKeeperStates.SupplyBox;
            if (isEquippedItem) item = (GameItemSelectionItem)m_backPackSelection.SelectedItem;
            else item = (GameItemSelectionItem)m_supplyBoxSelection.SelectedItem;
            if (item != null && item.ItmType != ItemType.None)
            {
                m_supplyBoxDescription.Dlg.Play(LocManager.Singleton.GetString(item.ItemInfo.DescriptionLocID), null);
                if (isEquippedItem) m_backPackItemWeight.Value = item.ItemInfo.Weight * m_player.Invntry.EquippedItems[m_backPackSelection.Selection].QTY;
                else m_supplyBoxItemWeight.Value = item.ItemInfo.Weight;
                if (isEquippedItem) ActiveButtons |= MenuButtons.MenuActionX;
                else ActiveButtons &= ~MenuButtons.MenuActionX;
            }
            else
            {
                m_supplyBoxDescription.Dlg.Stop();
                // With an empty slot or no selection the description stops, the slot weight shows
                // 0 and deposit is turned off.
                m_backPackItemWeight.Value = 0;
                ActiveButtons &= ~MenuButtons.MenuActionX;
            }
        }

        /// <summary>
        /// Rebuilds the sell list from every ItemType that passes CanBeListedToSell for the current
        /// category. Rows link to the player's inventory and show no price column.
        /// </summary>
        private void FillSellItems()
        {
            m_sellSelection.Clear();
            for (int i = 0; i < (int)ItemType.Count; i++)
            {
                if (CanBeListedToSell((ItemType)i))
                {
                    GameItemSelectionItem item = new GameItemSelectionItem((ItemType)i, BUY_ITEM_PRICE_OFFSET, m_player.Invntry, GameItemSelectionItem.DisplayType.None);
                    m_sellSelection.Add(item);
                }
            }
        }

        /// <summary>
        /// Units above the item's MinimumInventoryQty, capped at 999. Example: 12 owned with a
        /// minimum of 2 gives 10. Listed rows are always above their minimum, so the result is at
        /// least 1 when the quantity step opens.
        /// </summary>
        private int GetMaxSellCount(ItemType i_itemType)
        {
            int MaxSellCount = Math.Min(m_player.Invntry.ItemQty[(int)i_itemType] - ItemData.GetItemInfo(i_itemType).MinimumInventoryQty, 999);
            return MaxSellCount;
        }

        /// <summary>
        /// Returns how many of the selected supply the selected slot can take: the lower of
        /// MaxEquippedCount and the owned units not already held by the other slot. Returns 0 when
        /// no supply is selected. Example: max 5, 7 owned, other slot holding 4 of the same type,
        /// so min(5, 3) = 3.
        /// </summary>
        private int GetMaxEquipCount()
        {
            GameItemSelectionItem currentItem = (GameItemSelectionItem)m_supplyBoxSelection.SelectedItem;
            if (currentItem != null)
            {
                int equipBackpackMaxQty = ((SupplyItemInfo)currentItem.ItemInfo).MaxEquippedCount;
                int currentOwnedSupply = m_player.Invntry.ItemQty[(int)currentItem.ItmType];

                // Index of the other slot: 1 when slot 0 is selected, otherwise 0.
                int equippedItemIndex = m_backPackSelection.Selection == 0 ? 1 : 0;
                if(currentItem.ItmType == m_player.Invntry.EquippedItems[equippedItemIndex].ItmType)
                {
                    currentOwnedSupply -= m_player.Invntry.EquippedItems[equippedItemIndex].QTY;
                }

                return Math.Min(equipBackpackMaxQty, currentOwnedSupply);
            }
            return 0;
        }

        /// <summary>
        /// Affordable units are Money / Price truncated to int, then limited to free backpack space
        /// when Backpack is the deposit target. The result is raised to at least 1 when
        /// requirements are ignored and capped at 999. Example: Money 250, Price 30 gives 8, or 5
        /// with Backpack chosen and 5 free units in the slot.
        /// </summary>
        private int GetMaxBuyCount(ItemType i_itemType)
        {
            int maxMoneyBasedPossibleQty = (int)(m_player.Invntry.Money / ItemData.GetItemInfo(i_itemType).Price);
            if (m_buyDepositSelection.Selection == (int)DepositType.Backpack) 
                maxMoneyBasedPossibleQty = ParisMath.Clamp(maxMoneyBasedPossibleQty, 0, GetMaxDepositCount(i_itemType));
            if (m_player.IsIgnoringRequirement)
                maxMoneyBasedPossibleQty = Math.Max(1, maxMoneyBasedPossibleQty);
            return Math.Min(maxMoneyBasedPossibleQty, 999);
        }

        /// <summary>
        /// Items at or below their minimum stock, or with SellPrice 0, are never listed. Any other
        /// item must match the info type of the selected category. For weapon parts the part list
        /// selection picks the class, and any part not named falls through to MagazinePartInfo.
        /// </summary>
        private bool CanBeListedToSell(ItemType i_itemType)
        {
            ItemInfo itemInfo = ItemData.GetItemInfo(i_itemType);
            if (m_player.Invntry.ItemQty[(int)i_itemType] <= itemInfo.MinimumInventoryQty || itemInfo.SellPrice == 0) return false;
            switch ((SellSelectTypeItems)m_sellSelectTypeSelection.Selection)
            {
                case SellSelectTypeItems.BionicMods:
                    return itemInfo is ModInfo;
                case SellSelectTypeItems.Knives:
                    return itemInfo is KnifeInfo;
                case SellSelectTypeItems.Materials:
                    return itemInfo is MaterialInfo;
                case SellSelectTypeItems.Supplies:
                    return itemInfo is SupplyItemInfo;
                case SellSelectTypeItems.WeaponParts:
                    switch ((WeaponParts)m_sellWeaponPartsSelection.Selection)
                    {
                        case WeaponParts.Ammunition:
                            return itemInfo is AmmunitionPartInfo;
                        case WeaponParts.Receiver:
                            return itemInfo is ReceiverPartInfo;
                        case WeaponParts.Stock:
                            return itemInfo is StockPartInfo;
                        case WeaponParts.Sight:
                            return itemInfo is SightPartInfo;
                        case WeaponParts.Barrel:
                            return itemInfo is BarrelPartInfo;
                        default:
                            return itemInfo is MagazinePartInfo;
                    }
            }
            // Reached only when the category selection matches none of the named members.
            return true;
        }

        /// <summary>
        /// True when some slot can take the selected supply: an empty slot while the other slot
        /// does not hold this type, or a slot of this type below MaxEquippedCount. This keeps a
        /// supply type in one slot. Example: slot 0 holds 5 of a max of 5 and slot 1 is empty, so
        /// the result is false.
        /// </summary>
        private bool CanDepositInBackpack()
        {
            GameItemSelectionItem item = (GameItemSelectionItem)m_buySelection.SelectedItem;
            SupplyItemInfo info = (SupplyItemInfo)item.ItemInfo;
            for(int i = 0; i < Inventory.MAX_EQUIPPED_ITEM; i++)
            {
                // Index of the other slot, worked out as in GetMaxEquipCount.
                int equippedItemIndex = i == 0 ? 1 : 0;
                if ((m_player.Invntry.EquippedItems[i].ItmType == ItemType.None &&
                    m_player.Invntry.EquippedItems[equippedItemIndex].ItmType != item.ItmType) ||
                    (m_player.Invntry.EquippedItems[i].ItmType == item.ItmType && m_player.Invntry.EquippedItems[i].QTY < info.MaxEquippedCount)) return true;
            }
            return false;
        }

        /// <summary>
        /// Returns the free room in the first slot that can take the item. Slots are scanned in
        /// order, and a slot is skipped when the other slot already holds the type. Example:
        /// MaxEquippedCount 10 with slot 0 holding 4 of it gives 6. Any slot accepted here also
        /// passes CanDepositInBackpack. When none qualifies, the full MaxEquippedCount is returned.
        /// </summary>
        private int GetMaxDepositCount(ItemType i_item)
        {
            SupplyItemInfo info = ItemData.GetItemInfo<SupplyItemInfo>(i_item);
            for(int i = 0; i < Inventory.MAX_EQUIPPED_ITEM; i++)
            {
                int equippedItemIndex = i == 0 ? 1 : 0;
                if(m_player.Invntry.EquippedItems[equippedItemIndex].ItmType != i_item)
                {
                    if(m_player.Invntry.EquippedItems[i].ItmType == ItemType.None ||
                        (m_player.Invntry.EquippedItems[i].ItmType == i_item && m_player.Invntry.EquippedItems[i].QTY < info.MaxEquippedCount))
                    {
                        return info.MaxEquippedCount - m_player.Invntry.EquippedItems[i].QTY;
                    }
                }
            }
            return info.MaxEquippedCount;
        }

        /// <summary>
        /// Places the bought quantity into the first slot that GetMaxDepositCount would pick, using
        /// the same test in the same order, then stops after that one slot. The quantity was
        /// already limited to that slot's room, and ResetPlayerInventory runs afterwards.
        /// </summary>
        private void DepositInBackpack()
        {
            GameItemSelectionItem buyItem = (GameItemSelectionItem)m_buySelection.SelectedItem;
            int depositAmount = (int)m_buyQuantityCount.Value;
            bool exitLoop = false;
            for (int i = 0; i < Inventory.MAX_EQUIPPED_ITEM && depositAmount > 0 && !exitLoop; i++)
            {
                int equippedItemIndex = i == 0 ? 1 : 0;
                if (m_player.Invntry.EquippedItems[equippedItemIndex].ItmType != buyItem.ItmType)
                {
                    SupplyItemInfo info = (SupplyItemInfo)buyItem.ItemInfo;
                    if (m_player.Invntry.EquippedItems[i].ItmType == ItemType.None || 
                        (m_player.Invntry.EquippedItems[i].ItmType == buyItem.ItmType && m_player.Invntry.EquippedItems[i].QTY < info.MaxEquippedCount))
                    {
                        // Example: max 10, slot holding 4, buying 6, so min(6, 6) = 6 and the slot
                        // ends at 10.
                        int amountToBeEquipped = Math.Min(depositAmount, info.MaxEquippedCount - m_player.Invntry.EquippedItems[i].QTY);
                        m_player.Invntry.EquippedItems[i].ItmType = buyItem.ItmType;
                        m_player.Invntry.EquippedItems[i].QTY += amountToBeEquipped;
                        depositAmount -= amountToBeEquipped;
                        exitLoop = true;
                    }
                }
            }

            m_player.ResetPlayerInventory();
        }
        #endregion

        #region states

        /// <summary>
        /// After the base constructor step, each entry into the start screen calls InitEquipement
        /// on the player.
        /// </summary>
        public override void StateMain(FSM.StateStep i_stateStep, float i_fDeltaTime)
        {
            base.StateMain(i_stateStep, i_fDeltaTime);
            switch(i_stateStep)
            {
                case FSM.StateStep.Constructor:
                    m_player.InitEquipement();
                    break;
                case FSM.StateStep.Tick:
                    break;
                case FSM.StateStep.Destructor:
                    break;
            }
        }

        /// <summary>
        /// Slot list screen. The constructor rebuilds the supply list only when arriving from the
        /// start screen. On every entry it re-enables all supply rows, reloads the slot rows and
        /// total weight from EquippedItems, and refreshes the info panel. Tick empties the selected
        /// slot when the controller's deposit input fires.
        /// </summary>
        public void StateSupplyBox(FSM.StateStep i_stateStep, float i_fDeltaTime)
        {
            switch (i_stateStep)
            {
                case FSM.StateStep.Constructor:
                    ActiveButtons |= MenuButtons.MenuActionX;
                    m_menu.Focus = m_backPackSelection;
                    ((MenuObject)m_supplyBoxWindow).Visible = true;
                    ((MenuObject)m_backPackWeightWindow).Visible = true;
                    ((MenuObject)m_supplyBoxWeightWindow).Visible = false;
                    ((MenuObject)m_supplyBoxQtyWindow).Visible = false;
                    ((MenuObject)m_talkWnd).Visible = false;
                    // From the supply pick steps the existing rows and slot cursor are kept. A
                    // fresh list holds the supplies with ItemQty above 0, sorted by name.
                    if (m_fsm.PreviousState == START_MENU_STATE)
                    {
                        m_supplyBoxSelection.Clear();
                        foreach (KeyValuePair<ItemType, ItemInfo> infoKeyValue in ItemData.ItemInfos.Where(x => x.Value is SupplyItemInfo && m_player.Invntry.ItemQty[(int)x.Key] > 0).OrderBy(x => x.Value.Name))
                        {
                            m_supplyBoxSelection.Add(new GameItemSelectionItem(infoKeyValue.Key, SUPPLYBOX_ITEMS_VALUE_OFFSET, m_player.Invntry, GameItemSelectionItem.DisplayType.OwnedAndUnequipped));
                        }
                        m_backPackSelection.ResetSelection();
                    }
                    // Reset Can be selected
                    for (int i = 0; i < m_supplyBoxSelection.Items.Count; i++) m_supplyBoxSelection.Items[i].Disabled = false;
                    m_supplyBoxSelection.ResetSelection();

                    // Set Backpack Contents
                    for (int i = 0; i < Inventory.MAX_EQUIPPED_ITEM; i++)
                    {
                        // Copies each slot's type and QTY into its row, so the list shows the
                        // current backpack.
                        GameItemSelectionItem item = (GameItemSelectionItem)m_backPackSelection.Items[i];
                        item.ItmType = m_player.Invntry.EquippedItems[i].ItmType;
                        item.Value = m_player.Invntry.EquippedItems[i].QTY;
                    }
                    m_backPackTotalWeight.Value = ItemData.CalculateEquippedItemsWeight(m_player.Invntry.EquippedItems);
                    SetSupplyBoxInfo();
                    break;
                case FSM.StateStep.Tick:
                    if (m_backPackSelection.Changed) SetSupplyBoxInfo();
                    // Deposit acts only on a filled slot. It clears the slot in both the inventory
                    // and its row, then refreshes the supply rows, which show owned and unequipped
                    // counts.
                    if(m_player.Invntry.EquippedItems[m_backPackSelection.Selection].ItmType != ItemType.None && m_player.Controller.Deposit())
                    {
                        m_player.Invntry.EquippedItems[m_backPackSelection.Selection].ItmType = ItemType.None;
                        m_player.Invntry.EquippedItems[m_backPackSelection.Selection].QTY = 0;
                        GameItemSelectionItem backpackItem = (GameItemSelectionItem)m_backPackSelection.SelectedItem;
                        backpackItem.ItmType = ItemType.None;

                        foreach(SelectionItem item in m_supplyBoxSelection.Items)
                        {
                            GameItemSelectionItem supplyBoxItem = (GameItemSelectionItem)item;
                            supplyBoxItem.Refresh(-1);
                        }
                        m_supplyBoxSelection.RefreshPositioning();
                        m_backPackSelection.Changed = true;
                        m_supplyBoxSelection.ResetSelection();
                        for (int i = 0; i < m_supplyBoxSelection.Items.Count; i++)
                        {
                            GameItemSelectionItem item = (GameItemSelectionItem)m_supplyBoxSelection.Items[i];
                            if (!item.Hidden && !item.Disabled && item.ItmType == backpackItem.ItmType) m_supplyBoxSelection.Selection = i;
                        }
                        SetSupplyBoxInfo();
                    }
                    break;
                case FSM.StateStep.Destructor:
                    // Leaving turns the deposit button off; SetSupplyBoxInfo enables it again only
                    // in this state.
                    ActiveButtons &= ~MenuButtons.MenuActionX;
                    break;
            }
        }

        /// <summary>
        /// Supply list screen for the selected slot. Rows whose type is in the other slot are
        /// disabled, and the cursor moves to the row matching the current slot's type, if there is
        /// one.
        /// </summary>
        public void StatePickSupplyItem(FSM.StateStep i_stateStep, float i_fDeltaTime)
        {
            switch(i_stateStep)
            {
                case FSM.StateStep.Constructor:
                    m_menu.Focus = m_supplyBoxSelection;
                    ((MenuObject)m_backPackWeightWindow).Visible = false;
                    ((MenuObject)m_supplyBoxWeightWindow).Visible = true;
                    ((MenuObject)m_supplyBoxQtyWindow).Visible = false;
                    // The cursor is reset only when coming from the slot list, so a cancelled
                    // quantity step keeps the chosen row.
                    if (m_fsm.PreviousState == (int)ShopKeeperStates.SupplyBox) m_supplyBoxSelection.ResetSelection();

                    for(int i = 0; i < m_supplyBoxSelection.Items.Count; i++)
                    {
                        GameItemSelectionItem item = (GameItemSelectionItem)m_supplyBoxSelection.Items[i];
                        // A type held by the other slot can't be picked, so each type stays in at
                        // most one slot.
                        item.Disabled = item.ItmType == ((GameItemSelectionItem)m_backPackSelection.Items[m_backPackSelection.Selection == 0 ? 1 : 0]).ItmType;
                        if (!item.Hidden && !item.Disabled && item.ItmType == ((GameItemSelectionItem)m_backPackSelection.SelectedItem).ItmType) m_supplyBoxSelection.Selection = i;
                    }
                    SetSupplyBoxInfo();
                    break;
                case FSM.StateStep.Tick:
                    if (m_supplyBoxSelection.Changed) SetSupplyBoxInfo();
                    break;
                case FSM.StateStep.Destructor:
                    break;
            }
        }

        /// <summary>
        /// Starts at the slot's current QTY when the slot already holds the chosen type, otherwise
        /// at 1. The Pressed handlers then keep it within 1 and GetMaxEquipCount.
        /// </summary>
        public void StatePickSupplyItemQty(FSM.StateStep i_stateStep, float i_fDeltaTime)
        {
            switch (i_stateStep)
            {
                case FSM.StateStep.Constructor:
                    m_menu.Focus = null;
                    ((MenuObject)m_supplyBoxWeightWindow).Visible = false;
                    ((MenuObject)m_supplyBoxQtyWindow).Visible = true;

                    GameItemSelectionItem selection = (GameItemSelectionItem)m_supplyBoxSelection.SelectedItem;
                    if(m_player.Invntry.EquippedItems[m_backPackSelection.Selection].ItmType == selection.ItmType)
                    {
                        m_supplyBoxQtyValue.Value = m_player.Invntry.EquippedItems[m_backPackSelection.Selection].QTY;
                    }
                    else m_supplyBoxQtyValue.Value = 1;

                    int maxEquip = GetMaxEquipCount();
                    m_supplyBoxQtyValue.TextColor = m_supplyBoxQtyValue.Value == maxEquip ? TEXT_COLOR_RED : TEXT_COLOR;
                    break;
                case FSM.StateStep.Tick:
                    break;
                case FSM.StateStep.Destructor:
                    break;
            }
        }

        /// <summary>
        /// Shows the category list with a description line. The cursor is reset only from the start
        /// screen, so returning from Sell or the part list keeps the category.
        /// </summary>
        public void StateSelectSellType(FSM.StateStep i_stateStep, float i_fDeltaTime)
        {
            switch (i_stateStep)
            {
                case FSM.StateStep.Constructor:
                    ((MenuObject)m_talkWnd).Visible = true;
                    ((MenuObject)m_talkMainWnd).Visible = false;
                    m_menu.Focus = m_sellSelectTypeSelection;
                    ((MenuObject)m_sellSelectTypeWnd).Visible = true;
                    ((MenuObject)m_sellWindow).Visible = false;
                    m_descriptionDlg.Dlg.Play(LocManager.Singleton.GetString(1305), null);
                    if(m_fsm.PreviousState == START_MENU_STATE) m_sellSelectTypeSelection.ResetSelection();
                    break;
                case FSM.StateStep.Tick:
                    break;
                case FSM.StateStep.Destructor:
                    ((MenuObject)m_sellSelectTypeWnd).Visible = false;
                    break;
            }
        }

        /// <summary>
        /// The part cursor is reset only when arriving from the category list, so backing out of
        /// Sell keeps the chosen part.
        /// </summary>
        public void StateSelectWeaponPart(FSM.StateStep i_stateStep, float i_fDeltaTime)
        {
            switch(i_stateStep)
            {
                case FSM.StateStep.Constructor:
                    ((MenuObject)m_sellWindow).Visible = false;
                    ((MenuObject)m_sellWeaponPartsWindow).Visible = true;
                    m_menu.Focus = m_sellWeaponPartsSelection;
                    if (m_fsm.PreviousState == (int)ShopKeeperStates.SelectSellType) m_sellWeaponPartsSelection.ResetSelection();
                    break;
                case FSM.StateStep.Tick:
                    break;
                case FSM.StateStep.Destructor:
                    ((MenuObject)m_sellWeaponPartsWindow).Visible = false;
                    break;
            }
        }
        /// <summary>
        /// Coming from a category screen rebuilds the list. Coming back from a sale keeps it, and
        /// only hides the row once no more of it can be sold.
        /// </summary>
        public void StateSell(FSM.StateStep i_stateStep, float i_fDeltaTime)
        {
            switch (i_stateStep)
            {
                case FSM.StateStep.Constructor:
                    ((MenuObject)m_talkWnd).Visible = false;
                    m_menu.Focus = m_sellSelection;
                    ((MenuObject)m_sellQtyWindow).Visible = false;
                    ((MenuObject)m_sellWindow).Visible = true;
                    m_sellMoney.Value = m_player.Invntry.Money;
                    // Either category screen can lead here, so both count as a fresh entry that
                    // rebuilds the list.
                    if (m_fsm.PreviousState == (int)ShopKeeperStates.SelectSellType || m_fsm.PreviousState == (int)ShopKeeperStates.SellWeaponParts)
                    {
                        FillSellItems();
                        SetSellItemInfo();
                    }
                    else
                    {
                        if (m_sellSelection.SelectedItem != null)
                        {
                            GameItemSelectionItem item = (GameItemSelectionItem)m_sellSelection.SelectedItem;
                            // Uses the same minimum test as CanBeListedToSell. A sold-out row is
                            // hidden and the cursor moves to a neighbour: down from the first row,
                            // up from any other.
                            if (m_player.Invntry.ItemQty[(int)item.ItmType] <= ItemData.GetItemInfo(item.ItmType).MinimumInventoryQty)
                            {
                                item.Hidden = true;
                                if (m_sellSelection.Selection == 0) m_sellSelection.Selection++;
                                else m_sellSelection.Selection--;
                                m_sellSelection.RefreshPositioning();
                            }
                        }
                        SetSellItemInfo();
                    }
                    break;
                case FSM.StateStep.Tick:
                    // Keeps the name, description and owned count in step with the cursor.
                    if (m_sellSelection.Changed) SetSellItemInfo();
                    break;
                case FSM.StateStep.Destructor:
                    break;
            }
        }

        /// <summary>
        /// Always opens at quantity 1, with the total set to one unit's SellPrice; the count shows
        /// red when 1 is already the maximum.
        /// </summary>
        public void StateSellSelectQty(FSM.StateStep i_stateStep, float i_fDeltaTime)
        {
            switch (i_stateStep)
            {
                case FSM.StateStep.Constructor:
                    m_menu.Focus = null;
                    ((MenuObject)m_sellQtyWindow).Visible = true;
                    m_sellQtyCount.Value = 1;
                    GameItemSelectionItem item = (GameItemSelectionItem)m_sellSelection.SelectedItem;
                    m_sellTotalMoney.Value = item.ItemInfo.SellPrice;
                    int maxSell = GetMaxSellCount(item.ItmType);
                    m_sellQtyCount.TextColor = m_sellQtyCount.Value == maxSell ? TEXT_COLOR_RED : TEXT_COLOR;
                    break;
                case FSM.StateStep.Tick:
                    break;
                case FSM.StateStep.Destructor:
                    break;
            }
        }

        /// <summary>
        /// Hides the buy and materials windows, so backing out of either lands on the type list.
        /// The cursor is reset only from the start screen.
        /// </summary>
        public void StateBuySelection(FSM.StateStep i_stateStep, float i_fDeltaTime)
        {
            switch (i_stateStep)
            {
                case FSM.StateStep.Constructor:
                    m_menu.Focus = m_buyTypeSelection;
                    ((MenuObject)m_buySelectionWindow).Visible = true;
                    ((MenuObject)m_buyWindow).Visible = false;
                    ((MenuObject)m_talkMainWnd).Visible = false;
                    ((MenuObject)m_talkWnd).Visible = true;
                    ((MenuObject)m_buyMatWindow).Visible = false;
                    m_descriptionDlg.Dlg.Play(LocManager.Singleton.GetString(3904), null); // Buy Dialog
                    if (m_fsm.PreviousState == START_MENU_STATE)
                    {
                        m_buyTypeSelection.ResetSelection();
                    }
                    break;
                case FSM.StateStep.Tick:
                    break;
                case FSM.StateStep.Destructor:
                    ((MenuObject)m_buySelectionWindow).Visible = false;
                    break;
            }
        }

        /// <summary>
        /// Rebuilds the materials list from CurrentSave.MatsForSale on every entry, so an item
        /// bought in BuyMatConfirm disappears. The previous index is clamped to the new count,
        /// except from BuySelection, where it starts at 0. Example: 4 materials, the last selected
        /// and bought, leaves 3, and clamp(3, 0, 2) selects row 2.
        /// </summary>
        public void StateBuyMaterials(FSM.StateStep i_stateStep, float i_fDeltaTime)
        {
            switch (i_stateStep)
            {

                case FSM.StateStep.Constructor:
                    ((MenuObject)m_buyMatWindow).Visible = true;
                    ((MenuObject)m_talkWnd).Visible = false;
                    {
                        int selectionIndex = ParisMath.Clamp(m_buyMatSelection.Selection, 0, m_player.CurrentSave.MatsForSale.Count - 1);
                        m_buyMatSelection.Items.Clear();
                        if (m_fsm.PreviousState == (int)ShopKeeperStates.BuySelection) selectionIndex = 0;
                        for (int i = 0; i < m_player.CurrentSave.MatsForSale.Count; i++)
                        {
                            ItemInfo info = ItemData.GetItemInfo(m_player.CurrentSave.MatsForSale[i]);
                            // Rows keep their ItemInfo in Tag, which SetBuyMatInfo and the confirm
                            // step read back.
                            TextSelectionItem selectionItem = new TextSelectionItem((LocID)info.NameLocID, 0, Color.White, Color.White, Color.White);
                            selectionItem.Tag = info;
                            m_buyMatSelection.Items.Add(selectionItem);
                            if (selectionIndex == i) m_buyMatSelection.Selection = i;
                        }
                        // With nothing for sale the list is hidden, focus is removed and the
                        // out-of-stock name, description and help texts are shown.
                        if (m_buyMatSelection.Items.Count == 0)
                        {
                            // Out of Stock
                            m_buyMatOOS.Visible = true;
                            m_menu.Focus = null;
                            m_buyMatSelection.Visible = false;
                            m_buyMatDesc.Dlg.Play(LocUtils.GetText(LocID.mnuMatOutOfStatDesc), null);
                            m_buyMatHelp.Dlg.Play(LocUtils.GetText(LocID.mnuPleaseComeBack), null);
                            m_buyMatName.Text = LocID.mnuOutOfStock;
                        }
                        else
                        {
                            m_buyMatOOS.Visible = false;
                            m_menu.Focus = m_buyMatSelection;
                            m_buyMatSelection.Visible = true;

                            m_buyMatHelp.Dlg.Play(LocUtils.GetText(LocID.mnuBuyMatDesc), null);
                        }
                        m_buyMatSelection.RefreshPositioning();
                        // Money is re-read on each entry because a confirmed purchase may have
                        // just lowered it.
                        m_buyMatMoney.Value = m_player.Invntry.Money;
                        SetBuyMatInfo();
                    }
                    break;
                case FSM.StateStep.Tick:
                    if (m_buyMatSelection.Changed)
                        SetBuyMatInfo();
                    break;
                case FSM.StateStep.Destructor:
                    break;

            }
        }

        /// <summary>
        /// Opens the confirm list with its cursor reset and names the material in the prompt;
        /// Accept buys only on row 0.
        /// </summary>
        public void StateBuyMatConfirm(FSM.StateStep i_stateStep, float i_fDeltaTime)
        {
            switch (i_stateStep)
            {
                case FSM.StateStep.Constructor:

                    m_menu.Focus = m_confirmSelection;
                    ((MenuObject)m_confirmWnd).Visible = true;
                    m_confirmSelection.ResetSelection();
                    ItemInfo materialInfo = (ItemInfo)m_buyMatSelection.SelectedItem.Tag;
                    m_buyMatHelp.Dlg.Play(String.Format(LocUtils.GetText(LocID.mnuConfirmBuyMat), materialInfo.Name), null);

                    break;
                case FSM.StateStep.Tick:
                    break;
                case FSM.StateStep.Destructor:
                    ((MenuObject)m_confirmWnd).Visible = false;
                    break;
            }
        }

        /// <summary>
        /// Arriving from the type list links every row to the player's inventory, hides rows whose
        /// RequiredRank is above the player's Rank, and resets the cursor. Returning from a
        /// purchase keeps the cursor. Every entry refreshes the rows and the money, since a
        /// purchase changes both.
        /// </summary>
        public void StateBuySupplies(FSM.StateStep i_stateStep, float i_fDeltaTime)
        {
            switch (i_stateStep)
            {
                case FSM.StateStep.Constructor:
                    m_menu.Focus = m_buySelection;
                    ((MenuObject)m_buyWindow).Visible = true;
                    ((MenuObject)m_talkWnd).Visible = false;
                    ((MenuObject)m_buyQuantityWindow).Visible = false;
                    ((MenuObject)m_buyDepositWindow).Visible = false;
                    if (m_fsm.PreviousState == (int)ShopKeeperStates.BuySelection)
                    {
                        for (int i = 0; i < m_buySelection.Items.Count; i++)
                        {
                            ((GameItemSelectionItem)m_buySelection.Items[i]).LinkedInventory = m_player.Invntry;
                            // Rows are hidden rather than removed, so the catalogue built in Init
                            // stays intact.
                            m_buySelection.Items[i].Hidden = m_player.Rank < ((GameItemSelectionItem)m_buySelection.Items[i]).ItemInfo.RequiredRank;
                        }
                        m_buySelection.ResetSelection();
                    }
                    m_buySelection.Refresh();
                    m_buyMoney.Value = m_player.Invntry.Money;
                    SetBuyItemInfo();
                    break;
                case FSM.StateStep.Tick:
                    if (m_buySelection.Changed) SetBuyItemInfo();
                    break;
                case FSM.StateStep.Destructor:
                    break;
            }
        }

        /// <summary>
        /// Opens at 1 unit with a one-unit total when arriving from the deposit choice. The colour
        /// check uses GetMaxBuyCount, which depends on the deposit target just chosen.
        /// </summary>
        public void StateBuySelectQty(FSM.StateStep i_stateStep, float i_fDeltaTime)
        {
            switch (i_stateStep)
            {
                case FSM.StateStep.Constructor:
                    m_menu.Focus = null;
                    ((MenuObject)m_buyQuantityWindow).Visible = true;
                    GameItemSelectionItem item = (GameItemSelectionItem)m_buySelection.SelectedItem;
                    if (m_fsm.PreviousState == (int)ShopKeeperStates.BuySelectDeposit)
                    {
                        m_buyQuantityCount.Value = 1;
                        m_buyTotalMoney.Value = item.ItemInfo.Price;
                    }
                    int maxBuy = GetMaxBuyCount(item.ItmType);
                    m_buyQuantityCount.TextColor = m_buyQuantityCount.Value == maxBuy ? TEXT_COLOR_RED : TEXT_COLOR;
                    break;
                case FSM.StateStep.Tick:
                    break;
                case FSM.StateStep.Destructor:
                    ((MenuObject)m_buyQuantityWindow).Visible = false;
                    break;
            }
        }

        /// <summary>
        /// Backpack is disabled when no slot can take the item. The cursor is reset only when
        /// coming from BuySupplies, so cancelling the quantity step keeps the earlier deposit
        /// choice.
        /// </summary>
        public void StateBuySelectDesposit(FSM.StateStep i_stateStep, float i_fDeltaTime)
        {
            switch (i_stateStep)
            {
                case FSM.StateStep.Constructor:
                    m_menu.Focus = m_buyDepositSelection;
                    ((MenuObject)m_buyDepositWindow).Visible = true;
                    m_buyDepositSelection.Items[(int)DepositType.Backpack].Disabled = !CanDepositInBackpack();
                    if (m_fsm.PreviousState == (int)ShopKeeperStates.BuySupplies) m_buyDepositSelection.ResetSelection();
                    break;
                case FSM.StateStep.Tick:
                    break;
                case FSM.StateStep.Destructor:
                    ((MenuObject)m_buyDepositWindow).Visible = false;
                    break;
            }
        }

        #endregion
    }
}

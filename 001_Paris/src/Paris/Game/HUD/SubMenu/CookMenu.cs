/*
 * Runs the cook NPC's menu, where the player picks an owned main dish and an optional side dish
 * and cooks them into a meal. Init loads the layout, builds the main list and finds the named
 * controls. AddStates adds three states, and Accept and Cancel move between them: Main, then main
 * dish, then side dish, then a yes/no confirmation, each stepping back one on cancel. SetDishInfo
 * totals health, chance and price for the current picks and is re-run when a list selection
 * changes. The Accept money checks read the price it leaves in the price control, and a Yes
 * confirmation calls Inventory.Cook with both dishes.
 */
using System;
using System.Linq;
using System.Text;
using Paris.Game.Menu;
using Paris.Game.Menu.Control;
using Paris.System.FSM;
using Paris.Game.HUD;
using Paris.Engine;
using Paris.Engine.Menu.Control;
using Paris.Game.Data;
using Paris.Engine.System;
using Paris.Engine.System.Localisation;
using Paris.Menu;
using Microsoft.Xna.Framework;
using Paris.Engine.Graphics;
using Paris.Engine.Context;

namespace Paris.Game.HUD.SubMenu
{
    public class CookMenu : NPCMenu
    {
        /// <summary>
        /// Content path of the menu layout; every control below is looked up inside it by name.
        /// </summary>
        private const string GAME_MENU = "Menu\\Project\\Cook";

        /// <summary>
        /// Object names inside the loaded layout, resolved once in Init; a renamed object makes its
        /// cast in Init fail or yield null.
        /// </summary>
        private const string TODAYSSPECIAL_WINDOW = "TodaysSpecialWindow";
        private const string TODAYSSPECIAL_MEALNAME = "TSMealName";
        private const string TODAYSSPECIAL_MAINDISH = "TSMainDish";
        private const string TODAYSSPECIAL_SIDEDISH = "TSSideDish";
        private const string TODAYSSPECIAL_ITEMDESCRIPTION = "TSItemDescription";
        private const string TODAYSSPECIAL_MONEY = "TSMoney";
        private const string TODAYSSPECIAL_SELECTION = "TSItemSelection";
        private const string TODAYSSPECIAL_SIDE_SELECTION = "TSSelectionSide";
        private const string TODAYSSPECIAL_HP = "TSHealthBonus";
        private const string TODAYSSPECIAL_CHANCE = "TSFoodSkillChance";
        private const string TODAYSSPECIAL_PRICE = "TSPrice";
        private const string TODAYSSPECIAL_MAINANI = "TSMainDishAni";
        private const string TODAYSSPECIAL_SIDEANI = "TSSideDishAni";
        private const string TODAYSSPECIAL_INSTRUC = "TSInstruc";

        private const string TODAYSSPECIAL_CONFIRM_DIALOG = "TodaysSpecialConfirmDialog";
        private const string TODAYSSPECIAL_CONFIRM_SELECTION = "TSConfirmSelection";

        /// <summary>
        /// Upper bound of the item-index scan in the two list-building states; each index is read
        /// from ItemQty, so it must not pass that array's length.
        /// </summary>
        private const int ITEM_TYPE_COUNT = 850;

        public override void Init()
        {
            ContextManager contextManager = ContextManager.Singleton;
            // m_menu has to be set here because every GetGameObjectByName call below reads from
            // it.
            m_menu = contextManager.LoadContent<GameMenu>(GAME_MENU);

            base.Init();

            // One entry per MainMenuItems value, added in enum order, so that the list's Selection
            // index can be cast straight back to MainMenuItems in Accept.
            for (int i = 0; i < (int)MainMenuItems.Count; i++)
            {
                LockStateSelectionItem item = new LockStateSelectionItem((Data.LocID)MAIN_MENU_LOC[i],
                    FontData.FontType.Game, TEXT_COLOR, TEXT_COLOR, TEXT_COLOR_GREYED, TextCase.Uppercase);
                // The description loc ID rides in Tag; the label comes from the parallel
                // MAIN_MENU_LOC array at the same index.
                item.Tag = MAIN_MENU_DESCRIPTION_LOC[i];
                item.State = LockState.Unlocked;
                m_mainSelection.Add(item);
            }

            m_todaysSpecialWindow = (MenuTextureControl)m_menu.GetGameObjectByName(TODAYSSPECIAL_WINDOW);
            m_todaysSpecialMealName = (MenuTextControl)m_menu.GetGameObjectByName(TODAYSSPECIAL_MEALNAME);
            m_todaysSpecialMainDish = (MenuTextControl)m_menu.GetGameObjectByName(TODAYSSPECIAL_MAINDISH);
            m_todaysSpecialSideDish = (MenuTextControl)m_menu.GetGameObjectByName(TODAYSSPECIAL_SIDEDISH);
            m_todaysSpecialItemDescription = (DialogControl)m_menu.GetGameObjectByName(TODAYSSPECIAL_ITEMDESCRIPTION);
            m_todaysSpecialMoney = (FloatTextControl)m_menu.GetGameObjectByName(TODAYSSPECIAL_MONEY);
            m_todaysSpecialSelection = (SelectionMenuControl)m_menu.GetGameObjectByName(TODAYSSPECIAL_SELECTION);

            m_todaysSpecialHP = (FloatTextControl)m_menu.GetGameObjectByName(TODAYSSPECIAL_HP);
            m_todaysSpecialChance = (FloatTextControl)m_menu.GetGameObjectByName(TODAYSSPECIAL_CHANCE);
            // The chance total is shown as a percentage, so a value of 15 displays as "15%".
            m_todaysSpecialChance.Format = "{0}%";
            m_todaysSpecialPrice = (FloatTextControl)m_menu.GetGameObjectByName(TODAYSSPECIAL_PRICE);

            m_todaysSpecialMainAni = (AnimatedObjectControl)m_menu.GetGameObjectByName(TODAYSSPECIAL_MAINANI);
            m_todaysSpecialSideAni = (AnimatedObjectControl)m_menu.GetGameObjectByName(TODAYSSPECIAL_SIDEANI);
            m_todaysSpecialSelectionSide = (SelectionMenuControl)m_menu.GetGameObjectByName(TODAYSSPECIAL_SIDE_SELECTION);
            m_todaysSpecialInstruc = (DialogControl)m_menu.GetGameObjectByName(TODAYSSPECIAL_INSTRUC);

            m_todaysSpecialConfirmDialog = (DialogControl)m_menu.GetGameObjectByName(TODAYSSPECIAL_CONFIRM_DIALOG);
            m_todaysSpecialConfirmSelection = (SelectionMenuControl)m_menu.GetGameObjectByName(TODAYSSPECIAL_CONFIRM_SELECTION);
            // Yes is added before No, so Accept takes Selection 0 to mean yes; swapping these two
            // lines inverts the confirmation.
            TextSelectionItem item1 = new TextSelectionItem(LocID.mnuYes, (int)FontData.FontType.Game, TEXT_COLOR, TEXT_COLOR, TEXT_COLOR);
            item1.Case = TextCase.Uppercase;
            m_todaysSpecialConfirmSelection.Add(item1);
            TextSelectionItem item2 = new TextSelectionItem(LocID.mnuNo, (int)FontData.FontType.Game, TEXT_COLOR, TEXT_COLOR, TEXT_COLOR);
            item2.Case = TextCase.Uppercase;
            m_todaysSpecialConfirmSelection.Add(item2);
            // Lays out the two items just added; this runs once, since the list is never rebuilt.
            m_todaysSpecialConfirmSelection.RefreshPositioning();
        }

        /// <summary>
        /// Supplies the cook's lines to the base class's Talk handling.
        /// </summary>
        protected override Data.LocID[][] TalkList
        { 
            get { return NPCTalkLines.COOKNPCLINES; }
        }

        /// <summary>
        /// The base result is computed first but is returned only when no case here takes the
        /// input.
        /// </summary>
        protected override bool Accept()
        {
            bool bRes = base.Accept();

            switch (m_fsm.CurrentState)
            {
                // Main-list entries map to actions by their enum position: open Today's Special,
                // talk, or close the menu.
                case (byte)States.Main:
                {
                    switch((MainMenuItems)m_mainSelection.Selection)
                    {
                        case MainMenuItems.TodaysSpecial:
                        {
                            m_fsm.ChangeState((int)CookStates.TodaysSpecial);
                            return true;
                        }
                        case MainMenuItems.Talk:
                        { 
                            Talk();
                            return true;
                        }
                        case MainMenuItems.Leave:
                        {
                            Close();
                            return true;
                        }
                    }

                    break;
                }
                case (byte)CookStates.TodaysSpecial:
                {
                    // A main dish must be selected, and the money must exceed the price control,
                    // which SetDishInfo has set to the main dish's price alone in this state; with
                    // money 50 and price 50 the step is refused.
                    if (m_todaysSpecialSelection.SelectedItem != null && m_player.Invntry.Money > m_todaysSpecialPrice.Value)
                    {
                        m_fsm.ChangeState((int)CookStates.TodaysSpecialSide);
                        return true;
                    }
                    break;
                }
                case (byte)CookStates.TodaysSpecialSide:
                {
                    // Here the price control holds main plus side price, because SetDishInfo adds
                    // the side dish in this state.
                    if (m_player.Invntry.Money > m_todaysSpecialPrice.Value)
                    {
                        m_fsm.ChangeState((int)CookStates.TodaysSpecialConfirm);
                        return true;
                    }
                    break;
                }
                case (byte)CookStates.TodaysSpecialConfirm:
                {
                    // Both Tags were set when the lists were built: the main one as the item
                    // index, the side one as an index or ItemType.None for the no-side entry.
                    if (m_todaysSpecialConfirmSelection.Selection == 0)
                    {
                        ItemType main = (ItemType) m_todaysSpecialSelection.SelectedItem.Tag;
                        ItemType side = (ItemType) m_todaysSpecialSelectionSide.SelectedItem.Tag;
                        m_player.Invntry.Cook(m_player, main, side);
                        // After cooking, control returns to Main, whose constructor re-checks
                        // whether Today's Special stays enabled.
                        m_fsm.ChangeState((int)States.Main);
                    }
                    else
                    {
                        m_fsm.ChangeState((int) CookStates.TodaysSpecialSide);
                    }
                    // Yes and No both return true, so the confirm input is never passed on.
                    return true;
                }
            }
            return bRes;
        }

        /// <summary>
        /// Each Today's Special state steps back exactly one level; in Main the base result
        /// decides.
        /// </summary>
        protected override bool Cancel()
        {
            bool bRes = base.Cancel();

            switch (m_fsm.CurrentState)
            {
                case (byte)CookStates.TodaysSpecial:
                {
                    m_fsm.ChangeState((int)States.Main);
                    return true;
                }
                case (byte)CookStates.TodaysSpecialSide:
                {
                    m_fsm.ChangeState((int)CookStates.TodaysSpecial);
                    return true;
                }
                case (byte)CookStates.TodaysSpecialConfirm:
                {
                    m_fsm.ChangeState((int) CookStates.TodaysSpecialSide);
                    return true;
                }
            }
            return bRes;
        }
        /// <summary>
        /// Added after the base states in CookStates order; ChangeState reaches them by those
        /// numeric values.
        /// </summary>
        protected override void AddStates()
        {
            base.AddStates();
            m_fsm.AddState(new FSM.State(StateTodaysSpecial));
            m_fsm.AddState(new FSM.State(StateTodaysSpecialSide));
            m_fsm.AddState(new FSM.State(StateTodaysSpecialConfirm));
        }

        /// <summary>
        /// Example: main with price 30 and HP 10 plus side with price 15 and HP 5 shows 30/10 in
        /// the main-dish state and 45/15 in the side state. Totals start at zero and stay zero when
        /// no main dish is selected.
        /// </summary>
        private void SetDishInfo()
        {
            float fHPBoost = 0;
            float fChanceBoost = 0;
            float fPrice = 0;
            ItemType itemTypeMain = ItemType.None;
            MainDishInfo itemInfo = null;
            // With an empty main list nothing is selected, so the name is hidden and only zero
            // totals are written.
            if (m_todaysSpecialSelection.SelectedItem != null)
            {
                itemTypeMain = (ItemType)m_todaysSpecialSelection.SelectedItem.Tag;
                itemInfo = ItemData.GetItemInfo<MainDishInfo>(itemTypeMain);
                m_todaysSpecialMealName.Visible = true;
                m_todaysSpecialMealName.Text = itemInfo.DishName;
                fHPBoost += itemInfo.HPBoost;
                fChanceBoost += itemInfo.FoodSkillChance;
                fPrice += itemInfo.Price;
            }
            else
            {
                m_todaysSpecialMealName.Visible = false;
            }

            // In the main-dish state the side animation is always hidden and the description
            // follows the main dish.
            if (m_fsm.CurrentState == (byte)CookStates.TodaysSpecial)
            {
                m_todaysSpecialMainAni.Visible = (itemInfo != null);
                m_todaysSpecialSideAni.Visible = false;
                if (itemInfo == null)
                {
                    m_todaysSpecialItemDescription.Dlg.Stop();
                }
                else
                {
                    m_todaysSpecialItemDescription.Dlg.Play(itemInfo.Description, null);
                    m_todaysSpecialMainAni.Animator.CurrentAnimation = (int)itemInfo.PickupAnim;
                }
            }
            else
            {
                // In the side state the description and animation switch to the side dish, and its
                // stats are added on top of the main dish's.
                if (m_fsm.IsInState((byte)CookStates.TodaysSpecialSide))
                {
                    ItemType itemTypeSide = (ItemType)m_todaysSpecialSelectionSide.SelectedItem.Tag;
                    SideDishInfo itemInfoSide = ItemData.GetItemInfo<SideDishInfo>(itemTypeSide);
                    // The null branch covers side entries with no SideDishInfo; only the main
                    // dish's totals remain then.
                    if (itemInfoSide != null)
                    {
                        m_todaysSpecialSideAni.Visible = true;
                        m_todaysSpecialSideAni.Animator.CurrentAnimation = (int)itemInfoSide.PickupAnim;
                        m_todaysSpecialItemDescription.Dlg.Play(itemInfoSide.Description, null);
                        fPrice += itemInfoSide.Price;
                        fChanceBoost += itemInfoSide.FoodSkillChance;
                        fHPBoost += itemInfoSide.HPBoost;
                    }
                    else
                    {
                        m_todaysSpecialSideAni.Visible = false;
                        m_todaysSpecialItemDescription.Dlg.Stop();
                    }
                }
            }

            // Totals are written even when both are zero, so stale values from a previous pick
            // never remain.
            m_todaysSpecialHP.Value = fHPBoost;
            m_todaysSpecialPrice.Value = fPrice;
            // The price is greyed only when it is strictly above the player's money.
            if (fPrice > m_player.Invntry.Money)
            {
                m_todaysSpecialPrice.ForcedTextColor = TEXT_COLOR_GREYED;
            }
            else
            {
                m_todaysSpecialPrice.ForcedTextColor = null;
            }
            m_todaysSpecialChance.Value = fChanceBoost;
        }

        /// <summary>
        /// The base handling runs first, then the cook-specific setup on entry.
        /// </summary>
        public override void StateMain(FSM.StateStep i_stateStep, float i_fDeltaTime)
        {
            base.StateMain(i_stateStep, i_fDeltaTime);
            switch (i_stateStep)
            {
                case FSM.StateStep.Constructor:
                    {
                        m_todaysSpecialWindow.Visible = false;
                        // Items[0] is Today's Special by the MainMenuItems order. It is disabled
                        // unless FoodSkill equals ModFX.Count and ExtraHealth is not positive.
                        m_mainSelection.Items[0].Disabled = ( 
                            (m_player.Invntry.FoodSkill != ModFX.Count) ||
                            (m_player.Invntry.ExtraHealth > 0));
                        break;
                    }
                case FSM.StateStep.Tick:
                    {
                        break;
                    }
                case FSM.StateStep.Destructor:
                    {
                        break;
                    }
            }
        }

        /// <summary>
        /// Shows the main list, greys the side heading, and refreshes the money display on entry.
        /// </summary>
        public void StateTodaysSpecial(FSM.StateStep i_stateStep, float i_fDeltaTime)
        {
            switch (i_stateStep)
            {
                case FSM.StateStep.Constructor:
                    {
                        m_todaysSpecialSelection.Visible = true;
                        m_todaysSpecialSelectionSide.Visible = false;
                        m_menu.Focus = m_todaysSpecialSelection;
                        m_todaysSpecialWindow.Visible = true;
                        m_todaysSpecialMoney.Value = m_player.Invntry.Money;

                        m_todaysSpecialMainDish.TextColor = TEXT_COLOR;
                        m_todaysSpecialSideDish.TextColor = TEXT_COLOR_GREYED;

                        // The list is rebuilt only when coming from Main; returning from the side
                        // step keeps the list and its current selection.
                        if (m_fsm.PreviousState == (byte)States.Main)
                        {
                            m_todaysSpecialSelection.Clear();
                            for (int i = 0; i < ITEM_TYPE_COUNT; ++i)
                            {
                                // IsIgnoringRequirement lists every main dish the item data knows,
                                // even with a quantity of 0.
                                if (m_player.Invntry.ItemQty[i] > 0 || m_player.IsIgnoringRequirement)
                                {
                                    ItemInfo itemInfo = ItemData.GetItemInfo((ItemType)i);
                                    if (itemInfo is MainDishInfo)
                                    {
                                        m_todaysSpecialSelection.Add(new GameItemSelectionItem((ItemType)i,
                                                new Vector2(138, 0), m_player.Invntry, GameItemSelectionItem.DisplayType.Owned));
                                        // The raw index goes into Tag so Accept and SetDishInfo
                                        // can cast it back to ItemType.
                                        m_todaysSpecialSelection.Items[m_todaysSpecialSelection.Items.Count - 1].Tag = i;
                                    }
                                }
                            }
                        }
                        m_todaysSpecialInstruc.Dlg.Play(LocManager.Singleton.GetString(3554), null);
                        // Recomputed on every entry, including a return from the side state, so
                        // the totals drop the side dish again.
                        SetDishInfo();
                        m_todaysSpecialSelection.Refresh();
                        break;
                    }
                case FSM.StateStep.Tick:
                    {
                        // Recomputed only when the selection moved, not every frame.
                        if (m_todaysSpecialSelection.Changed) SetDishInfo();
                        break;
                    }
                case FSM.StateStep.Destructor:
                    {
                        break;
                    }
            }
        }

        /// <summary>
        /// Swaps the visible list and heading highlight from main to side dish on entry.
        /// </summary>
        public void StateTodaysSpecialSide(FSM.StateStep i_stateStep, float i_fDeltaTime)
        {
            switch (i_stateStep)
            {
                case FSM.StateStep.Constructor:
                    {
                        m_todaysSpecialSelectionSide.Visible = true;
                        m_todaysSpecialSelection.Visible = false;
                        m_menu.Focus = m_todaysSpecialSelectionSide;

                        m_todaysSpecialMainDish.TextColor = TEXT_COLOR_GREYED;
                        m_todaysSpecialSideDish.TextColor = TEXT_COLOR;

                        // Rebuilt only when coming from the main-dish step; returning from Confirm
                        // keeps the side pick and the totals already shown.
                        if (m_fsm.PreviousState == (byte)CookStates.TodaysSpecial)
                        {
                            MainDishInfo itemInfo = ItemData.GetItemInfo<MainDishInfo>((ItemType) m_todaysSpecialSelection.SelectedItem.Tag);

                            m_todaysSpecialSelectionSide.Clear();
                            // A "none" entry always comes first, tagged ItemType.None, so a meal
                            // can be cooked without a side dish.
                            m_todaysSpecialSelectionSide.Add(new TextSelectionItem(LocID.mnuNone, (int)FontData.FontType.Game,
                                TEXT_COLOR, TEXT_COLOR, TEXT_COLOR_GREYED));
                            m_todaysSpecialSelectionSide.Items[0].Tag = ItemType.None;
                            for (int i = 0; i < ITEM_TYPE_COUNT; ++i)
                            {
                                if (m_player.Invntry.ItemQty[i] > 0 || m_player.IsIgnoringRequirement)
                                {
                                    ItemInfo itemType = ItemData.GetItemInfo((ItemType)i);
                                    if (itemType is SideDishInfo)
                                    {
                                        m_todaysSpecialSelectionSide.Add(new GameItemSelectionItem((ItemType)i,
                                                new Vector2(138, 0), m_player.Invntry, GameItemSelectionItem.DisplayType.Owned));
                                        // As with main dishes, Tag holds the item index for the
                                        // later cast to ItemType.
                                        m_todaysSpecialSelectionSide.Items[
                                            m_todaysSpecialSelectionSide.Items.Count - 1].Tag = i;
                                    }
                                }
                            }

                            m_todaysSpecialInstruc.Dlg.Play(LocManager.Singleton.GetString(3555), null);
                            SetDishInfo();
                        }
                        m_todaysSpecialSelectionSide.Refresh();
                        break;
                    }
                case FSM.StateStep.Tick:
                    {
                        if (m_todaysSpecialSelectionSide.Changed) SetDishInfo();
                        break;
                    }
                case FSM.StateStep.Destructor:
                    {
                        break;
                    }
            }
        }

        /// <summary>
        /// On entry this greys the window text, resets the yes/no list and shows the summary using
        /// the HP and chance values SetDishInfo last wrote.
        /// </summary>
        public void StateTodaysSpecialConfirm(FSM.StateStep i_stateStep, float i_fDeltaTime)
        {
            switch (i_stateStep)
            {
                case FSM.StateStep.Constructor:
                    {
                        m_todaysSpecialWindow.ForcedTextColor = TEXT_COLOR_GREYED;
                        m_todaysSpecialConfirmSelection.ResetSelection();
                        m_todaysSpecialConfirmDialog.Visible = true;
                        m_menu.Focus = m_todaysSpecialConfirmSelection;

                        ItemType itemTypeMain = (ItemType)m_todaysSpecialSelection.SelectedItem.Tag;
                        MainDishInfo itemInfoMain = ItemData.GetItemInfo<MainDishInfo>(itemTypeMain);
                        ItemType itemTypeSide = (ItemType)m_todaysSpecialSelectionSide.SelectedItem.Tag;
                        SideDishInfo itemInfoSide = ItemData.GetItemInfo<SideDishInfo>(itemTypeSide);
                        // With no side dish the three-argument format is used; otherwise the side
                        // dish's name is passed as a fourth argument.
                        if (itemTypeSide == ItemType.None)
                            m_todaysSpecialConfirmDialog.Dlg.Play(String.Format(LocManager.Singleton.GetString(3586), itemInfoMain.Name, m_todaysSpecialHP.Value, m_todaysSpecialChance.Value), null);
                        else
                            m_todaysSpecialConfirmDialog.Dlg.Play(String.Format(LocManager.Singleton.GetString(3587), itemInfoMain.Name, m_todaysSpecialHP.Value, m_todaysSpecialChance.Value, itemInfoSide.Name), null);
                        // Jumps the dialog to the end of its block.
                        m_todaysSpecialConfirmDialog.Dlg.GoToEndOfBlock();
                        break;
                    }
                case FSM.StateStep.Tick:
                    {
                        break;
                    }
                case FSM.StateStep.Destructor:
                    {
                        // Undoes the constructor's visibility and forced colour, whichever way
                        // Confirm is left.
                        m_todaysSpecialConfirmDialog.Visible = false;
                        m_todaysSpecialWindow.ForcedTextColor = null;
                        break;
                    }
            }
        }

        private static readonly Vector2 MENU_BUTTON_EXITSTANDBY_POS = new Vector2(364, 240);

        /// <summary>
        /// Starts at 2 to continue the base state numbering; Custom equals Count as the first value
        /// free for more states.
        /// </summary>
        protected enum CookStates
        {
            TodaysSpecial = 2,
            TodaysSpecialSide,
            TodaysSpecialConfirm,
            Count,
            Custom = Count,
        }
        /// <summary>
        /// The order here must match MAIN_MENU_LOC, MAIN_MENU_DESCRIPTION_LOC and the Items[0] use
        /// in StateMain.
        /// </summary>
        private enum MainMenuItems
        {
            TodaysSpecial=0,
            Talk=1,
            Leave,
            Count
        }

        /// <summary>
        /// Sized by MainMenuItems.Count, so an initializer with a different number of entries fails
        /// to compile.
        /// </summary>
        private static readonly int[] MAIN_MENU_LOC = new int[(int)MainMenuItems.Count]
        {
            3548,
            20,
            21,
        };
        private static readonly int[] MAIN_MENU_DESCRIPTION_LOC = new int[(int)MainMenuItems.Count]
        {
            3556,
            25,
            26,
        };

        /// <summary>
        /// All of these stay null until Init resolves them from the layout, so no state may run
        /// before Init.
        /// </summary>
        private MenuTextureControl m_todaysSpecialWindow = null;
        private MenuTextControl m_todaysSpecialMealName = null;
        private MenuTextControl m_todaysSpecialMainDish = null;
        private MenuTextControl m_todaysSpecialSideDish = null;
        private DialogControl m_todaysSpecialItemDescription = null;
        private FloatTextControl m_todaysSpecialMoney = null;
        private SelectionMenuControl m_todaysSpecialSelection = null;
        private SelectionMenuControl m_todaysSpecialSelectionSide = null;
        private FloatTextControl m_todaysSpecialHP = null;
        private FloatTextControl m_todaysSpecialChance = null;
        private FloatTextControl m_todaysSpecialPrice = null;
        private AnimatedObjectControl m_todaysSpecialMainAni = null;
        private AnimatedObjectControl m_todaysSpecialSideAni = null;
        private DialogControl m_todaysSpecialInstruc = null;

        /// <summary>
        /// Confirmation popup and its Yes/No list, shown only while in the Confirm state.
        /// </summary>
        private DialogControl m_todaysSpecialConfirmDialog = null;
        private SelectionMenuControl m_todaysSpecialConfirmSelection = null;
    }
}

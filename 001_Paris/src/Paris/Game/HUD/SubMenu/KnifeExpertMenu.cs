/*
 * A shopkeeper menu where the player views, equips and forges knives, driven by a state machine
 * with Main (from the base class), ForgeKnife and ForgeConfirm. Accept and Cancel dispatch on the
 * current state, and each state's Constructor step sets up the windows and focus for that screen.
 * ForgeKnife builds the knife list from ItemData, filters it by ownership and shows the selected
 * knife's stats, materials and description. Confirming an owned knife equips it. Choosing an
 * unowned one that has requirements opens ForgeConfirm, which asks the inventory to build it and
 * then returns to the list. Init must run first, since it loads the menu and looks up every
 * control the states use.
 */
namespace Paris.Game.HUD.SubMenu
{
    using Engine;
    using Engine.Audio;
    using Engine.Context;
    using Engine.Graphics;
    using Engine.Menu.Control;
    using Engine.System.Localisation;
    using Game.Data;
    using Game.Menu.Control;
    using Paris.Menu;
    using Microsoft.Xna.Framework;
    using global::System.Linq;
    using Paris.System.FSM;

    public class KnifeExpertMenu : NPCMenu
    {
        // Main
        private enum MainMenuItems
        {
            ForgeKnife,
            Talk,
            Leave,
            Count,
        }
        /// <summary>
        /// Both tables are indexed by MainMenuItems, so their entries must stay in the enum's
        /// order; Count sizes them.
        /// </summary>
        private static readonly int[] MAIN_MENU_LOC = new int[(int)MainMenuItems.Count] { 1167, 20, 21 };
        private static readonly int[] MAIN_MENU_DESCRIPTION_LOC = new int[(int)MainMenuItems.Count] { 1169, 25, 26 };
        // Game States
        protected enum KnifeExpertStates
        {
            /// <summary>
            /// Numbering starts at 2 so these values follow the base States used in Accept; with it
            /// ForgeConfirm is 3 and Count and Custom are both 4. AddStates registers the two
            /// handlers in this same order.
            /// </summary>
            ForgeKnife = 2,
            ForgeConfirm,
            Count,
            Custom = Count,
        }

        // Game Menu
        private const string GAME_MENU = @"Menu\Project\KnifeExpert";
        private const string FORGE_WINDOW           = @"ForgeKnifeWindow";
        private const string FORGE_KNIFE_ANIM       = @"ForgeKnifeAnim";
        private const string FORGE_KNIFE_NAME       = @"ForgeKnifeName";
        private const string FORGE_KNIFE_FILTER_SELECTION = @"KnifeFilterSelection";
        private const string FORGE_KNIFE_DESCRIPTION = @"ForgeKnifeDescription";
        private const string FORGE_KNIFE_SELECTION  = @"ForgeKnifeSelection";
        private const string FORGE_KNIFE_STATS      = @"KnifeStatsControl";
        private const string FORGE_KNIFE_MATS       = @"ForgeKnifeMats";
        private const string FORGE_KNIFE_MONEY      = @"ForgeKnifeMoney";
        /// <summary>
        /// Horizontal offset of the price column, passed to every GameItemSelectionItem in the
        /// forge list.
        /// </summary>
        private static readonly Vector2 BUILD_KNIFE_ITEM_PRICE_OFFSET = new Vector2(152, 0);


        private MenuTextureControl m_forgeWnd = null;
        private AnimatedObjectControl m_forgeKnifeAnim = null;
        private MenuTextControl m_forgeKnifeName = null;
        private DialogControl m_forgeKnifeDescription = null;
        private SelectionMenuControl m_forgeKnifeSelection = null;
        private PartsStatsControl m_forgeKnifeStats = null;
        private MatsRequiredControl m_forgeKnifeMats = null;
        private FloatTextControl m_forgeKnifeMoney = null;
        private SelectionMenuControl m_forgeKnifeFilterSelection = null;

        // NPC menu info
        protected override Data.LocID[][] TalkList { get { return NPCTalkLines.KNIFEEXPERTNPCLINES; } }


        public override void Init()
        {
            ContextManager menuMgr = ContextManager.Singleton;

            // Every GetGameObjectByName lookup below queries this loaded menu, so it has to be
            // assigned before them.
            m_menu = menuMgr.LoadContent<GameMenu>(GAME_MENU);
            base.Init();

            for (int i = 0; i < (int)MainMenuItems.Count; ++i)
            {
                LockStateSelectionItem item = new LockStateSelectionItem((LocID)MAIN_MENU_LOC[i], FontData.FontType.Game, TEXT_COLOR, TEXT_COLOR, TEXT_COLOR_GREYED, Paris.Menu.TextCase.Uppercase);
                // The description LocID rides on Tag at the same index i, so label and description
                // stay paired.
                item.Tag = MAIN_MENU_DESCRIPTION_LOC[i];
                item.State = LockState.Unlocked;
                m_mainSelection.Add(item);
            }
            m_forgeWnd = (MenuTextureControl)m_menu.GetGameObjectByName(FORGE_WINDOW);
            m_forgeKnifeAnim = (AnimatedObjectControl)m_menu.GetGameObjectByName(FORGE_KNIFE_ANIM);
            m_forgeKnifeName = (MenuTextControl)m_menu.GetGameObjectByName(FORGE_KNIFE_NAME);
            m_forgeKnifeDescription = (DialogControl)m_menu.GetGameObjectByName(FORGE_KNIFE_DESCRIPTION);

            m_forgeKnifeSelection = (SelectionMenuControl)m_menu.GetGameObjectByName(FORGE_KNIFE_SELECTION);
            m_forgeKnifeStats = (Paris.Menu.PartsStatsControl)m_menu.GetGameObjectByName(FORGE_KNIFE_STATS);
            m_forgeKnifeMats = (MatsRequiredControl)m_menu.GetGameObjectByName(FORGE_KNIFE_MATS);
            m_forgeKnifeMoney = (Paris.Menu.FloatTextControl)m_menu.GetGameObjectByName(FORGE_KNIFE_MONEY);

            m_forgeKnifeFilterSelection = (SelectionMenuControl)m_menu.GetGameObjectByName(FORGE_KNIFE_FILTER_SELECTION);
            // The three filter items are added in the order All, Owned, NotOwned, which makes
            // their Selection indices 0, 1 and 2 as read by RefreshKnifeFilter.
            TextSelectionItem filterAll = new TextSelectionItem(LocID.mnuAll, 6, TEXT_COLOR_YELLOW, TEXT_COLOR_GREYED, TEXT_COLOR_GREYED);
            m_forgeKnifeFilterSelection.Add(filterAll);
            TextSelectionItem filterOwned = new TextSelectionItem(LocID.mnuOwned, 6, TEXT_COLOR_YELLOW, TEXT_COLOR_GREYED, TEXT_COLOR_GREYED);
            filterOwned.Alignement = Renderer.Alignement.Left;
            m_forgeKnifeFilterSelection.Add(filterOwned);
            TextSelectionItem filterNotOwned = new TextSelectionItem(LocID.mnuNotOwned, 6, TEXT_COLOR_YELLOW, TEXT_COLOR_GREYED, TEXT_COLOR_GREYED);
            filterNotOwned.Alignement = Renderer.Alignement.Right;
            m_forgeKnifeFilterSelection.Add(filterNotOwned);
            // Positions are recomputed once all three items and their alignments are in place.
            m_forgeKnifeFilterSelection.RefreshPositioning();
        }

        public override void Close()
        {
            base.Close();
            SendMessageAll(1, null);
        }

        protected override bool Accept()
        {
            // The base result is returned only when no case below handles the current state.
            bool result = base.Accept();

            switch ((KnifeExpertStates)m_fsm.CurrentState)
            {
                case (KnifeExpertStates)States.Main:
                {
                    // The selection index maps straight to MainMenuItems because Init added the
                    // items in enum order.
                    switch ((MainMenuItems)m_mainSelection.Selection)
                    {
                        case MainMenuItems.ForgeKnife: 
                            {
                                m_fsm.ChangeState((byte)KnifeExpertStates.ForgeKnife);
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
                case KnifeExpertStates.ForgeKnife:
                {
                    if (m_forgeKnifeSelection.SelectedItem != null)
                    {
                        GameItemSelectionItem item = (GameItemSelectionItem)m_forgeKnifeSelection.SelectedItem;

                        // allow equipping of owned items
                        if (item.ItmType == ItemType.None || m_player.Invntry.ItemQty[(int)item.ItmType] > 0)
                        {
                            AudioManager.Singleton.PlaySound(61);
                            m_player.Invntry.EquippedMeleeWeapon = item.ItmType;
                            // After the weapon changes, RefreshEquipped moves the Equipped mark in
                            // the list to the new knife.
                            m_player.UpdateWeapon(false);
                            RefreshEquipped();
                            return true;
                        }
                        // allow purchasing of valid requirements
                        else if (item != null && item.HasRequirements)
                        {
                            // An unowned knife reaches confirmation only when HasRequirements is
                            // true; otherwise control falls through to break and the base result.
                            m_fsm.ChangeState((byte)KnifeExpertStates.ForgeConfirm);
                            return true;
                        }
                    }
                    break;
                }
                case KnifeExpertStates.ForgeConfirm:
                {
                    // Only choice 0 builds the knife. Any other choice just returns to the list,
                    // as does a successful build.
                    if (m_confirmSelection.Selection == 0)
                    {
                        GameItemSelectionItem item = (GameItemSelectionItem)m_forgeKnifeSelection.SelectedItem;
                        m_player.Invntry.BuildItem(m_player, item.ItmType);
                    }
                    // Because the previous state is not Main, the ForgeKnife constructor keeps the
                    // list but refreshes money, equipped marks and the filter, so a newly built
                    // knife shows as owned.
                    m_fsm.ChangeState((byte)KnifeExpertStates.ForgeKnife);
                    
                    return true;
                }
            }
            return result;
        }

        protected override bool Cancel()
        {
            // Only the two forge states are handled here; for Main and the other states the base
            // result stands.
            bool result = base.Cancel();

            switch ((KnifeExpertStates)m_fsm.CurrentState)
            {
                case KnifeExpertStates.ForgeKnife:
                {
                    // Backing out of the list returns to Main, whose constructor hides the forge
                    // window.
                    m_fsm.ChangeState((byte)States.Main);
                    return true;
                }
                case KnifeExpertStates.ForgeConfirm:
                {
                    m_fsm.ChangeState((byte)KnifeExpertStates.ForgeKnife);
                    return true;
                }
            }

            return result;
        }

        protected override void AddStates()
        {
            base.AddStates();
            m_fsm.AddState(new FSM.State(StateForgeKnife));
            m_fsm.AddState(new FSM.State(StateForgeConfirm));
        }

        private void RefreshEquipped()
        {
            // Every item's Equipped flag is recomputed, so at most the knife matching
            // EquippedMeleeWeapon stays marked.
            foreach (SelectionItem wr in m_forgeKnifeSelection.Items)
            {
                GameItemSelectionItem item = (GameItemSelectionItem)wr;
                ItemInfo info = item.ItemInfo;
                item.Equipped = (info.ItemType == m_player.Invntry.EquippedMeleeWeapon);
            }
        }

        private void BuildKnifeList()
        {
            SelectionMenuControl knifeSelection = m_forgeKnifeSelection;
            knifeSelection.Clear();
            // A knife is listed if it is owned, or if it has materials and the player's rank is at
            // least RequiredRank. An owned knife is included whatever its rank or materials; an
            // unowned one with materials but a RequiredRank above the player's rank is left out.
            // The order is by price, then by name.
            var knifes = from item in ItemData.ItemInfos
                         where ((item.Value as KnifeInfo) != null) && ((m_player.Invntry.ItemQty[(int)item.Key] > 0) || ((item.Value.MaterialsNeeded != null) && (item.Value.MaterialsNeeded.Length > 0))) && ((item.Value.RequiredRank <= m_player.Rank) || (m_player.Invntry.ItemQty[(int)item.Key] > 0))
                         orderby item.Value.Price, item.Value.Name
                         select item;
            foreach (var knife in knifes)
            {
                GameItemSelectionItem item = new GameItemSelectionItem(knife.Key, BUILD_KNIFE_ITEM_PRICE_OFFSET, m_player.Invntry, GameItemSelectionItem.DisplayType.Price);
                knifeSelection.Add(item);
                if (knife.Key == m_player.Invntry.EquippedMeleeWeapon)
                {
                    // The equipped knife becomes the selection as it is added, since its index is
                    // the current item count minus one.
                    knifeSelection.Selection = knifeSelection.Items.Count - 1;
                    item.Equipped = true;
                }
            }
        }

        private void RefreshKnifeFilter()
        {
            foreach (SelectionItem mr in m_forgeKnifeSelection.Items)
            {
                GameItemSelectionItem item = (GameItemSelectionItem)mr;
                // The local is true when the item should stay shown, and Hidden is set to its
                // negation. With filter 0 every item is shown; with filter 1 only owned knives
                // (quantity above 0); with filter 2 only knives with quantity 0.
                bool hidden = m_forgeKnifeFilterSelection.Selection == 0;
                if (m_forgeKnifeFilterSelection.Selection == 1)
                    hidden = m_player.Invntry.ItemQty[(int)item.ItmType] > 0;
                else if (m_forgeKnifeFilterSelection.Selection == 2)
                    hidden = m_player.Invntry.ItemQty[(int)item.ItmType] == 0;
                mr.Hidden = !hidden;
            }
            m_forgeKnifeSelection.RefreshPositioning();
            // Reassigning the current selection re-applies it after hidden items change the
            // positions.
            m_forgeKnifeSelection.Selection = m_forgeKnifeSelection.Selection;
            SetKnifeInfo();
        }

        private void SetKnifeInfo()
        {
            GameItemSelectionItem item = (GameItemSelectionItem)m_forgeKnifeSelection.SelectedItem;
            // SelectedItem can be null, for example when the filter hides every item; the panels
            // then keep their previous content.
            if (item != null)
            {
                // Viewing a knife marks it unlocked in the inventory.
                m_player.Invntry.ItemLockState[(int)item.ItmType] = LockState.Unlocked;
                KnifeInfo info = (KnifeInfo)item.ItemInfo;
                // The stats panel compares the equipped knife with the one being viewed.
                m_forgeKnifeStats.SetStats(m_player.Invntry.EquippedMeleeWeapon, item.ItmType);
                // Owned knives and ItemType.None show no materials, since there is nothing to
                // forge.
                if (item.ItmType == ItemType.None || m_player.Invntry.ItemQty[(int)item.ItmType] > 0)
                    m_forgeKnifeMats.Clear();
                else
                    m_forgeKnifeMats.SetRequirements(info.MaterialsNeeded, m_player.Invntry);
                m_forgeKnifeName.Text = (LocID)info.NameLocID;
                m_forgeKnifeAnim.Animator.CurrentAnimation = info.KnifeAnim;
                m_forgeKnifeDescription.Dlg.Play(LocManager.Singleton.GetString(info.DescriptionLocID), null);
            }
        }

        public override void StateMain(FSM.StateStep i_stateStep, float i_fDeltaTime)
        {
            base.StateMain(i_stateStep, i_fDeltaTime);

            switch (i_stateStep)
            {
                case FSM.StateStep.Constructor:
                    // Entering Main hides the forge panel that ForgeKnife made visible.
                    m_forgeWnd.Visible = false;
                    break;
                case FSM.StateStep.Tick:
                    break;
                case FSM.StateStep.Destructor:
                    break;
                default: break;
            }
        }

        public void StateForgeKnife(FSM.StateStep i_stateStep, float i_fDeltaTime)
        {
            switch (i_stateStep)
            {
                case FSM.StateStep.Constructor:
                    ActiveButtons = (MenuButtons.Confirm | MenuButtons.Cancel);
                    m_forgeWnd.Visible = true;
                    m_talkMainWnd.Visible = false;
                    m_menu.Focus = m_forgeKnifeSelection;
                    m_forgeKnifeFilterSelection.IsMenuFocus = true;
                    m_forgeKnifeMoney.Value = m_player.Invntry.Money;
                    // The list is rebuilt only when arriving from Main; coming back from
                    // ForgeConfirm keeps the current list and selection.
                    if (m_fsm.PreviousState == (int)States.Main)
                    {
                        BuildKnifeList();
                        m_forgeKnifeSelection.ResetSelection();
                    }
                    RefreshEquipped();
                    RefreshKnifeFilter();
                    m_forgeKnifeSelection.Refresh();
                    SetKnifeInfo();
                    break;

                case FSM.StateStep.Tick:
                    // The info panels are updated only when the list selection actually changes.
                    if (m_forgeKnifeSelection.Changed)
                        SetKnifeInfo();

                    Vector2 dir = m_player.Controller.GetMenuDirection(true);
                    if (dir.X != 0)
                    {
                        // A horizontal input steps the filter, for example X = 1 moves from All
                        // (0) to Owned (1), and the list is filtered again at once.
                        m_forgeKnifeFilterSelection.Selection += (int)dir.X;
                        RefreshKnifeFilter();
                    }
                    break;

                case FSM.StateStep.Destructor:
                    break;
            }
        }

        public void StateForgeConfirm(FSM.StateStep i_stateStep, float i_fDeltaTime)
        {
            switch (i_stateStep)
            {
                case FSM.StateStep.Constructor:
                    m_confirmWnd.Visible = true;
                    m_menu.Focus = m_confirmSelection;
                    // The confirm choice is reset each time, so an earlier answer is not carried
                    // over.
                    m_confirmSelection.ResetSelection();
                    GameItemSelectionItem item = (GameItemSelectionItem)m_forgeKnifeSelection.SelectedItem;
                    // Localised string 1301 is formatted with the knife's localised name as its
                    // argument and played in the description box.
                    m_forgeKnifeDescription.Dlg.Play(string.Format(LocManager.Singleton.GetString(1301), LocManager.Singleton.GetString(item.ItemInfo.NameLocID)), null);
                    break;

                case FSM.StateStep.Tick:
                    break;

                case FSM.StateStep.Destructor:
                    // The confirm window is hidden here because the ForgeKnife constructor does
                    // not hide it.
                    m_confirmWnd.Visible = false;
                    break;
            }
        }
    }
}

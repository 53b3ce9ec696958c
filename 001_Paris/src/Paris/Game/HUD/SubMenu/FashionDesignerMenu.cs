/*
 * An NPC submenu where the player renames their character, picks an outfit colour palette, and
 * equips or crafts tent banners and ornaments. Init loads the menu layout, fills the main list
 * with six rows and caches the named controls. Accept and Cancel route input by the current FSM
 * state, and each state's handler reacts to Constructor, Tick and Destructor steps after AddStates
 * registers it. Banners and ornaments share one craft state, and the main list's selection, which
 * stays on the chosen row, decides which kind is listed, equipped and previewed. A craft goes
 * through ConfirmCraft and then back to the craft state, where the list is kept rather than
 * rebuilt.
 */
using System;
using System.Linq;
using System.Text;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

using Paris.Game.Menu.Control;
using Paris.Menu;
using Paris.Engine;
using Paris.Engine.Menu.Control;
using Paris.Engine.Context;
using Paris.Engine.Audio;
using Paris.Engine.System;
using Paris.Engine.System.Localisation;
using Paris.Game.Controller;
using Paris.Game.Data;
using Paris.Game.Actor;
using Paris.System;
using Paris.System.FSM;
using Paris.System.Input;
using Paris.Engine.Messaging;
using Microsoft.Xna.Framework.Audio;

namespace Paris.Game.HUD.SubMenu
{
	/// <summary>
	/// NPC menu for the fashion designer; the base class provides the FSM, the main and confirm
	/// selections and the talk window used below.
	/// </summary>
	public class FashionDesignerMenu : NPCMenu
	{		
		/// <summary>
		/// Talk lines that the inherited talk handling reads for this NPC.
		/// </summary>
		protected override LocID[][] TalkList {
			get { return NPCTalkLines.FASHIONDESIGNERSNPCLINES; } 
		}
		
		/// <summary>
		/// Offset passed to every craft row for drawing its price, so all rows share the same price
		/// column.
		/// </summary>
		private static readonly Vector2 BUILD_PARTS_ITEM_PRICE_OFFSET = new Vector2(150, 0);
		
		/// <summary>
		/// Layout asset loaded in Init; the name constants below must match objects in it, because
		/// Init casts each lookup straight to a concrete control type and a wrong type throws.
		/// </summary>
		private const string GAME_MENU = "Menu\\Project\\FashionDesigner";
		private const string NAME_WINDOW = "NameWindow";
		private const string NAME_EDITOR = "NameEditor";
		private const string OUTFITCOLOR_WINDOW = "ColorWindow";
		private const string OUTFITCOLOR_SELECTOR = "ColorSelector";
		private const string CRAFT_WINDOW = "CraftWindow";
		private const string CRAFT_ITEM_NAME = "CraftItemName";
		private const string CRAFT_ITEM_DESC = "CraftItemDesc";
		private const string CRAFT_SELECTION_NAME = "CraftSectionName";
		private const string CRAFT_SELECTION = "CraftSelection";
		private const string CRAFT_MATS_REQUIRED = "CraftMatsRequired";
		private const string CRAFT_MONEY = "CraftMoney";
		private const string CRAFT_ORNAMENT = "CraftOrnament";
		private const string CRAFT_BANNER = "CraftBanner";
		private const string CRAFT_OWNED = "CraftOwned";
		private const string EXTRA_INFO = "ExtraInfo";

		private static readonly int[] TALK_LINES_LOC_ID = new int[] { 1315, /* fashiondesigner_npc1315  */
																	1316, /* fashiondesigner_npc1316  */
																};
		/// <summary>
		/// Row labels, indexed by MainMenuItems in Init's loop, so their order must match that enum
		/// and the description array below.
		/// </summary>
		private static readonly int[] MAIN_MENU_LOC = new int[] { 	1308, /* mnuName_1308  */
																	1310, /* mnuColours_1310  */
																	3455, /* mnuBanner     */
																	3457, /* mnuOrnament   */
																	20, /* mnuTalk       */
																	21 /* mnuLeave      */ };
		/// <summary>
		/// Descriptions parallel to MAIN_MENU_LOC; each one is stored in its row's Tag as an int.
		/// </summary>
		private static readonly int[] MAIN_MENU_DESCRIPTION_LOC = new int[] {	1309, /* mnuName_1309  */
																				1311, /* mnuColours_1311  */
																				3456,
																				3458,
																				25, /* mnuTalk       */
																				26	/* mnuLeave      */};
		
		/// <summary>
		/// Values start at States.Custom so these states never collide with the base menu
		/// states; Custom is exposed again for further subclasses to extend from.
		/// </summary>
		protected enum FashionDesignerStates
		{
			EditName = (int)States.Custom,
            OutfitColor,
			CraftOrnament,
			ConfirmCraft,
			Count,
			Custom = Count,
		}

		/// <summary>
		/// Order mirrors the main list rows; Accept casts the selection index to this enum and
		/// Count (6) bounds the row-building loop.
		/// </summary>
		private enum MainMenuItems
		{
			Name = 0,
			OutfitColors,
			CraftBanners,
			CraftOrnaments,
			Talk,
			Leave,
			Count,
		}
		
		/// <summary>
		/// Controls cached by Init from the layout; they stay null until Init runs.
		/// </summary>
		private MenuTextureControl m_nameWindow = null;
		private TextEditControl m_nameEditor = null;
		
		private MenuTextureControl m_outfitColorWindow = null;
		private FashionColorSelector m_outfitColorSelector = null;
		
		private MenuTextureControl m_craftWindow = null;
		private MenuTextControl m_craftItemName = null;
		private DialogControl m_craftItemDesc = null;
		private SelectionMenuControl m_craftItemSelection = null;
		private MenuTextControl m_craftSelectionName = null;
		private MatsRequiredControl m_craftMats = null;
		private FloatTextControl m_craftMoney = null;
		private AnimatedObjectControl m_craftOrnament = null;
		private AnimatedObjectControl m_craftBanner = null;
		private FloatTextControl m_craftOwned = null;
		
		private DialogControl m_fashionExtraInfo = null;

        /// <summary>
        /// The layout is loaded before base.Init() is called, and the main rows are added after it.
        /// </summary>
        public override void Init()
		{
			ContextManager l_contextManager = ContextManager.Singleton;
			m_menu = l_contextManager.LoadContent<GameMenu>(GAME_MENU);
			
			base.Init();
			
			for (int l_iItemIter = 0; l_iItemIter < (int)MainMenuItems.Count; l_iItemIter++)
			{
				// Every row shares the same text colours and is unlocked, so all six entries start
				// selectable.
				LockStateSelectionItem l_mainSelectionLine = new LockStateSelectionItem((LocID)MAIN_MENU_LOC[l_iItemIter], FontData.FontType.Game,
																																						TEXT_COLOR, TEXT_COLOR, TEXT_COLOR_GREYED, TextCase.Uppercase);
				l_mainSelectionLine.Tag = MAIN_MENU_DESCRIPTION_LOC[l_iItemIter];
				l_mainSelectionLine.State = LockState.Unlocked;
				m_mainSelection.Add(l_mainSelectionLine);
			}
			
			m_nameWindow = (MenuTextureControl)m_menu.GetGameObjectByName(NAME_WINDOW);
			m_nameEditor = (TextEditControl)m_menu.GetGameObjectByName(NAME_EDITOR);
			
			m_outfitColorWindow = (MenuTextureControl)m_menu.GetGameObjectByName(OUTFITCOLOR_WINDOW);
			m_outfitColorSelector = (FashionColorSelector)m_menu.GetGameObjectByName(OUTFITCOLOR_SELECTOR);
			
			m_craftWindow = (MenuTextureControl)m_menu.GetGameObjectByName(CRAFT_WINDOW);
			m_craftItemName = (MenuTextControl)m_menu.GetGameObjectByName(CRAFT_ITEM_NAME);
			m_craftItemDesc = (DialogControl)m_menu.GetGameObjectByName(CRAFT_ITEM_DESC);
			m_craftItemSelection = (SelectionMenuControl)m_menu.GetGameObjectByName(CRAFT_SELECTION);
			m_craftSelectionName = (MenuTextControl)m_menu.GetGameObjectByName(CRAFT_SELECTION_NAME);
			m_craftMats = (MatsRequiredControl)m_menu.GetGameObjectByName(CRAFT_MATS_REQUIRED);
			m_craftMoney = (FloatTextControl)m_menu.GetGameObjectByName(CRAFT_MONEY);
			m_craftOrnament = (AnimatedObjectControl)m_menu.GetGameObjectByName(CRAFT_ORNAMENT);
			m_craftBanner = (AnimatedObjectControl)m_menu.GetGameObjectByName(CRAFT_BANNER);
			m_craftOwned = (FloatTextControl)m_menu.GetGameObjectByName(CRAFT_OWNED);
			
			m_fashionExtraInfo = (DialogControl)m_menu.GetGameObjectByName(EXTRA_INFO);
		}
		
		public override void Show(Player i_player)
		{
			base.Show(i_player);
		}
		
		/// <summary>
		/// After the base close, every listener is told that talking has ended.
		/// </summary>
		public override void Close()
		{
			base.Close();
			
			SendMessageAll((int)MessageType.DoneTalking, null);
		}
		
		/// <summary>
		/// The base handler runs first; a branch below returns true when it consumes the press,
		/// otherwise the base result is returned.
		/// </summary>
		protected override bool Accept()
		{
			bool l_bHandled = base.Accept();

			// The state enum extends States from Custom upward, so base states such as
			// Main are reached by casting States values to this enum.
			FashionDesignerStates l_currFSMState = (FashionDesignerStates)m_fsm.CurrentState;

			switch (l_currFSMState)
			{
				case (FashionDesignerStates)States.Main:
					{
						// Both craft rows enter the same state; the main selection still points at
						// the chosen row, and later code reads it to tell banners from ornaments.
						MainMenuItems l_currSelection = (MainMenuItems)m_mainSelection.Selection;
						switch (l_currSelection)
						{
							case MainMenuItems.Name:
								m_fsm.ChangeState((byte)FashionDesignerStates.EditName);
								return true;
							case MainMenuItems.OutfitColors:
								m_fsm.ChangeState((byte)FashionDesignerStates.OutfitColor);
								return true;
							case MainMenuItems.CraftBanners:
                            case MainMenuItems.CraftOrnaments:
								m_fsm.ChangeState((byte)FashionDesignerStates.CraftOrnament);
								return true;
							case MainMenuItems.Talk:
								Talk();
								return true;
							case MainMenuItems.Leave:
								Close();
								return true;
						}
					}
					break;
				case FashionDesignerStates.CraftOrnament:
					{
						GameItemSelectionItem l_itemSelection = (GameItemSelectionItem)m_craftItemSelection.SelectedItem;
						// A null row or one without requirements is ignored, but the press is
						// still consumed.
						if (l_itemSelection != null && l_itemSelection.HasRequirements)
						{
							// The row for ItemType.None, or any item the player already owns, is
							// equipped at once; an item with zero owned goes to ConfirmCraft
							// first.
							if (l_itemSelection.ItmType == ItemType.None || m_player.Invntry.ItemQty[(int)l_itemSelection.ItmType] > 0)
							{
								AudioManager.Singleton.PlaySound(61);

                                // The save field written depends on which craft row is selected in
                                // the main list.
                                if (m_mainSelection.Selection == (int)MainMenuItems.CraftOrnaments) m_player.CurrentSave.TentOrnament = l_itemSelection.ItmType;
                                else m_player.CurrentSave.TentBanner = l_itemSelection.ItmType;

                                // Moves the Equipped mark to the newly chosen row without
                                // rebuilding the list.
                                RefreshEquipped();

								// update in-game ornament
								MessageSystem.Singleton.SendMessage(null, (int)MessageType.UpdateTent);
							}
							else
								m_fsm.ChangeState((byte)FashionDesignerStates.ConfirmCraft);
						}
						return true;
					}
				// Only non-keyboard controllers confirm the name here; keyboard players confirm
				// with Enter in StateEditName's Tick, and a keyboard press falls through to the
				// base result.
				case FashionDesignerStates.EditName:
					{
						MainController l_ctrl = m_player.Controller;
						if (l_ctrl.GetControllerType() != ParisInputType.Keyboard)
						{
							m_player.CurrentSave.PlayerName = m_nameEditor.Value;

							// update in-game ornament
							MessageSystem.Singleton.SendMessage(null, (int)MessageType.UpdateTent);

							m_fsm.ChangeState((byte)States.Main);
							return true;
						}
					}
					break;
				// Row 0 of the confirm list means build. Either answer returns to the craft state,
				// whose constructor skips the rebuild because the previous state is then
				// ConfirmCraft, so the list and its selection are kept.
				case FashionDesignerStates.ConfirmCraft:
					{
						if (m_confirmSelection.Selection == 0)
						{
							GameItemSelectionItem l_md = (GameItemSelectionItem)m_craftItemSelection.SelectedItem;
							m_player.Invntry.BuildItem(m_player, l_md.ItmType);
						}

						if (m_fsm.PreviousState == (byte)FashionDesignerStates.CraftOrnament)
							m_fsm.ChangeState((byte)(FashionDesignerStates.CraftOrnament));
						return true;
					}
			}
			
			return l_bHandled;
		}
		
		/// <summary>
		/// Same pattern as Accept: base first, then state-specific handling that returns true when
		/// it consumes the press.
		/// </summary>
		protected override bool Cancel()
		{
			bool l_bHandled = base.Cancel();
			
			FashionDesignerStates l_currFSMState = (FashionDesignerStates)m_fsm.CurrentState;
				
			switch (l_currFSMState)
			{
				// Palette picks are applied live in StateOutfitColor's Tick, so leaving here keeps
				// the last colour picked.
				case FashionDesignerStates.OutfitColor:
                case FashionDesignerStates.CraftOrnament:
					m_fsm.ChangeState((byte)States.Main);
					return true;
				// Keyboard players leave name editing with Escape in the Tick step; the press is
				// consumed either way.
				case FashionDesignerStates.EditName:
					{
						Engine.Controller.BaseController l_ctrl = m_menu.Ctrl;
						if (l_ctrl.GetControllerType() != ParisInputType.Keyboard)
						{
							m_fsm.ChangeState((byte)States.Main);
						}
					}
					return true;
				// Returns to whichever state opened the confirmation.
				case FashionDesignerStates.ConfirmCraft:
					{
						m_fsm.ChangeState(m_fsm.PreviousState);
					}
					return true;
			}
			
			return l_bHandled;
		}
		
		/// <summary>
		/// Base states are registered first, then this menu's four handlers in the same order as
		/// FashionDesignerStates.
		/// </summary>
		protected override void AddStates()
		{
			base.AddStates();

            m_fsm.AddState(StateEditName);
            m_fsm.AddState(StateOutfitColor);
			m_fsm.AddState(StateCraftOrnament);
			m_fsm.AddState(StateConfirmCraft);
		}

		/// <summary>
		/// Rebuilds the craft list: a leading ItemType.None row, then every priced banner or
		/// ornament (matching the main selection) that the player's rank allows or whose
		/// requirements the player ignores, sorted by price then name. The row matching the
		/// equipped item becomes the selection; for example, if the equipped ornament is the third
		/// cheapest, the selection is 3 because None sits at 0.
		/// </summary>
		private void BuildCraftList()
		{
			m_craftItemSelection.Items.Clear();

			m_craftItemSelection.Add(new GameItemSelectionItem(ItemType.None, BUILD_PARTS_ITEM_PRICE_OFFSET, m_player.Invntry, GameItemSelectionItem.DisplayType.Price));

            bool l_bCraftingOrnaments = m_mainSelection.Selection == (int)MainMenuItems.CraftOrnaments;
            
            ItemType l_currSelected =  l_bCraftingOrnaments ? m_player.CurrentSave.TentOrnament : m_player.CurrentSave.TentBanner;

			// Reset before the rows are added, so a matching row found in the loop can override
			// it; if nothing matches, the reset selection stays.
			m_craftItemSelection.ResetSelection();
			
			foreach (ItemInfo l_item in ItemData.ItemInfos
				.Select(x => x.Value) 
				.Where(x => x != null && (m_player.IsIgnoringRequirement || m_player.Rank >= x.RequiredRank) && x.Price > 0 && ((l_bCraftingOrnaments && x is OrnamentInfo) || (!l_bCraftingOrnaments && x is BannerInfo)))
				.OrderBy(x => x.Price)
				.ThenBy(x => x.Name))
			{
				m_craftItemSelection.Add(new GameItemSelectionItem(l_item.ItemType, BUILD_PARTS_ITEM_PRICE_OFFSET, m_player.Invntry, GameItemSelectionItem.DisplayType.Price));
                if (l_item.ItemType == l_currSelected)
                {
                    m_craftItemSelection.Selection = m_craftItemSelection.Items.Count-1;
                }

            }
			
			// Called once after all rows are added so the layout covers the whole list.
			m_craftItemSelection.RefreshPositioning();
		}
		
		/// <summary>
		/// Sets Equipped on each row by comparing its item type with the save's current banner or
		/// ornament; rows without ItemInfo are never marked.
		/// </summary>
		private void RefreshEquipped()
		{
			bool l_bCraftingOrnaments = m_mainSelection.Selection == (int)MainMenuItems.CraftOrnaments;

			foreach (GameItemSelectionItem l_item in m_craftItemSelection.Items)
			{
				ItemInfo l_itemInfo = l_item.ItemInfo;

                ItemType l_curItem =  l_bCraftingOrnaments ? m_player.CurrentSave.TentOrnament : m_player.CurrentSave.TentBanner;

                l_item.Equipped = l_itemInfo != null && (int)l_itemInfo.ItemType == (int)l_curItem;
			}
		}
		
		/// <summary>
		/// Updates the detail panel for the selected row; when no row is selected or its ItemInfo
		/// is null, the panel is cleared and both previews are hidden.
		/// </summary>
		private void UpdateTentCraftSelection()
		{
			bool l_bFoundSelection = m_craftItemSelection.SelectedItem != null;
			if (l_bFoundSelection)
			{
				GameItemSelectionItem l_selected = (GameItemSelectionItem)m_craftItemSelection.SelectedItem;
				l_bFoundSelection = l_selected.ItemInfo != null;
			}
			
			if (l_bFoundSelection)
			{
				GameItemSelectionItem l_selected = (GameItemSelectionItem)m_craftItemSelection.SelectedItem;

				m_craftItemDesc.Dlg.Play(l_selected.ItemInfo.Description, null);
				
				bool l_bCraftingOrnaments = m_mainSelection.Selection == (int)MainMenuItems.CraftOrnaments;
				
                if (l_bCraftingOrnaments)
                {
                    m_craftOrnament.Visible = true;
                    m_craftBanner.Visible = false;

                    // The cast relies on BuildCraftList having listed only OrnamentInfo entries in
                    // ornament mode, and only BannerInfo entries otherwise.
                    m_craftOrnament.Animator.CurrentAnimation = (int)((OrnamentInfo)l_selected.ItemInfo).Animation;
                }
                else
                {
                    m_craftBanner.Visible = true;
                    m_craftOrnament.Visible = false;

                    m_craftBanner.Animator.CurrentAnimation = (int)((BannerInfo)l_selected.ItemInfo).Animation; 
                }


				m_craftItemName.Text = (LocID)l_selected.ItemInfo.NameLocID;
				m_craftItemName.Visible = true;

				// Material requirements show only while none of the item is owned, matching
				// Accept, which equips owned items without crafting.
				if (m_player.Invntry.ItemQty[(int)l_selected.ItmType] <= 0)
					m_craftMats.SetRequirements(l_selected.ItemInfo.MaterialsNeeded, m_player.Invntry);
				else
					m_craftMats.Clear();
				m_craftOwned.Value = m_player.Invntry.ItemQty[(int)l_selected.ItmType];
			}
			else
			{
				m_craftOwned.Value = 0;
				m_craftMats.Clear();
				m_craftItemDesc.Dlg.Stop();
                m_craftBanner.Visible = false;
				m_craftOrnament.Visible = false;
				m_craftItemName.Visible = false;
			}
		}
		
		/// <summary>
		/// Name editing: the constructor hides the talk window, focuses the editor with the saved
		/// name, and suspends the keyboard player controller so typed keys do not also drive the
		/// player; the destructor undoes both. The Tick step covers keyboard confirm and cancel,
		/// which Accept and Cancel leave to it.
		/// </summary>
		public void StateEditName(FSM.StateStep i_stateStep, float i_fDeltaTime)
		{
			switch (i_stateStep)
			{
				case FSM.StateStep.Constructor:
					{
						m_talkMainWnd.Visible = false;
						m_nameWindow.Visible = true;
						m_menu.Focus = m_nameEditor;
						m_nameEditor.Value = m_player.CurrentSave.PlayerName;

						PlayerController.SuspendKeyboardController = true;
					}
					break;
				case FSM.StateStep.Tick:
					{
						// Without a controller neither keyboard check can run, so the state waits.
						if (m_menu.Ctrl != null)
						{
							// KeyboardMouse->exit menu validate name
							bool l_bValidate = false;
							if (m_menu.Ctrl.GetControllerType() == ParisInputType.Keyboard)
								l_bValidate = InputManager.Singleton.IsKeyJustPressed(Keys.Enter);

							if (l_bValidate)
							{
								m_player.CurrentSave.PlayerName = m_nameEditor.Value;

								// update in-game ornament
								MessageSystem.Singleton.SendMessage(null, (int)MessageType.UpdateTent);

								m_fsm.ChangeState((byte)States.Main);
								
								// mark inputs invalid
								InputManager.Singleton.Reset();
							}
							else
							{
								bool l_bCancel = false;
								if (m_menu.Ctrl.GetControllerType() == ParisInputType.Keyboard)
									l_bCancel = InputManager.Singleton.IsKeyJustPressed(Keys.Escape);

								if (l_bCancel)
								{
									m_fsm.ChangeState((byte)States.Main);

									// mark inputs invalid
									InputManager.Singleton.Reset();
								}
							}
						}
					}
					break;
				case FSM.StateStep.Destructor:
					m_talkMainWnd.Visible = true;
					PlayerController.SuspendKeyboardController = false;
					break;
			}
		}
		
		/// <summary>
		/// Palette selection; lock states come from the save unless the player ignores
		/// requirements, in which case an all-unlocked array of the same length is passed.
		/// </summary>
		public void StateOutfitColor(FSM.StateStep i_stateStep, float i_fDeltaTime)
		{
			switch (i_stateStep)
			{
				case FSM.StateStep.Constructor:
					{
						m_menu.Focus = m_outfitColorSelector;

                        if (m_player.IsIgnoringRequirement)
                        {
                            LockState[] l_unlockedStates = new LockState[m_player.CurrentSave.ColorPalettesStates.Length];
                            for (int i = 0; i < l_unlockedStates.Length; ++i)
                                l_unlockedStates[i] = LockState.Unlocked;
                            m_outfitColorSelector.SetLockState(l_unlockedStates);
                        }
                        else
                            m_outfitColorSelector.SetLockState(m_player.CurrentSave.ColorPalettesStates);

						m_talkMainWnd.Visible = false;
						m_outfitColorWindow.Visible = true;
						m_outfitColorSelector.SetColors(m_player.Type);
						m_outfitColorSelector.SetPickedColor(m_player.CurrentSave.m_playerPalette);
					}
					break;
				case FSM.StateStep.Tick:
					{
						if (m_outfitColorSelector.Changed)
						{
							// Applied on every change, not on confirm, so the player's palette
							// follows the cursor.
							m_player.Palette = (byte)m_outfitColorSelector.CurrentSelection;
						}
					}
					break;
				case FSM.StateStep.Destructor:
					{
					}
					break;
			}
		}
		
		/// <summary>
		/// Shared craft state for banners and ornaments; the constructor sets the title, hint text
		/// and preview from the main selection and the Tick step refreshes the details only when
		/// the list selection changes.
		/// </summary>
		public void StateCraftOrnament(FSM.StateStep i_stateStep, float i_fDeltaTime)
		{
			switch (i_stateStep)
			{
				case FSM.StateStep.Constructor:
					{
						m_craftWindow.Visible = true;
						m_menu.Focus = m_craftItemSelection;

						// rebuild only if entering from main menu
						if (m_fsm.PreviousState == (byte)States.Main)
						{
							BuildCraftList();
						}

						// Every row is refreshed on each entry, including returns from
						// ConfirmCraft where the list was not rebuilt.
						foreach (SelectionItem l_item in m_craftItemSelection.Items)
							l_item.Refresh();

						// Money is read once on entry, so it is current again after a craft
						// returns here.
						m_craftMoney.Value = m_player.Invntry.Money;

						m_fashionExtraInfo.Visible = true;
                        if (m_mainSelection.Selection == (int)MainMenuItems.CraftOrnaments)
                        {
                            m_fashionExtraInfo.Dlg.Play(LocManager.Singleton.GetString((int)LocID.mnuSelectOrnament), null);
                            m_craftSelectionName.Text = LocID.mnuCraftOrnament;
                        }
                        else
                        {
                            m_fashionExtraInfo.Dlg.Play(LocManager.Singleton.GetString((int)LocID.mnuSelectBanner), null);
                            m_craftSelectionName.Text = LocID.mnuCraftBanner;
                        }
						// Equipped marks are set before the detail panel so both reflect the
						// current save.
						RefreshEquipped();
						UpdateTentCraftSelection();
					}
					break;
				case FSM.StateStep.Tick:
					if (m_craftItemSelection.Changed)
					{
						UpdateTentCraftSelection();
					}
					break;
				case FSM.StateStep.Destructor:
					m_fashionExtraInfo.Visible = false;
					break;
			}
		}		
		
		/// <summary>
		/// Confirmation prompt for crafting the selected item; the selection resets on entry, and
		/// the message formats the item name into one of two localized strings picked by the craft
		/// kind. The destructor hides both the prompt and the confirm window.
		/// </summary>
		public void StateConfirmCraft(FSM.StateStep i_stateStep, float i_fDeltaTime)
		{
			switch (i_stateStep)
			{
				case FSM.StateStep.Constructor:
					m_confirmWnd.Visible = true;
					m_confirmSelection.ResetSelection();
					m_menu.Focus = m_confirmSelection;
					
					m_fashionExtraInfo.Visible = true;
					GameItemSelectionItem l_item = (GameItemSelectionItem)m_craftItemSelection.SelectedItem;
					if (m_mainSelection.Selection == (int)MainMenuItems.CraftOrnaments)
						m_fashionExtraInfo.Dlg.Play(String.Format(LocManager.Singleton.GetString(3460), l_item.ItemInfo.Name), null);
					else
						m_fashionExtraInfo.Dlg.Play(String.Format(LocManager.Singleton.GetString(3462), l_item.ItemInfo.Name), null);
					break;
				case FSM.StateStep.Tick:
					break;
				case FSM.StateStep.Destructor:
					m_fashionExtraInfo.Visible = false;
					m_confirmWnd.Visible = false;
					break;
			}
		}
	}
}

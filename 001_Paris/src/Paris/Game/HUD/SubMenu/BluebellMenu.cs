/*
 * Drives an NPC shop menu where the player builds mods from materials and fits owned mods into
 * weapon mod slots, as a state machine layered on NPCMenu. Init resolves every named control from
 * the loaded menu once, and each state's Constructor, Tick and Destructor steps show, focus, grey
 * and restore those shared controls. Accept and Cancel move between states, and SetBuildMod
 * refills the detail panel from whichever list the current state focuses. Before a mod is fitted,
 * CanKeepAmmoType applies it on trial and restores the slots; if the loaded ammo would no longer
 * be supported, a warning state offers to fit anyway and switch to soft point rounds.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;

using Paris.Engine;
using Paris.Engine.Audio;
using Paris.Engine.Context;
using Paris.Engine.Messaging;
using Paris.Engine.System;
using Paris.Engine.System.Localisation;
using Paris.Engine.Menu;
using Paris.Engine.Menu.Control;
using Paris.Engine.DialogSystem;
using Paris.Menu;

using Paris.Game.Actor;
using Paris.Game.Data;
using Paris.Game.Menu;
using Paris.Game.Menu.Control;

namespace Paris.Game.HUD.SubMenu
{
	public class BluebellMenu : NPCMenu
	{
		/// <summary>
		/// Content path of the menu layout loaded in Init; every control name below is looked up
		/// inside it.
		/// </summary>
		private const string GAME_MENU = @"Menu\Project\Bluebell";

		private const string BUILD_MODS_WINDOW = "BuildModsWindow";
		private const string BUILD_MODS_DESCRIPTION = "BuildModDescription";
		private const string BUILD_MODS_INSTRUC = "BuildModInstruc";
		private const string BUILD_MODS_SELECTION = "BuildModSelection";
		private const string BUILD_MODS_MATS = "BuildModMats";
		private const string BUILD_MODS_WEIGHT = "BuildModWeightValue";
		private const string BUILD_MODS_MONEY = "BuildModMoney";
		private const string BUILD_MODS_OWNED = "BuildModOwned";
		private const string BUILD_MODS_SKILLS = "BuildModSkills";
		private const string BUILD_MODS_SIDEEFFECTS = "BuildModSideEffects";
		private const string BUILD_MODS_NAME = "BuildModName";
		private const string BUILD_MODS_DESCRIPTION_BUTTON = "BuildModDescriptionButton";
		private const string BUILD_MODS_DESCRIPTION_WINDOW = "BuildModHelpDescription";
		private const string BUILD_MODS_DESCRIPTION_SELECTION = "BuildModHelpList";
		private const string BUILD_MODS_EQUIP_WINDOW = "BuildModEquipWindow";
		private const string EQUIP_MODS_SELECTION = "EquipModSlots";
		private const string EQUIP_MODS_GROUP = "EquipModSlotsGroup";

		private const string INSTALL_MODS_EQUIP_WINDOW = "InstallModWindow";
		private const string INSTALL_MODS_WEIGHT = "InstallModWeightValue";
		private const string INSTALL_MODS_NAME = "InstallModName";
		private const string INSTALL_MODS_SKILLS = "InstallModSkills";
		private const string INSTALL_MODS_SIDEEFFECTS = "InstallModSideEffects";
		private const string INSTALL_MODS_SELECTION = "InstallModSelection";
		private const string INSTALL_MODS_INSTRUC = "InstallModInstruc";
		private const string INSTALL_MODS_DESCRIPTION = "InstallModDescription";
		private const string INSTALL_MODS_DESCRIPTION_BUTTON = "InstallModDescriptionButton";

		private const string WARNING_AMMO_WINDOW = "WarningAmmo";
		private const string WARNING_AMMO_SELECTION = "WarningAmmoSelection";

		/// <summary>
		/// Localised labels for the main list, indexed by MainMenuItems; both arrays need one entry
		/// for each of its four items, since Init reads index i up to MainMenuItems.Count.
		/// </summary>
		private static readonly int[] MAIN_MENU_LOC = new int[] { 106, 107, 20, 21 };
		/// <summary>
		/// Description text ids stored as each main item's Tag, paired by index with MAIN_MENU_LOC.
		/// </summary>
		private static readonly int[] MAIN_MENU_DESCRIPTION_LOC = new int[] { 109, 110, 25, 26 };

		/// <summary>
		/// Offset handed to every GameItemSelectionItem in the build and install lists, for the
		/// price or owned count column.
		/// </summary>
		private static readonly Vector2 BUILD_PARTS_ITEM_PRICE_OFFSET = new Vector2(150.0f, 0.0f);
		private static readonly Vector2 BUILD_PARTS_CONFIRM_POS = new Vector2(264.0f, 208.0f);
		/// <summary>
		/// The slot list is one control moved between two screens: this position is used while
		/// picking a slot after building, the next one on the install screen.
		/// </summary>
		private static readonly Vector2 BUILD_MODS_EQUIP_MODS_POS = new Vector2(290.0f, 226.0f);
		private static readonly Vector2 INSTALL_MODS_EQUIP_MODS_POS = new Vector2(292.0f, 66.0f);
		private static readonly Vector2 MODS_PART_OFFSET = new Vector2(140.0f, 0.0f);

		protected override LocID[][] TalkList { get { return NPCTalkLines.NURSENPCLINES; } }

		protected enum BluebellStates : int
		{
			/// <summary>
			/// Numbering starts at 2 so these values follow the base menu's states in the same byte
			/// space that m_fsm.CurrentState and PreviousState use.
			/// </summary>
			BuildMods = 2,
			BuildModsDescriptions,
			ConfirmBuildMods,
			ConfirmEquipMods,
			BuildModSelectEquipSlot,
			InstallMods,
			ChooseMod,
			WarningAmmoTypeInvalid,
			/// <summary>
			/// Custom aliases Count, giving the first free value after the last state here.
			/// </summary>
			Count,
			Custom = Count
		}

		private enum MainMenuItems
		{
			BuildMods = 0,
			InstallMods,
			Talk,
			Leave,
			Count
		}

		protected override void AddStates()
		{
			base.AddStates();

			// These calls follow BluebellStates order after the states base.AddStates registers; a
			// new state needs adding to both in the same position.
			m_fsm.AddState(new Paris.System.FSM.FSM.State(StateBuildMods));
			m_fsm.AddState(new Paris.System.FSM.FSM.State(StateBuildModsDescriptions));
			m_fsm.AddState(new Paris.System.FSM.FSM.State(StateConfirmBuildMods));
			m_fsm.AddState(new Paris.System.FSM.FSM.State(StateConfirmEquipMods));
			m_fsm.AddState(new Paris.System.FSM.FSM.State(StateBuildModSelectEquipSlot));
			m_fsm.AddState(new Paris.System.FSM.FSM.State(StateInstallMods));
			m_fsm.AddState(new Paris.System.FSM.FSM.State(StateChooseMod));
			m_fsm.AddState(new Paris.System.FSM.FSM.State(StateWarningAmmoTypeInvalid));
		}

		public override void Init()
		{
			ContextManager contextManager = ContextManager.Singleton;
			// m_menu is assigned before base.Init runs, and every GetGameObjectByName lookup below
			// depends on it.
			m_menu = contextManager.LoadContent<GameMenu>(GAME_MENU);

			base.Init();

			for (int i = 0; i < (int)MainMenuItems.Count; ++i)
			{
				LockStateSelectionItem selectionItem = new LockStateSelectionItem((LocID)MAIN_MENU_LOC[i], FontData.FontType.Game, TEXT_COLOR, TEXT_COLOR, TEXT_COLOR_GREYED, TextCase.Uppercase);
				selectionItem.Tag = MAIN_MENU_DESCRIPTION_LOC[i];
				// All four main entries start unlocked; none are gated here.
				selectionItem.State = LockState.Unlocked;

				m_mainSelection.Add(selectionItem);
			}

			//--- Build parts
			//
			m_buildModWindow = (MenuTextureControl)m_menu.GetGameObjectByName(BUILD_MODS_WINDOW);
			// The casts assume each named control exists with this type in the layout; a mismatch
			// throws during Init.
			m_buildModDescription = (DialogControl)m_menu.GetGameObjectByName(BUILD_MODS_DESCRIPTION);
			m_buildModInstruc = (DialogControl)m_menu.GetGameObjectByName(BUILD_MODS_INSTRUC);
			m_buildModList = (SelectionMenuControl)m_menu.GetGameObjectByName(BUILD_MODS_SELECTION);
			m_buildModMats = (MatsRequiredControl)m_menu.GetGameObjectByName(BUILD_MODS_MATS);
			m_buildModWeight = (FloatTextControl)m_menu.GetGameObjectByName(BUILD_MODS_WEIGHT);
			m_buildModMoney = (FloatTextControl)m_menu.GetGameObjectByName(BUILD_MODS_MONEY);
			m_buildModOwned = (FloatTextControl)m_menu.GetGameObjectByName(BUILD_MODS_OWNED);
			m_buildModSkills = (MenuTextControl)m_menu.GetGameObjectByName(BUILD_MODS_SKILLS);
			m_buildModSideEffects = (MenuTextControl)m_menu.GetGameObjectByName(BUILD_MODS_SIDEEFFECTS);
			m_buildModName = (MenuTextControl)m_menu.GetGameObjectByName(BUILD_MODS_NAME);
			m_buildModDescriptionButton = (ButtonControl)m_menu.GetGameObjectByName(BUILD_MODS_DESCRIPTION_BUTTON);
			m_buildModDescriptionDialog = (DialogControl)m_menu.GetGameObjectByName(BUILD_MODS_DESCRIPTION_WINDOW);
			m_buildModDescriptionSelection = (SelectionMenuControl)m_menu.GetGameObjectByName(BUILD_MODS_DESCRIPTION_SELECTION);
			m_buildModEquipWindow = (MenuTextureControl)m_menu.GetGameObjectByName(BUILD_MODS_EQUIP_WINDOW);
			m_equipModSelection = (SelectionMenuControl)m_menu.GetGameObjectByName(EQUIP_MODS_SELECTION);
			m_equipModGroup = (GroupControl)m_menu.GetGameObjectByName(EQUIP_MODS_GROUP);
			
			for (int i = 0; i < Inventory.MAX_MOD_SLOTS; ++i)
			{
				// One slot entry per mod slot, labelled from 1; ListModSlots later reads exactly
				// MAX_MOD_SLOTS entries from this list by index.
				m_equipModSelection.Add(new ItemSlotSelectionItem(i + 1, ItemType.None, MODS_PART_OFFSET));
			}

			//--- Modify existing mods
			//
			m_installModWindow = (MenuTextureControl)m_menu.GetGameObjectByName(INSTALL_MODS_EQUIP_WINDOW);
			m_installModWeight = (FloatTextControl)m_menu.GetGameObjectByName(INSTALL_MODS_WEIGHT);
			m_installModName = (MenuTextControl)m_menu.GetGameObjectByName(INSTALL_MODS_NAME);
			m_installModSkills = (MenuTextControl)m_menu.GetGameObjectByName(INSTALL_MODS_SKILLS);
			m_installModSideEffects = (MenuTextControl)m_menu.GetGameObjectByName(INSTALL_MODS_SIDEEFFECTS);
			m_installModSelection = (SelectionMenuControl)m_menu.GetGameObjectByName(INSTALL_MODS_SELECTION);
			m_installModInstruc = (DialogControl)m_menu.GetGameObjectByName(INSTALL_MODS_INSTRUC);
			m_installModDescription = (DialogControl)m_menu.GetGameObjectByName(INSTALL_MODS_DESCRIPTION);
			m_installModDescriptionButton = (ButtonControl)m_menu.GetGameObjectByName(INSTALL_MODS_DESCRIPTION_BUTTON);

			//--- Warning, ammo type incompatible
			//
			m_warningAmmoDialog = (DialogControl)m_menu.GetGameObjectByName(WARNING_AMMO_WINDOW);
			m_warningSelection = (SelectionMenuControl)m_menu.GetGameObjectByName(WARNING_AMMO_SELECTION);
			// Only this control is null-checked; the two entries added give Selection 0 for yes
			// and 1 for no, which Accept relies on.
			if (null != m_warningSelection)
			{
				TextSelectionItem yes = new TextSelectionItem(LocID.mnuYes, 0, TEXT_COLOR, TEXT_COLOR, TEXT_COLOR);
				yes.Case = TextCase.Uppercase;
				m_warningSelection.Add(yes);

				TextSelectionItem no = new TextSelectionItem(LocID.mnuNo, 0, TEXT_COLOR, TEXT_COLOR, TEXT_COLOR);
				no.Case = TextCase.Uppercase;
				m_warningSelection.Add(no);
			}
		}
		/// <summary>
		/// Writes the selected mod into the highlighted mod slot and resets mod effects. The mod
		/// comes from the build list on the build path and from the owned list otherwise; an empty
		/// selection writes ItemType.None, which unequips the slot. CanKeepAmmoType calls this with
		/// sound off for a trial fit.
		/// </summary>
		private void EquipMod(bool i_bSound)
		{
			if (i_bSound) AudioManager.Singleton.PlaySound((int)SndID.Equip);

			GameItemSelectionItem itm = null;
			// Fitted from the warning, the state that raised it picks the list.
			byte state = m_fsm.CurrentState == (byte)BluebellStates.WarningAmmoTypeInvalid ? m_fsm.PreviousState : m_fsm.CurrentState;
			if (state == (byte)BluebellStates.BuildModSelectEquipSlot)
			{
				itm = (GameItemSelectionItem)m_buildModList.SelectedItem;
			}
			else
			{
				itm = (GameItemSelectionItem)m_installModSelection.SelectedItem;
			}
			// The first owned-list entry is built with ItemType.None, so choosing it clears the
			// slot.
			ItemType desiredMod = itm != null ? itm.ItmType : ItemType.None;

			m_player.Invntry.Mods[m_equipModSelection.Selection] = desiredMod;
			m_player.Invntry.ResetModFX();

			// If it's the last of its kind equipped, remove from the other slot
			if (desiredMod != ItemType.None &&
				m_player.Invntry.ItemQty[(int)desiredMod] == 1 &&
				state != (byte)BluebellStates.BuildModSelectEquipSlot)
			{
				// With a single copy owned, a mod cannot stay in two slots. Example: one copy,
				// fitted in slot 1, now chosen for slot 0, so slot 1 is set to None. Only slots 0
				// and 1 are compared, and this step is skipped on the build path.
				int otherSlot = m_equipModSelection.Selection == 0 ? 1 : 0;
				if (m_player.Invntry.Mods[otherSlot] == desiredMod)
					m_player.Invntry.Mods[otherSlot] = ItemType.None;
			}
		}

		/// <summary>
		/// Tests the pending fit without keeping it: copies the mod slots, fits through
		/// EquipMod(false), asks ItemData whether the equipped weapon still has stats for its
		/// loaded ammunition, then writes the saved slots back. Returns that answer so Accept can
		/// fit directly or open the ammo warning first.
		/// </summary>
		private bool CanKeepAmmoType()
		{
			ItemType[] saveMods = new ItemType[Inventory.MAX_MOD_SLOTS];
			for (int i = 0; i < Inventory.MAX_MOD_SLOTS; ++i)
				saveMods[i] = m_player.Invntry.Mods[i];

			EquipMod(false);

			bool bCanKeepAmmoType = ItemData.GunHasStatsForAmmoType(m_player.Invntry.EquippedWeapon, m_player.Invntry.EquippedWeapon[(int)WeaponParts.Ammunition], m_player.Invntry);

			for (int i = 0; i < Inventory.MAX_MOD_SLOTS; ++i)
				m_player.Invntry.Mods[i] = saveMods[i];

			return bCanKeepAmmoType;
		}

		public override void Show(Player i_player)
		{
			base.Show(i_player);

			// The description button glyph follows the controller type of the player this menu is
			// shown for.
			m_installModDescriptionButton.ButtonType = i_player.Controller.GetButtonType();
			m_buildModDescriptionButton.ButtonType = i_player.Controller.GetButtonType();
		}
		public override void Close()
		{
			base.Close();

			// Refreshes the player's weapon once the menu closes, after any mod changes.
			m_player.UpdateWeapon(false);

			// Tells listeners the NPC conversation is over.
			SendMessageAll((int)MessageType.DoneTalking, null);
		}

		protected override void Help()
		{
			base.Help();

			// The help button toggles the skills and side effects view: from the view it returns
			// to the state that opened it, and elsewhere it opens only when the description button
			// is visible, which SetBuildMod ties to a selected entry that is not ItemType.None.
			switch ((BluebellStates)m_fsm.CurrentState)
			{
				case BluebellStates.BuildModsDescriptions:
					m_fsm.ChangeState(m_fsm.PreviousState);
					break;
				case BluebellStates.BuildMods:
					if (m_buildModDescriptionButton.Visible)
						m_fsm.ChangeState((byte)BluebellStates.BuildModsDescriptions);
					break;
				case BluebellStates.InstallMods:
				case BluebellStates.ChooseMod:
					if (m_installModDescriptionButton.Visible)
						m_fsm.ChangeState((byte)BluebellStates.BuildModsDescriptions);
					break;
			}
		}
		protected override bool Accept()
		{
			bool bRes = base.Accept();

			switch ((BluebellStates)m_fsm.CurrentState)
			{
				// The base menu's Main state value is cast into this enum so the main list is
				// handled in the same switch.
				case (BluebellStates)States.Main:
					switch ((MainMenuItems)m_mainSelection.Selection)
					{
						case MainMenuItems.Leave:
							Close();
							return true;
						case MainMenuItems.InstallMods:
							m_fsm.ChangeState((byte)BluebellStates.InstallMods);
							return true;
						case MainMenuItems.BuildMods:
							m_fsm.ChangeState((byte)BluebellStates.BuildMods);
							return true;
						case MainMenuItems.Talk:
							Talk();
							return true;
					}
					break;
				// Selection 0 is yes: fit the mod anyway, switch the weapon to soft point rounds
				// and rebuild it. Either answer returns to the list screen of the path that raised
				// the warning.
				case BluebellStates.WarningAmmoTypeInvalid:
					{
						if (0 == m_warningSelection.Selection)
						{
							EquipMod(true);
							m_player.Invntry.EquippedWeapon[(int)WeaponParts.Ammunition] = ItemType.SoftPointRounds;
							m_player.UpdateWeapon(true);
						}

						if ((byte)BluebellStates.BuildModSelectEquipSlot == m_fsm.PreviousState)
							m_fsm.ChangeState((byte)BluebellStates.BuildMods);
						else
							m_fsm.ChangeState((byte)BluebellStates.InstallMods);
					}
					return true;
				case BluebellStates.BuildMods:
					{
						GameItemSelectionItem itm = (GameItemSelectionItem)m_buildModList.SelectedItem;
						// Entries whose requirements are not met do not open the confirmation; the
						// base result is returned instead.
						if (null != itm && itm.HasRequirements)
						{
							m_fsm.ChangeState((byte)BluebellStates.ConfirmBuildMods);
							return true;
						}
					}
					break;
				case BluebellStates.ConfirmBuildMods:
					if (0 == m_confirmSelection.Selection)
					{
						GameItemSelectionItem itm = (GameItemSelectionItem)m_buildModList.SelectedItem;
						// Requirements are checked again before building, and a failed check falls
						// back to the build list without building.
						if (null != itm && itm.HasRequirements)
						{
							m_player.Invntry.BuildItem(m_player, itm.ItmType);

							// After a build the player is asked whether to fit the new mod at
							// once.
							m_fsm.ChangeState((byte)BluebellStates.ConfirmEquipMods);
						}
						else
						{
							m_fsm.ChangeState((byte)BluebellStates.BuildMods);
						}
					}
					else
					{
						m_fsm.ChangeState((byte)BluebellStates.BuildMods);
					}
					return true;
				case BluebellStates.ConfirmEquipMods:
					if (0 == m_confirmSelection.Selection)
					{
						m_fsm.ChangeState((byte)BluebellStates.BuildModSelectEquipSlot);
					}
					else
					{
						m_fsm.ChangeState((byte)BluebellStates.BuildMods);
					}
					return true;
				case BluebellStates.BuildModSelectEquipSlot:
					{
						// A fit that keeps the loaded ammo valid is done at once; otherwise the
						// warning state decides, and EquipMod there uses this state as
						// PreviousState to keep reading the build list.
						if(CanKeepAmmoType())
						{
							EquipMod(true);
							m_fsm.ChangeState((byte)BluebellStates.BuildMods);
						}
						else
						{
							m_fsm.ChangeState((byte)BluebellStates.WarningAmmoTypeInvalid);
						}
					}
					return true;
				case BluebellStates.InstallMods:
					// ListMods(true) always adds the unequip entry, so this list is not empty once
					// the install screen has been entered from Main.
					if (m_installModSelection.Items.Count > 0)
					{
						m_fsm.ChangeState((byte)BluebellStates.ChooseMod);
						return true;
					}
					break;
				case BluebellStates.ChooseMod:
					if (CanKeepAmmoType())
					{
						EquipMod(true);
						m_fsm.ChangeState((byte)BluebellStates.InstallMods);
					}
					else
					{
						m_fsm.ChangeState((byte)BluebellStates.WarningAmmoTypeInvalid);
					}
					return true;
			}
			return bRes;
		}

		/// <summary>
		/// Fills one of the two mod lists from every ModInfo in ItemData.ItemInfos, ordered by
		/// required rank, then price, then name. With true the owned list is rebuilt with an
		/// unequip entry first, followed by each mod the player holds at least one of; with false
		/// the build list holds each mod whose required rank the player has reached, shown with its
		/// price.
		/// </summary>
		private void ListMods(bool i_bInventoryMods)
		{
			if (i_bInventoryMods)
			{
				m_installModSelection.Clear();
				m_installModSelection.Add(new GameItemSelectionItem(ItemType.None, BUILD_PARTS_ITEM_PRICE_OFFSET, m_player.Invntry, GameItemSelectionItem.DisplayType.Owned));
			}
			else
			{
				m_buildModList.Clear();
			}

			// Entries whose value is not a ModInfo are dropped before sorting. Example: two mods
			// at rank 1 priced 100 and 50 are listed 50 first; equal prices are ordered by name.
			foreach (ModInfo itm in from x in ItemData.ItemInfos
			                          let mi = x.Value as ModInfo
			                          where mi != null
			                          select mi into x
			                        orderby x.RequiredRank, x.Price, x.Name
			                        select x)
			{
				ItemType itmType = itm.ItemType;
				if (i_bInventoryMods)
				{
					if (m_player.Invntry.ItemQty[(int)itmType] > 0)
						m_installModSelection.Add(new GameItemSelectionItem(itmType, BUILD_PARTS_ITEM_PRICE_OFFSET, m_player.Invntry, GameItemSelectionItem.DisplayType.Owned));
				}
				else if (m_player.Rank >= itm.RequiredRank)
				{
					m_buildModList.Add(new GameItemSelectionItem(itmType, BUILD_PARTS_ITEM_PRICE_OFFSET, m_player.Invntry, GameItemSelectionItem.DisplayType.Price));
				}
			}
		}

		/// <summary>
		/// Copies the inventory's current mod in each slot onto the matching slot entry, so the
		/// slot list reflects fits made since it was last shown.
		/// </summary>
		private void ListModSlots()
		{
			for (int i = 0; i < Inventory.MAX_MOD_SLOTS; ++i)
			{
				ItemSlotSelectionItem itm = (ItemSlotSelectionItem)m_equipModSelection.Items[i];
				itm.ItmType = m_player.Invntry.Mods[i];
			}
		}

		/// <summary>
		/// Refreshes the detail panel from the entry focused in the current state: the build
		/// screen's own controls for BuildMods, and the install screen's controls for the slot list
		/// (InstallMods) and the owned list (ChooseMod). In any other state nothing is selected and
		/// nothing changes. With i_bShowMenu true the description is played only when arriving from
		/// Main; Tick callers pass false so every selection change plays it.
		/// </summary>
		private void SetBuildMod(bool i_bShowMenu)
		{
			SelectionItem itm = null;
			Dialog dlg = null;
			MenuTextControl skills = null;
			MenuTextControl sideEffects = null;
			MenuTextControl nameControl = null;
			FloatTextControl weightControl = null;
			switch ((BluebellStates)m_fsm.CurrentState)
			{
				case BluebellStates.BuildMods:
					itm = m_buildModList.SelectedItem;
					dlg = m_buildModDescription.Dlg;
					skills = m_buildModSkills;
					sideEffects = m_buildModSideEffects;
					weightControl = m_buildModWeight;
					nameControl = m_buildModName;
					break;
				case BluebellStates.InstallMods:
					itm = m_equipModSelection.SelectedItem;
					dlg = m_installModDescription.Dlg;
					skills = m_installModSkills;
					sideEffects = m_installModSideEffects;
					weightControl = m_installModWeight;
					nameControl = m_installModName;
					break;
				case BluebellStates.ChooseMod:
					itm = m_installModSelection.SelectedItem;
					dlg = m_installModDescription.Dlg;
					skills = m_installModSkills;
					sideEffects = m_installModSideEffects;
					weightControl = m_installModWeight;
					nameControl = m_installModName;
					break;
			}

			if (null != itm)
			{
				ModInfo modInfo = null;
				ItemType itmType = ItemType.None;
				switch ((BluebellStates)m_fsm.CurrentState)
				{
					case BluebellStates.BuildMods:
					case BluebellStates.ChooseMod:
					{
						// The build and owned lists hold GameItemSelectionItem entries while the
						// slot list holds ItemSlotSelectionItem entries, so the cast has to follow
						// the state.
						GameItemSelectionItem gsi = (GameItemSelectionItem)itm;
						modInfo = (ModInfo)gsi.ItemInfo;
						itmType = gsi.ItmType;
						break;
					}
					case BluebellStates.InstallMods:
					{
						ItemSlotSelectionItem nsi = (ItemSlotSelectionItem)itm;
						modInfo = (ModInfo)nsi.ItemInfo;
						itmType = nsi.ItmType;
						break;
					}
				}

				// The description buttons, and so Help's view of skills and side effects, are
				// shown only for a real mod, not an empty slot or the unequip entry.
				bool onSlot = itmType != ItemType.None;
				m_installModDescriptionButton.Visible = onSlot;
				m_buildModDescriptionButton.Visible = onSlot;
				if (onSlot)
				{
					weightControl.Value = modInfo.Weight;
					nameControl.OverrideString = modInfo.Name;
					// Owned count and required materials exist only on the build screen.
					if ((byte)BluebellStates.BuildMods == m_fsm.CurrentState)
					{
						m_buildModOwned.Value = m_player.Invntry.ItemQty[(int)itmType];
						m_buildModMats.SetRequirements(modInfo.MaterialsNeeded, m_player.Invntry);
					}

					if (!i_bShowMenu || (byte)States.Main == m_fsm.PreviousState)
						dlg.Play(modInfo.Description, null);

					if (null != modInfo.Skills && modInfo.Skills.Length > 0)
						skills.OverrideString = modInfo.Skills.Select(x => ModData.Name(x)).Aggregate((x, y) => x + ", " + y);
					else
						skills.OverrideString = "";

					if (null != modInfo.SideEffects && modInfo.SideEffects.Length > 0)
						sideEffects.OverrideString = modInfo.SideEffects.Select(x => ModData.Name(x)).Aggregate((x, y) => x + ", " + y);
					else
						sideEffects.OverrideString = "";

					skills.Visible = !string.IsNullOrEmpty(skills.OverrideString);
					sideEffects.Visible = !string.IsNullOrEmpty(sideEffects.OverrideString);
				}
				else
				{
					// No mod: the name is blanked with a space, values are zeroed, the build-only
					// owned count and materials are reset on either screen, and the description
					// stops.
					nameControl.OverrideString = " ";
					skills.Visible = false;
					weightControl.Value = 0;
					sideEffects.Visible = false;
					m_buildModOwned.Value = 0;
					m_buildModMats.Clear();

					dlg.Stop();
				}
			}
		}

		/// <summary>
		/// Shows the text stored in the highlighted effect's Tag, or a blank when the mod lists no
		/// skills or side effects.
		/// </summary>
		private void UpdateModFXDescription()
		{
			if (m_buildModDescriptionSelection.Items.Count == 0)
				m_buildModDescriptionDialog.Dlg.Play(" ", null);
			else
				m_buildModDescriptionDialog.Dlg.Play((string)m_buildModDescriptionSelection.SelectedItem.Tag, null);
		}

		protected override bool Cancel()
		{
			bool bRes = base.Cancel();

			// Every state in this menu handles cancel itself: the description view and the ammo
			// warning go back to the state that opened them, with nothing fitted by the warning,
			// and the rest step back one screen toward Main.
			switch ((BluebellStates)m_fsm.CurrentState)
			{
				case BluebellStates.WarningAmmoTypeInvalid:
					m_fsm.ChangeState(m_fsm.PreviousState);
					return true;
				case BluebellStates.BuildMods:
					m_fsm.ChangeState((byte)States.Main);
					return true;
				case BluebellStates.BuildModsDescriptions:
					m_fsm.ChangeState(m_fsm.PreviousState);
					return true;
				case BluebellStates.ConfirmEquipMods:
					m_fsm.ChangeState((byte)BluebellStates.BuildMods);
					return true;
				case BluebellStates.BuildModSelectEquipSlot:
					m_fsm.ChangeState((byte)BluebellStates.BuildMods);
					return true;
				case BluebellStates.InstallMods:
					m_fsm.ChangeState((byte)States.Main);
					return true;
				case BluebellStates.ChooseMod:
					m_fsm.ChangeState((byte)BluebellStates.InstallMods);
					return true;
				case BluebellStates.ConfirmBuildMods:
					m_fsm.ChangeState((byte)BluebellStates.BuildMods);
					return true;
			}

			return bRes;
		}

		public void StateBuildMods(Paris.System.FSM.FSM.StateStep i_stateStep, float i_fDeltaTime)
		{
			switch (i_stateStep)
			{
				case Paris.System.FSM.FSM.StateStep.Constructor:
					ActiveButtons = MenuButtons.MenuActionY | MenuButtons.Cancel;

					// Entering the build screen hides the talk windows and the description and
					// slot overlays that other states may have shown.
					m_menu.Focus = m_buildModList;
					m_talkMainWnd.Visible = false;
					m_buildModWindow.Visible = true;
					m_buildModDescriptionDialog.Visible = false;
					m_buildModEquipWindow.Visible = false;
					m_buildModList.Cursor.Visible = true;
					m_talkWnd.Visible = false;

					// The list is rebuilt only when arriving from Main, so coming back from a
					// confirmation or the slot picker keeps the list and its selection.
					if ((byte)States.Main == m_fsm.PreviousState)
					{
						ListMods(false);
					}

					SetBuildMod(true);
					// Money is read on every entry, so the total shown after a build already
					// reflects its cost.
					m_buildModMoney.Value = m_player.Invntry.Money;

					m_buildModInstruc.Dlg.Play(LocManager.Singleton.GetString((int)LocID.mnuBuildModInstruct), null);

					m_buildModList.Refresh();
					break;
				case Paris.System.FSM.FSM.StateStep.Tick:
					// The detail panel is refreshed only on frames where the highlighted entry
					// changed.
					if (m_buildModList.Changed)
						SetBuildMod(false);
					break;
				case Paris.System.FSM.FSM.StateStep.Destructor:
					m_buildModList.Cursor.Visible = false;
					break;
			}
		}

		public void StateBuildModsDescriptions(Paris.System.FSM.FSM.StateStep i_stateStep, float i_fDeltaTime)
		{
			switch (i_stateStep)
			{
				case Paris.System.FSM.FSM.StateStep.Constructor:
					// Only cancel is active here; the help toggle back out goes through Help.
					ActiveButtons = MenuButtons.Cancel;

					// The screens behind are greyed while the effects list has focus, and the
					// Destructor clears these forced colours.
					m_buildModWindow.ForcedTextColor = TEXT_COLOR_GREYED;
					m_installModWindow.ForcedTextColor = TEXT_COLOR_GREYED;
					m_equipModGroup.ForcedTextColor = TEXT_COLOR_GREYED;

					m_menu.Focus = m_buildModDescriptionSelection;
					m_buildModDescriptionDialog.Visible = true;
					m_buildModList.Cursor.Visible = false;
					m_installModSelection.Cursor.Visible = false;
					m_equipModSelection.Cursor.Visible = false;

					// The effects list is rebuilt from the mod highlighted in the state that
					// opened this view: skills first, then side effects, each entry holding its
					// formatted description in Tag for UpdateModFXDescription.
					m_buildModDescriptionSelection.Clear();
					ModInfo modInfo = null;
					// Help enters this view only from these three states and only with the
					// description button visible, so a mod entry is highlighted here.
					switch ((BluebellStates)m_fsm.PreviousState)
					{
						case BluebellStates.BuildMods:
						{
							GameItemSelectionItem gsi = (GameItemSelectionItem)m_buildModList.SelectedItem;
							modInfo = (ModInfo)gsi.ItemInfo;
							break;
						}
						case BluebellStates.ChooseMod:
						{
							GameItemSelectionItem gsi = (GameItemSelectionItem)m_installModSelection.SelectedItem;
							modInfo = (ModInfo)gsi.ItemInfo;
							break;
						}
						case BluebellStates.InstallMods:
						{
							ItemSlotSelectionItem nsi = (ItemSlotSelectionItem)m_equipModSelection.SelectedItem;
							modInfo = (ModInfo)nsi.ItemInfo;
							break;
						}
					}

					if (null != modInfo.Skills && modInfo.Skills.Length > 0)
					{
						foreach (ModFX skill in modInfo.Skills)
						{
							TextSelectionItem stxt = new TextSelectionItem(ModData.Name(skill), 0, TEXT_COLOR, TEXT_COLOR, TEXT_COLOR_GREYED);
							stxt.Tag = ModData.FormatedDescription(skill);
							m_buildModDescriptionSelection.Items.Add(stxt);
						}
					}

					if (null != modInfo.SideEffects && modInfo.SideEffects.Length > 0)
					{
						foreach (ModFX se in modInfo.SideEffects)
						{
							TextSelectionItem stxt = new TextSelectionItem(ModData.Name(se), 0, TEXT_COLOR, TEXT_COLOR, TEXT_COLOR_GREYED);
							stxt.Tag = ModData.FormatedDescription(se);
							m_buildModDescriptionSelection.Items.Add(stxt);
						}
					}

					// Positions are recomputed after the entries change, then the first
					// description is shown.
					m_buildModDescriptionSelection.RefreshPositioning();
					UpdateModFXDescription();
					break;
				case Paris.System.FSM.FSM.StateStep.Tick:
					if (m_buildModDescriptionSelection.Changed)
						UpdateModFXDescription();
					break;
				case Paris.System.FSM.FSM.StateStep.Destructor:
					m_buildModDescriptionDialog.Visible = false;
					m_buildModWindow.ForcedTextColor = null;
					m_installModWindow.ForcedTextColor = null;
					m_equipModGroup.ForcedTextColor = null;
					break;
			}
		}

		public void StateConfirmBuildMods(Paris.System.FSM.FSM.StateStep i_stateStep, float i_fDeltaTime)
		{
			switch (i_stateStep)
			{
				case Paris.System.FSM.FSM.StateStep.Constructor:
					{
						// The choice resets to the first entry, which Accept treats as yes.
						m_confirmSelection.ResetSelection();

						ActiveButtons = MenuButtons.MenuActionY | MenuButtons.Cancel;

						m_menu.Focus = m_confirmSelection;
						m_confirmWnd.Visible = true;

						MoveConfirmDialog(BUILD_PARTS_CONFIRM_POS);

						// The build window is greyed behind the prompt while the instruction panel
						// opts out of the forced colour so the question stays readable.
						m_buildModWindow.ForcedTextColor = TEXT_COLOR_GREYED;
						m_buildModInstruc.Parent.IgnoreParentForceTextColor = true;

						GameItemSelectionItem itm = (GameItemSelectionItem)m_buildModList.SelectedItem;
						if (null != itm)
						{
							ModInfo modInfo = (ModInfo)itm.ItemInfo;
							// The confirmation text is formatted with the mod's name.
							m_buildModInstruc.Dlg.Play(String.Format(LocManager.Singleton.GetString((int)LocID.mnuBuildModConfirm), modInfo.Name), null);
						}
						// Jumps the mod description to the end of its block, as the build screen
						// is shown greyed behind the prompt.
						m_buildModDescription.Dlg.GoToEndOfBlock();
					}
					break;
				case Paris.System.FSM.FSM.StateStep.Tick:

					break;
				case Paris.System.FSM.FSM.StateStep.Destructor:
					m_confirmWnd.Visible = false;
					m_buildModWindow.ForcedTextColor = null;
					m_buildModInstruc.Parent.IgnoreParentForceTextColor = false;
					break;
			}
		}

		public void StateConfirmEquipMods(Paris.System.FSM.FSM.StateStep i_stateStep, float i_fDeltaTime)
		{
			switch (i_stateStep)
			{
				case Paris.System.FSM.FSM.StateStep.Constructor:
					{
						m_confirmSelection.ResetSelection();

						ActiveButtons = MenuButtons.MenuActionY | MenuButtons.Cancel;

						m_menu.Focus = m_confirmSelection;
						m_confirmWnd.Visible = true;

						MoveConfirmDialog(BUILD_PARTS_CONFIRM_POS);

						m_buildModWindow.ForcedTextColor = TEXT_COLOR_GREYED;
						m_buildModInstruc.Parent.IgnoreParentForceTextColor = true;

						GameItemSelectionItem itm = (GameItemSelectionItem)m_buildModList.SelectedItem;
						if (null != itm)
						{
							ModInfo modInfo = (ModInfo)itm.ItemInfo;
							// The equip prompt is formatted with the mod's name and the
							// lower-cased word for slot.
							m_buildModInstruc.Dlg.Play(String.Format(LocManager.Singleton.GetString((int)LocID.mnuEquipConfirm), modInfo.Name, LocManager.Singleton.GetString((int)LocID.mnuSlot).ToLower()), null);
						}
					}
					break;
				case Paris.System.FSM.FSM.StateStep.Tick:

					break;
				case Paris.System.FSM.FSM.StateStep.Destructor:
					m_confirmWnd.Visible = false;
					m_buildModWindow.ForcedTextColor = null;
					m_buildModInstruc.Parent.IgnoreParentForceTextColor = false;
					break;
			}
		}

		public void StateBuildModSelectEquipSlot(Paris.System.FSM.FSM.StateStep i_stateStep, float i_fDeltaTime)
		{
			switch (i_stateStep)
			{
				case Paris.System.FSM.FSM.StateStep.Constructor:
					m_buildModEquipWindow.Visible = true;
					m_menu.Focus = m_equipModSelection;
					m_equipModSelection.Cursor.Visible = true;
					// The slot list starts on the first slot, moves to its build-screen position
					// and is refreshed from the inventory before the player picks.
					m_equipModSelection.ResetSelection();
					m_equipModGroup.Visible = true;
					m_equipModSelection.Position2D = BUILD_MODS_EQUIP_MODS_POS;
					ListModSlots();

					m_buildModWindow.ForcedTextColor = TEXT_COLOR_GREYED;
					m_buildModInstruc.Parent.IgnoreParentForceTextColor = true;
					break;
				case Paris.System.FSM.FSM.StateStep.Tick:

					break;
				case Paris.System.FSM.FSM.StateStep.Destructor:
					m_buildModEquipWindow.Visible = false;
					m_equipModGroup.Visible = false;
					m_buildModWindow.ForcedTextColor = null;
					m_buildModInstruc.Parent.IgnoreParentForceTextColor = false;
					break;
			}
		}

		public void StateInstallMods(Paris.System.FSM.FSM.StateStep i_stateStep, float i_fDeltaTime)
		{
			switch (i_stateStep)
			{
				case Paris.System.FSM.FSM.StateStep.Constructor:
					{
						// Slots are re-read on every entry so fits made in ChooseMod or the
						// warning show on return; the remaining setup runs only when arriving from
						// Main.
						ListModSlots();
						if ((byte)States.Main == m_fsm.PreviousState)
						{
							ListMods(true);
							m_talkWnd.Visible = false;
							m_installModWindow.Visible = true;
							m_equipModGroup.Visible = true;
							m_equipModSelection.ResetSelection();
							m_equipModSelection.Position2D = INSTALL_MODS_EQUIP_MODS_POS;
							m_installModInstruc.Dlg.Play(LocManager.Singleton.GetString((int)LocID.mnuInstallModInstruct), null);
						}

						m_menu.Focus = m_equipModSelection;
						m_installModSelection.Cursor.Visible = false;
						m_equipModSelection.Cursor.Visible = true;
						// Fills the detail panel for the highlighted slot; on entry from Main this
						// also plays its description.
						SetBuildMod(true);
					}
					break;
				case Paris.System.FSM.FSM.StateStep.Tick:
					if (m_equipModSelection.Changed)
						SetBuildMod(false);
					break;
				case Paris.System.FSM.FSM.StateStep.Destructor:
					// Runs on every exit from this state, including into ChooseMod and the
					// description view, so armour and weapon are rebuilt from the current mod
					// slots each time.
					m_player.UpdateArmor();
					m_player.UpdateWeapon(true);
					break;
			}
		}

		public void StateChooseMod(Paris.System.FSM.FSM.StateStep i_stateStep, float i_fDeltaTime)
		{
			switch (i_stateStep)
			{
				case Paris.System.FSM.FSM.StateStep.Constructor:
					m_menu.Focus = m_installModSelection;
					m_installModSelection.Cursor.Visible = true;
					m_equipModSelection.Cursor.Visible = false;

					// Coming from the slot list, the owned list is moved onto the entry matching
					// the slot's current mod; an empty slot matches the unequip entry at index 0.
					// The loop does not stop at a match, so the last match is selected.
					if ((byte)BluebellStates.InstallMods == m_fsm.PreviousState)
					{
						for(int i = 0; i < m_installModSelection.Items.Count; ++i)
						{
							ItemType itm = ((ItemSlotSelectionItem)m_equipModSelection.SelectedItem).ItmType;
							ItemType itmToSelect = ((GameItemSelectionItem)m_installModSelection.Items[i]).ItmType;
							if (itmToSelect == itm)
							{
								m_installModSelection.Selection = i;
							}
						}
						SetBuildMod(true);
					}
					break;
				case Paris.System.FSM.FSM.StateStep.Tick:
					if (m_installModSelection.Changed)
						SetBuildMod(false);
					break;
				case Paris.System.FSM.FSM.StateStep.Destructor:
					for(int i = 1; i < m_buildModList.Items.Count; ++i)
					{
						m_buildModList.Items[i].Disabled = false;
					}
					break;
			}
		}

		public void StateWarningAmmoTypeInvalid(Paris.System.FSM.FSM.StateStep i_stateStep, float i_fDeltaTime)
		{
			switch (i_stateStep)
			{
				// Confirm is active so the yes or no choice can be taken; the choice resets to
				// yes.
				case Paris.System.FSM.FSM.StateStep.Constructor:
					ActiveButtons = MenuButtons.MenuActionY | MenuButtons.Cancel;
					m_warningSelection.ResetSelection();

					m_warningAmmoDialog.Visible = true;
					m_menu.Focus = m_warningSelection;

					// The warning names the currently loaded ammunition.
					ItemInfo ammoInfo = ItemData.GetItemInfo(m_player.Invntry.EquippedWeapon[(int)WeaponParts.Ammunition]);
					GameItemSelectionItem itm = null;
					// The build list is used only when the warning was raised from
					// BuildModSelectEquipSlot. Otherwise the owned-mods selection is used.
					if((byte)BluebellStates.BuildModSelectEquipSlot == m_fsm.PreviousState)
					{
						itm = (GameItemSelectionItem)m_buildModList.SelectedItem;
					}
					else
					{
						itm = (GameItemSelectionItem)m_installModSelection.SelectedItem;
					}
					ModInfo modInfo = null != itm ? (ModInfo)itm.ItemInfo : null;

					m_buildModWindow.ForcedTextColor = TEXT_COLOR_GREYED;
					m_installModWindow.ForcedTextColor = TEXT_COLOR_GREYED;

					string sMsg;
					// Without mod info the unequip wording is used, naming only the ammo;
					// otherwise the text names the ammo, the mod and the lower-cased word for mod.
					if (null == modInfo)
					{
						sMsg = String.Format(LocUtils.GetText(LocID.mnuWarnIncompatibleAmmoUnequip), ammoInfo.Name);
					}
					else
					{
						sMsg = String.Format(LocUtils.GetText(LocID.mnuWarnIncompatibleAmmo), ammoInfo.Name, modInfo.Name, LocUtils.GetText(LocID.mnuMod).ToLower());
					}
					m_warningAmmoDialog.Dlg.Play(sMsg, null);
					// The warning text is shown in full straight away rather than revealed over
					// time.
					m_warningAmmoDialog.Dlg.GoToEndOfBlock();
					break;
				case Paris.System.FSM.FSM.StateStep.Tick:

					break;
				case Paris.System.FSM.FSM.StateStep.Destructor:
					// Both list screens were greyed on entry, so both forced colours are cleared
					// on exit.
					m_buildModWindow.ForcedTextColor = null;
					m_installModWindow.ForcedTextColor = null;
					m_warningAmmoDialog.Visible = false;
					break;
			}
		}

		#region Fields
		/// <summary>
		/// Controls resolved once in Init from the loaded layout and shared by every state; each
		/// state shows, focuses or greys them and its Destructor undoes that.
		/// </summary>
		private MenuTextureControl m_buildModWindow = null;
		private DialogControl m_buildModDescription = null;
		private DialogControl m_buildModInstruc = null;
		private SelectionMenuControl m_buildModList = null;
		private MatsRequiredControl m_buildModMats = null;
		private FloatTextControl m_buildModWeight = null;
		private FloatTextControl m_buildModMoney = null;
		private FloatTextControl m_buildModOwned = null;
		private MenuTextControl m_buildModSkills = null;
		private MenuTextControl m_buildModSideEffects = null;
		private MenuTextControl m_buildModName = null;
		private ButtonControl m_buildModDescriptionButton = null;
		private DialogControl m_buildModDescriptionDialog = null;
		private SelectionMenuControl m_buildModDescriptionSelection = null;
		private MenuTextureControl m_buildModEquipWindow = null;
		/// <summary>
		/// The slot list is shared by the build slot picker and the install screen, each moving it
		/// to its own position.
		/// </summary>
		private SelectionMenuControl m_equipModSelection = null;
		private GroupControl m_equipModGroup = null;

		private MenuTextureControl m_installModWindow = null;
		private FloatTextControl m_installModWeight = null;
		private MenuTextControl m_installModName = null;
		private MenuTextControl m_installModSkills = null;
		private MenuTextControl m_installModSideEffects = null;
		/// <summary>
		/// Owned mods plus an unequip entry first, rebuilt by ListMods(true).
		/// </summary>
		private SelectionMenuControl m_installModSelection = null;
		private DialogControl m_installModInstruc = null;
		private DialogControl m_installModDescription = null;
		private ButtonControl m_installModDescriptionButton = null;

		private DialogControl m_warningAmmoDialog = null;
		/// <summary>
		/// Holds the two entries added in Init: yes at 0, no at 1.
		/// </summary>
		private SelectionMenuControl m_warningSelection = null;
		#endregion
	}
}

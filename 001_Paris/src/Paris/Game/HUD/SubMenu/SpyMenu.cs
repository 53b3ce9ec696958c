/*
 * Runs a shopkeeper-style NPC menu with a three-entry main selection (Compendium, Talk, Leave) and
 * a compendium state that browses every enemy in CompendiumData, sorted by hit points. Init loads
 * the menu asset, fills the main selection and enemy list, and looks up the compendium controls by
 * name, which StateCompendium and SetEnemyInfo then rely on. Accept moves from the main menu state
 * into the compendium state, and Cancel returns from it. In the compendium state, entries whose
 * defeat stat is zero are disabled and shown as unknown, and each selection change redraws the
 * details through SetEnemyInfo.
 */
using System.Linq;
using System.Text;
using Paris.Engine;
using Paris.Engine.Context;
using Paris.Engine.Menu;
using Paris.Engine.Menu.Control;
using Paris.Engine.System.Localisation;
using Paris.Game.Data;
using Paris.Game.Menu.Control;
using Paris.Menu;
using Paris.System.FSM;

namespace Paris.Game.HUD.SubMenu
{
	public class SpyMenu : NPCMenu
	{
		#region Constants

		/// <summary>
		/// Asset path of the menu layout, loaded into m_menu before base.Init runs.
		/// </summary>
		private const string GAME_MENU = @"Menu\Project\Spy";
		/// <summary>
		/// Names of objects inside the loaded menu, used with GetGameObjectByName in Init.
		/// </summary>
		private const string COMPENDIUM_WINDOW = "CompendiumMenu";
		private const string COMPENDIUM_ENEMY_NAME = "EnemyName";
		private const string COMPENDIUM_ENEMY_DESC = "EnemyDescription";
		private const string COMPENDIUM_ENEMY_LIST = "EnemyList";
		private const string COMPENDIUM_ENEMY_NO = "EnemyNo";
		private const string COMPENDIUM_ENEMY_DEFEAT_COUNT = "EnemyDefeatCount";
		private const string COMPENDIUM_ENEMY_HIT_POINTS = "EnemyHitPoints";
		private const string COMPENDIUM_ENEMY_STRENGTH = "EnemyStrength";
		private const string COMPENDIUM_ENEMY_WEAKNESS = "EnemyWeakness";
		/// <summary>
		/// Used as a prefix, with the slot index appended to find each drop control (EnemyDrop0 to
		/// EnemyDrop3).
		/// </summary>
		private const string COMPENDIUM_ENEMY_DROP = "EnemyDrop";
		private const string COMPENDIUM_ENEMY_ANIM = "EnemyAnim";

		/// <summary>
		/// FSM id of the main menu state, compared against m_fsm.CurrentState after casting it to
		/// SpyStates.
		/// </summary>
		private const byte MAIN_MENU_STATE = 1;

		/// <summary>
		/// Order matches the indices of MAIN_MENU_LOC, MAIN_MENU_DESCRIPTION_LOC and
		/// m_mainSelection.Selection; Count is the loop bound in Init.
		/// </summary>
		private enum MainMenuItems
		{
			Compendium,
			Talk,
			Leave,
			Count
		}

		/// <summary>
		/// Compendium is numbered 2, after the main menu state 1, and Custom equals Count, so it is
		/// 3.
		/// </summary>
		protected enum SpyStates
		{
			Compendium = 2,
			Count,
			Custom = Count
		}

		/// <summary>
		/// Parallel arrays indexed by MainMenuItems: label and description text for each main
		/// entry.
		/// </summary>
		private static readonly int[] MAIN_MENU_LOC = new int[]{ (int) LocID.mnuCompendium, (int) LocID.mnuTalk, (int) LocID.mnuLeave };
		private static readonly int[] MAIN_MENU_DESCRIPTION_LOC = new int[]{ (int) LocID.mnuCompendiumDesc, (int) LocID.mnuTalkDescription, (int) LocID.mnuLeaveDescription };

		/// <summary>
		/// Text shown in place of the details of an enemy that has not been defeated.
		/// </summary>
		public const string UNKNOWN = "???";

		#endregion

		#region Fields

		private MenuTextureControl m_compendiumWindow = null;
		private MenuTextControl m_enemyName = null;
		private DialogControl m_enemyDesc = null;
		private SelectionMenuControl m_enemyList = null;
		private FloatTextControl m_enemyNo = null;
		private FloatTextControl m_enemyDefeatCount = null;
		private FloatTextControl m_enemyHitPoints = null;
		private MenuTextControl m_enemyStrength = null;
		private MenuTextControl m_enemyWeakness = null;
		/// <summary>
		/// Four drop slots, so only the first four entries of an enemy's Drops are ever shown.
		/// </summary>
		private MenuTextControl[] m_enemyDrops = new MenuTextControl[4];
		private AnimatedObjectControl m_enemyAnim = null;

		#endregion

		protected override LocID[][] TalkList
		{
			get { return NPCTalkLines.SPYNPCLINES; }
		}

		protected override void AddStates()
		{
			base.AddStates();
			// ChangeState is called with SpyStates.Compendium (2), so this state relies on being
			// added right after the base states.
			m_fsm.AddState(new FSM.State(StateCompendium));
		}

		public override void Init()
		{
			ContextManager context = ContextManager.Singleton;
			m_menu = context.LoadContent<GameMenu>(GAME_MENU);
			
			base.Init();


      		// main message box
			for (int i = 0; i < (int) MainMenuItems.Count; i++)
			{
				LockStateSelectionItem m = new LockStateSelectionItem((LocID)MAIN_MENU_LOC[i], FontData.FontType.Game,
					TEXT_COLOR, TEXT_COLOR, TEXT_COLOR_GREYED, TextCase.Uppercase);
				// Each item's Tag keeps the description LocID at the same index as its label.
				m.Tag = MAIN_MENU_DESCRIPTION_LOC[i];
				m.State = LockState.Unlocked;
				m_mainSelection.Add(m);
			}


			// compendium window
			m_compendiumWindow = (MenuTextureControl) m_menu.GetGameObjectByName(COMPENDIUM_WINDOW);
			m_enemyName = (MenuTextControl) m_menu.GetGameObjectByName(COMPENDIUM_ENEMY_NAME);
			m_enemyDesc = (DialogControl) m_menu.GetGameObjectByName(COMPENDIUM_ENEMY_DESC);
			m_enemyList = (SelectionMenuControl) m_menu.GetGameObjectByName(COMPENDIUM_ENEMY_LIST);

			int x = 0;
			// The list is ordered by ascending HP, and x records each entry's position in that
			// order.
			foreach (var compInfo in CompendiumData.COMPENDIUM_INFO.OrderBy(info => info.HP))
			{
				CompendiumSelectionItem m = new CompendiumSelectionItem(compInfo.Name, x);
				m.Tag = compInfo;
				m_enemyList.Add(m);
				x++;
			}

            m_enemyNo = (FloatTextControl)m_menu.GetGameObjectByName(COMPENDIUM_ENEMY_NO);
            // The total entry count is baked into the format string once, here; Value later fills
            // in the selected number.
            m_enemyNo.Format = "# {0} / |[FF737373]" + CompendiumData.COMPENDIUM_INFO.Length;
			m_enemyDefeatCount = (FloatTextControl)m_menu.GetGameObjectByName(COMPENDIUM_ENEMY_DEFEAT_COUNT);
			m_enemyHitPoints = (FloatTextControl)m_menu.GetGameObjectByName(COMPENDIUM_ENEMY_HIT_POINTS);
			m_enemyStrength = (MenuTextControl)m_menu.GetGameObjectByName(COMPENDIUM_ENEMY_STRENGTH);
			m_enemyWeakness = (MenuTextControl)m_menu.GetGameObjectByName(COMPENDIUM_ENEMY_WEAKNESS);
			for (int i = 0; i < m_enemyDrops.Length; i++)
				m_enemyDrops[i] = (MenuTextControl)m_menu.GetGameObjectByName(COMPENDIUM_ENEMY_DROP + i);
			m_enemyAnim = (AnimatedObjectControl)m_menu.GetGameObjectByName(COMPENDIUM_ENEMY_ANIM);
  		}

		/// <summary>
		/// Base handling runs first, and its result is returned unless the main menu state handles
		/// the selection itself.
		/// </summary>
		protected override bool Accept()
		{
			bool consume = base.Accept();

			switch ((SpyStates) m_fsm.CurrentState)
			{
				case (SpyStates) MAIN_MENU_STATE:
					switch ((MainMenuItems)m_mainSelection.Selection)
					{
						case MainMenuItems.Leave:
							Close();
							return true;

						case MainMenuItems.Compendium:
							m_fsm.ChangeState((byte) SpyStates.Compendium);
							return true;

						case MainMenuItems.Talk:
							Talk();
							return true;
					}
					break;
			}

			return consume;
		}

		protected override bool Cancel()
		{
			// Only the compendium state is handled here: cancelling goes back to the main menu
			// state, and any other state keeps the base result.
			bool consume = base.Cancel();

			switch ((SpyStates) m_fsm.CurrentState)
			{
				case SpyStates.Compendium:
					m_fsm.ChangeState(MAIN_MENU_STATE);
					return true;
			}

			return consume;
		}

		/// <summary>
		/// Redraws every compendium control for the selected entry, using the CompendiumInfo stored
		/// in the item's Tag.
		/// </summary>
		private void SetEnemyInfo()
		{
			// Selection is 0-based, so the third entry shows as 3.
			m_enemyNo.Value = m_enemyList.Selection + 1;
			
			CompendiumInfo compInfo = (CompendiumInfo) m_enemyList.SelectedItem.Tag;
			m_enemyDefeatCount.Value = (int) m_player.CurrentSave.Stats[(int)compInfo.Stat].GetValue();

			// The Back button is hidden while a disabled (never defeated) entry is selected.
			ActiveButtons = m_enemyList.SelectedItem.Disabled ? MenuButtons.MenuActionX : MenuButtons.MenuActionX | MenuButtons.Back;
			if (m_enemyList.SelectedItem.Disabled)
			{
				m_enemyAnim.Visible = false;
				m_enemyName.OverrideString = UNKNOWN;
				m_enemyHitPoints.Value = 0;
				m_enemyStrength.OverrideString = UNKNOWN;
				m_enemyStrength.TextColor = TEXT_COLOR;
				m_enemyWeakness.OverrideString = UNKNOWN;
				m_enemyWeakness.TextColor = TEXT_COLOR;
				m_enemyDesc.Dlg.Stop();

				for (int i = 0; i < m_enemyDrops.Length; i++)
					m_enemyDrops[i].Visible = false;
			}
			else
			{
				m_enemyAnim.Visible = true;
				m_enemyAnim.Animator.CurrentAnimation = compInfo.Anim;
				m_enemyName.Text = compInfo.Name;
				// Clearing OverrideString lets the Text value show again after a previous UNKNOWN
				// override.
				m_enemyName.OverrideString = "";
				m_enemyHitPoints.Value = compInfo.HP;
				m_enemyStrength.OverrideString = "";
				// ElementalType.Count marks "no element", so the localised None text is shown in
				// the plain colour.
				if (compInfo.Strength == ElementalType.Count)
				{
					m_enemyStrength.TextColor = TEXT_COLOR;
					m_enemyStrength.Text = LocID.mnuNone;
					m_enemyStrength.OverrideString = "";
				}
				else
				{
					// A known element is shown as its symbol followed by its localised name, in
					// that element's damage colour.
					m_enemyStrength.OverrideString = string.Format("{0} {1}", ItemData.ELEMENT_SYMBOL[(int)compInfo.Strength], LocManager.Singleton.GetString(ItemData.ELEMENT_LOC_ID[(int)compInfo.Strength]));
					m_enemyStrength.TextColor = ItemData.ELMDMG_COLOR[(int)compInfo.Strength];
				}
				m_enemyWeakness.OverrideString = "";
				if (compInfo.Weakness == ElementalType.Count)
				{
					m_enemyWeakness.TextColor = TEXT_COLOR;
					m_enemyWeakness.Text = LocID.mnuNone;
					m_enemyWeakness.OverrideString = "";
				}
				else
				{
					m_enemyWeakness.OverrideString = string.Format("{0} {1}", ItemData.ELEMENT_SYMBOL[(int)compInfo.Weakness], LocManager.Singleton.GetString(ItemData.ELEMENT_LOC_ID[(int)compInfo.Weakness]));
					m_enemyWeakness.TextColor = ItemData.ELMDMG_COLOR[(int)compInfo.Weakness];
				}

				for (int i = 0; i < m_enemyDrops.Length; i++)
				{
					// With two drops, slots 0 and 1 show item names, and slots 2 and 3 are hidden.
					bool visible = compInfo.Drops.Length > i;
					m_enemyDrops[i].Visible = visible;
					if (visible)
						m_enemyDrops[i].Text = (LocID)ItemData.GetItemInfo(compInfo.Drops[i]).NameLocID;
				}

				// AnimatedObjectControl for image
				// DialogControl for description
				m_enemyDesc.Dlg.Play(LocManager.Singleton.GetString((int)compInfo.Description), null);
			}
		}


		protected override void PressedDown()
		{
			base.PressedDown();
		}

		protected override void PressedUp()
		{
			base.PressedUp();
		}

		/// <summary>
		/// FSM callback for the compendium: the Constructor step sets up the window, and Tick
		/// handles the details toggle and selection changes.
		/// </summary>
		public void StateCompendium(FSM.StateStep i_stateStep, float i_fDeltaTime)
		{
			switch (i_stateStep)
			{
				case FSM.StateStep.Constructor:
					// Disabled entries can still be highlighted, so unknown enemies appear in the
					// browsing order.
					m_enemyList.AllowSelectingDisabled = true;
					m_menu.Focus = m_enemyList;
					m_talkWnd.Visible = false;
					m_compendiumWindow.Visible = true;
					// Each time the state is entered, it starts from the first entry with the
					// details view closed.
					m_enemyList.ResetSelection();
					m_enemyHitPoints.Visible = false;
					m_enemyList.Visible = true;
					m_buttonDisplay.SetLocID(MenuButtons.MenuActionX, LocID.mnuShowDetails);

					for (int i = 0; i < m_enemyList.Items.Count; i++)
					{
						CompendiumSelectionItem m = (CompendiumSelectionItem) m_enemyList.Items[i];
						CompendiumInfo compInfo = (CompendiumInfo) m.Tag;
						// An entry counts as unknown when its defeat stat in the current save is
						// zero or less.
						m.Disabled = m_player.CurrentSave.Stats[(int)compInfo.Stat].GetValue() <= 0;
					}

					SetEnemyInfo();
					break;

				case FSM.StateStep.Tick:
					// The Deposit button switches between list view and details view, but only for
					// a known entry. In details view the list is hidden, the hit points are shown
					// and disabled entries cannot be selected.
					if (m_player.Controller.Deposit() && !m_enemyList.SelectedItem.Disabled)
					{
						m_enemyHitPoints.Visible = !m_enemyHitPoints.Visible;
						m_enemyList.Visible = !m_enemyList.Visible;
						m_enemyList.AllowSelectingDisabled = m_enemyList.Visible;
						m_buttonDisplay.SetLocID(MenuButtons.MenuActionX, m_enemyHitPoints.Visible ? LocID.mnuShowList : LocID.mnuShowDetails);
					}

					if (m_enemyList.Changed) 
						SetEnemyInfo();

					// While hidden, the list is ticked directly here so it keeps processing input
					// in details view.
					if (!m_enemyList.Visible)
						m_enemyList.Tick(i_fDeltaTime);
					
					break;

				case FSM.StateStep.Destructor:
					break;
			}
		}
	}
}

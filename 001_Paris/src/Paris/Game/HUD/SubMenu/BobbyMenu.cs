/*
 * Builds the Bobby NPC menu, which has three main options: start a mission, talk, or leave. Init
 * loads the menu content and fills the main selection list. Show greys out the start option for a
 * host when no mission is chosen. Accept readies the player for a mission, starts a talk, or
 * closes the menu.
 */
using NLog;

using Microsoft.Xna.Framework;

using Paris;
using Paris.Engine;
using Paris.Engine.Audio;
using Paris.Engine.Context;
using Paris.Engine.System;
using Paris.Engine.System.Networking;
using Paris.Game.Actor;
using Paris.Game.Data;
using Paris.Game.HUD;
using Paris.Game.Menu.Control;
using Paris.Menu;
using Paris.System.FSM;

namespace Paris.Game.HUD.SubMenu
{
	public class BobbyMenu : NPCMenu
	{
		protected override LocID[][] TalkList
		{
			get
			{
				return NPCTalkLines.BOBBYNPCLINES;
			}
		}
		
		private enum MainMenuItems
		{
			StartMission,
			Talk,
			Leave,
			Count
		}

		protected enum BobbyStates
		{
			Custom = 0,
			Count = Custom
		}

		private const string GAME_MENU = "Menu\\Project\\Bobby";
		/// <summary>
		/// MAIN_MENU_LOC and MAIN_MENU_DESCRIPTION_LOC are read by MainMenuItems index, so each
		/// needs one entry per item in that enum order.
		/// </summary>
		private static readonly int[] MAIN_MENU_LOC = new int[] { 1164, 20, 21 };
		private static readonly int[] MAIN_MENU_DESCRIPTION_LOC = new int[] { 1165, 25, 26 };
		private static readonly Vector2 MENU_BUTTON_EXITSTANDBY_POS = new Vector2(364, 240);

		public override void Init()
		{
			ContextManager manager = ContextManager.Singleton;
			m_menu = manager.LoadContent<GameMenu>(GAME_MENU);

			base.Init();

			for (int i = 0; i < (int)MainMenuItems.Count; ++i)
			{
				SelectionItem item;
				// Only the Talk entry is a LockStateSelectionItem. The other entries are plain
				// uppercase text items.
				if (i == (int)MainMenuItems.Talk)
					item = new LockStateSelectionItem((LocID)MAIN_MENU_LOC[i], FontData.FontType.Game, HUDSubMenu.TEXT_COLOR, HUDSubMenu.TEXT_COLOR, HUDSubMenu.TEXT_COLOR_GREYED, TextCase.Uppercase);
				else
				{
					item = new TextSelectionItem((LocID)MAIN_MENU_LOC[i], 0, HUDSubMenu.TEXT_COLOR, HUDSubMenu.TEXT_COLOR, HUDSubMenu.TEXT_COLOR_GREYED);
					((TextSelectionItem)item).Case = TextCase.Uppercase;
				}

				// The description loc ID is kept in Tag, separate from the label ID given to the
				// item.
				item.Tag = MAIN_MENU_DESCRIPTION_LOC[i];

				m_mainSelection.Add(item);
			}
		}

		public override void Show(Player i_player)
		{
			// A GameInfo.CurrentMission of -1 means no mission is chosen. In that case a host
			// cannot start, but a non-host is never blocked here.
			m_mainSelection.Items[(int)MainMenuItems.StartMission].Disabled = i_player.IsHost && GameInfo.Singleton.CurrentMission == -1;
			m_mainSelection.ResetSelection();
			base.Show(i_player);
		}

		protected override bool Accept()
		{
			bool handled = base.Accept();

			switch ((States)m_fsm.CurrentState)
			{
				case States.Main:
					switch ((MainMenuItems)m_mainSelection.Selection)
					{
						case MainMenuItems.StartMission:
							// The player is marked ready for a mission before the FSM moves to the
							// custom state, so that state sees the ready flag.
							m_player.ReadyUp(Player.SpeechType.Mission);

							m_fsm.ChangeState((byte)BobbyStates.Custom);

							handled = true;
							break;
						case MainMenuItems.Talk:
							Talk();
							handled = true;
							break;
						case MainMenuItems.Leave:
							Close();
							handled = true;
							break;
					}
					break;
			}

			return handled;
		}

		#region FSM
		protected override void AddStates()
		{
			base.AddStates();
		}	
		#endregion
	}
}

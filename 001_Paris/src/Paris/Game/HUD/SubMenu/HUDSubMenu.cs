/*
 * Base class for HUD sub-menus that holds a state machine, an optional GameMenu, a button-hint
 * display and a Yes/No confirm dialog. Init builds these; subclasses add states through AddStates
 * and set m_menu before Init runs. Each frame, Tick advances the FSM and then, for a non-null
 * owner, the menu and controller, and turns controller edges into calls to the virtual
 * PressedX/Accept/Cancel/Help hooks. Render draws the menu, then the FSM, then the button hints.
 * Show binds a player and controller, and Reset and Show hide every menu object.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Paris.Engine;
using Paris.Engine.Context;
using Paris.Engine.Graphics;
using Paris.Engine.Menu.Control;
using Paris.Engine.System;
using Paris.Engine.System.Localisation;
using Paris.Engine.Types;
using Paris.Game.Actor;
using Paris.Game.Controller;
using Paris.Game.Data;
using Paris.Game.Menu.Control;
using Paris.Menu;
using Paris.Engine.Audio;
using Paris.System.FSM;
using Paris.System.Input;
using Paris.Engine.Controller;

namespace Paris.Game.HUD.SubMenu
{
	/// <summary>
	/// BaseClass for all the HUD submenu but the inventory
	/// </summary>
	public class HUDSubMenu : ParisObject
	{
		/// <summary>
		/// Font of the HUD texts.
		/// </summary>
		public const int FONT_ID = (int)FontData.FontType.Game;

		protected static readonly Vector2 DROP_SHADOW_OFFSET = new Vector2( 1, 1 ) ;
		protected static readonly Color DROP_SHADOW_COLOR = new Color( 0, 0, 0 ) ;

		/// <summary>
		/// The colour constants are public so that other controls can share them, as
		/// AmmunitionTypeControl does.
		/// </summary>
		public static readonly Color TEXT_COLOR = new Color( 255, 255, 255 );
		public static readonly Color TEXT_COLOR_BLUE = new Color( 0, 206, 255 );
		public static readonly Color TEXT_COLOR_GREYED = new Color( 115, 115, 115 );
		public static readonly Color TEXT_COLOR_RED = new Color( 255, 0, 0 );
		public static readonly Color TEXT_COLOR_GREEN = new Color( 0, 255, 111 );
		public static readonly Color TEXT_COLOR_ORANGE = new Color( 255, 166, 0 );			
		public static readonly Color TEXT_COLOR_YELLOW = new Color( 253, 255, 166 );

		protected static readonly Vector2 WINDOW_TITLE_OFFSET = new Vector2( 16, 0 ) ;
		protected static readonly Vector2 ARROW_OFFSET = new Vector2( 70, -5 ) ;
		protected static readonly Vector2 CONFIRM_SELECTION_LIST_OFFSET = new Vector2( 48, 0 );

		protected static readonly Vector2 MAIN_WINDOW_MENU_SELECTION_OFFSET = new Vector2( 0, 16 );
		protected static readonly Vector2 MAIN_WINDOW_MENU_CURSOR_OFFSET = new Vector2( -13, 3 );

		/// <summary>
		/// Every sub-menu owns its own FSM; Init fills it through AddStates and Uninit tears it
		/// down.
		/// </summary>
		protected FSM					m_fsm					= new FSM() ;
		/// <summary>
		/// Null by default, and every method checks it, so a sub-menu without a GameMenu still
		/// ticks its FSM and renders button hints.
		/// </summary>
		protected GameMenu				m_menu					= null ;
		protected ButtonDisplay			m_buttonDisplay			= new ButtonDisplay() ;
		protected Player				m_player				= null ;
		protected SelectionMenuControl	m_confirmSelection		= null ;
		protected MenuTextureControl	m_confirmWnd			= null ;

		protected const String LIST_ARROW						= "Menu\\Generic\\ListArrow" ;
		protected const String MAIN_WINDOW_MENU_CURSOR			= "2d\\Animations\\Menu\\Cursor\\Cursor" ;
		private const String CONFIRM_WINDOW						= "ConfirmWindow" ;
		private const String CONFIRM_SELECTION					= "ConfirmSelection" ;
		
		protected MenuButtons ActiveButtons
		{
			get{ return m_buttonDisplay.ActiveButtons; }
			set{ m_buttonDisplay.ActiveButtons = value; }
		}

		#region Core Methods
		public override void Init()
		{
			base.Init();
			ContextManager contextManager = ContextManager.Singleton;

			// init ui state machine
			m_fsm.Init() ;
			// Runs after m_fsm.Init, so overrides can register states on a ready machine.
			AddStates() ;
			// Maps the shared buttons to localised labels; Back is labelled as help.
			m_buttonDisplay.SetLocID(MenuButtons.Confirm, LocID.mnuConfirm);
			m_buttonDisplay.SetLocID(MenuButtons.Cancel, LocID.mnuBack);
			m_buttonDisplay.SetLocID(MenuButtons.Back, LocID.mnuHelp);

			// init Menu
			if( m_menu != null )
			{
				m_menu.Init() ;

				// Both controls are looked up by name and can be null if the menu lacks them;
				// MoveConfirmDialog assumes they exist.
				m_confirmWnd = (MenuTextureControl)m_menu.GetGameObjectByName( CONFIRM_WINDOW );
				m_confirmSelection = (SelectionMenuControl)m_menu.GetGameObjectByName( CONFIRM_SELECTION );
				if( m_confirmSelection != null )
				{
					// Yes is added before No, so Yes is item 0 and No item 1 in the selection
					// list.
					TextSelectionItem confirmYes = new TextSelectionItem( LocID.mnuYes, 0, TEXT_COLOR, TEXT_COLOR, TEXT_COLOR );
					confirmYes.Case = TextCase.Uppercase;
					m_confirmSelection.Add( confirmYes );
					TextSelectionItem confirmNo = new TextSelectionItem( LocID.mnuNo, 0, TEXT_COLOR, TEXT_COLOR, TEXT_COLOR );
					confirmNo.Case = TextCase.Uppercase;
					m_confirmSelection.Add( confirmNo );
				}
			}
		}

		public virtual void Reset()
		{
			// init Menu
			if( m_menu != null)
			{
				m_menu.Reset();
				// Hides every object after the menu reset; subclasses show the ones they need.
				foreach( MenuObject menuObject in m_menu.ObjectList )
					menuObject.Visible = false ;
			}
		}

		protected void MoveConfirmDialog( Vector2 i_vNewPos )
		{
			// Keeps the selection's offset from the window. Example: window (100,50) and selection
			// (148,50), moved to (200,80), put the selection at (248,80).
			Vector2 vPosDelta = m_confirmSelection.Position2D - m_confirmWnd.Position2D;
			m_confirmWnd.Position2D = i_vNewPos;
			m_confirmSelection.Position2D = i_vNewPos + vPosDelta;
		}

		public virtual void Show(Player i_player)
		{
			m_player = i_player ;
			if( m_menu != null)
			{
				foreach( MenuObject menuObject in m_menu.ObjectList )
					menuObject.Visible = false ;

				// The controller is cast and assigned even when it is null; only the button-type
				// query is skipped for null.
				m_menu.Ctrl = (BaseController)i_player.Controller;
				if( i_player.Controller != null ) m_buttonDisplay.ButtonType = i_player.Controller.GetButtonType();
			}
		}

		public virtual void Close()
		{

		}

		/// <summary>
		/// Add states
		/// </summary>
		protected virtual void AddStates()
		{
			// nothing to do
		}

		/// <returns>Returns true if submenu can escape</returns>
		public virtual bool GoBack()
		{
			return false ;
		}

		public override void Uninit()
		{
			base.Uninit();

			m_fsm.Uninit() ;

			if( m_menu != null ) m_menu.Uninit();
		}

		public virtual void Tick( Player i_owner, float i_fDeltaTime )
		{
			// The FSM ticks even without an owner; menu ticks and input only run when i_owner is
			// non-null.
			m_fsm.Tick( i_fDeltaTime ) ;

			if( i_owner != null )
			{
				MainController pItemCtrl = i_owner.Controller;
				// The controller type is shifted down by SteamCtrl1 to get the Steam controller index
				// this action set applies to.
				if (pItemCtrl != null)
					InputManager.Singleton.SteamCtrlMgr.SetActionSet((int)pItemCtrl.GetControllerType() - (int)ParisInputType.SteamCtrl1, 1); // Steam actionset for UI HUD - set adjusted for controller ID

				if (m_menu != null)
				{
					m_menu.Tick(i_fDeltaTime);
				}

				if (pItemCtrl != null)
				{
					// The controller ticks before its JustPressed and Accept queries, so they see
					// this frame's input.
					pItemCtrl.Tick(i_fDeltaTime, true);
					
					// Set Button Type
					if (m_buttonDisplay != null)
					{
						m_buttonDisplay.ButtonType = pItemCtrl.GetButtonType();
					}

					// Up wins over Down, and Left over Right, in the same frame. A vertical and a
					// horizontal press can both fire.
					if (pItemCtrl.JustPressedUp())
					{
						PressedUp() ;
					}
					else if (pItemCtrl.JustPressedDown())
					{
						PressedDown() ;
					}

					if (pItemCtrl.JustPressedLeft())
					{
						PressedLeft() ;
					}
					else if (pItemCtrl.JustPressedRight())
					{
						PressedRight() ;
					}

					// Accept, Cancel and Help are exclusive, in that order. A sound plays only
					// when the hook reports it handled the press.
					if (pItemCtrl.Accept())
					{
						if (Accept()) AudioManager.Singleton.PlaySound((int)SndID.ConfirmButton);
					}
					else if (pItemCtrl.Cancel())
					{
						if (Cancel()) AudioManager.Singleton.PlaySound((int)SndID.CancelButton);
					}
					else if (pItemCtrl.Help())
					{
						Help();
					}
				}
			}
		}

		public virtual void Render()
		{
			Renderer rendererSingleton = Renderer.Singleton;

			if( m_menu != null ) m_menu.Render();
			// FSM state rendering follows the menu, and button hints are drawn last.
			m_fsm.Render();
			m_buttonDisplay.Render();
		}

		public virtual void RenderOverDrapes()
		{
		}

		protected virtual void PressedUp()
		{

		}

		protected virtual void PressedDown()
		{

		}

		protected virtual void PressedLeft()
		{

		}

		protected virtual void PressedRight()
		{

		}

		protected virtual bool Accept()
		{
			return false ;
		}

		protected virtual bool Cancel()
		{
			return false;
		}

		protected virtual void Help()
		{

		}

		#endregion
	}
}

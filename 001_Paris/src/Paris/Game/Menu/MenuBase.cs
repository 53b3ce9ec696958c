/*
 * Base class for menu screens. It holds an optional background texture, an optional GameMenu that
 * subclasses assign before Init, an FSM that subclasses fill through AddStates, and a
 * ButtonDisplay for the button prompts. Init binds to the first player's controller, initialises
 * the FSM and the menu, sets default prompt labels, and calls AddStates last. Each Tick advances
 * the FSM and the menu, then turns controller input into the virtual PressedUp/Down/Left/Right,
 * Accept and Cancel calls, playing a sound when Accept or Cancel returns true. Render draws the
 * background, the menu and the prompts, then restores the default pad type.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

using Paris.Engine;
using Paris.Engine.Audio;
using Paris.Engine.Context;
using Paris.Engine.Graphics;
using Paris.Engine.System;
using Paris.Engine.System.Achievements;
using Paris.Engine.System.Localisation;
using Paris.Engine.System.Networking;


using Paris.Game.HUD.SubMenu;
using Paris.Game.Controller;
using Paris.Game.Actor;
using Paris.Game.Menu.Control;
using Paris.Game.Data;

using Paris.System.FSM;

namespace Paris.Game.Menu
{
    public class MenuBase : Context
    {
        /// <summary>
        /// Stays null unless a subclass loads a menu, so every use in this class checks for null
        /// first.
        /// </summary>
        protected GameMenu m_menu = null;

        protected FSM m_fsm = new FSM();

        //===========
        // Controls
        //===========

        /// <summary>
        /// Button display at the bottom of the screen
        /// </summary>
        protected ButtonDisplay m_buttonDisplay = null;

        private Texture2D m_backgroundTxt = null;

        protected PlayerController m_controller = null;

        public MenuBase(MenuButtons i_activeButtons, string i_sBackground)
        {
            ContextManager contextManager = ContextManager.Singleton;

            // An empty path means the screen has no background texture.
            if (i_sBackground != "")
                m_backgroundTxt = contextManager.LoadContent<Texture2D>(i_sBackground, true);

            m_buttonDisplay = new ButtonDisplay();

            // Hardcoded
            m_buttonDisplay.ActiveButtons = i_activeButtons;
        }

        protected MenuButtons ActiveButtons
        {
            get { return m_buttonDisplay.ActiveButtons; }
            set { m_buttonDisplay.ActiveButtons = value; }
        }

        public override void Init()
        {
            base.Init();

            // With no players, m_controller stays null. Tick then reads no input, and Render never
            // changes the pad type.
            if (PlayerManager.Singleton.Players.Count > 0)
            {
                m_controller = (PlayerController)PlayerManager.Singleton.Players[0].Controller;
                m_buttonDisplay.ButtonType = m_controller.GetButtonType();
            }

            m_fsm.Init();

            if (m_menu != null)
            {
                m_menu.Init();
            }

            if (m_buttonDisplay != null)
            {
                // These defaults are set during base Init. A subclass that wants different labels
                // must set them after calling base.Init, as SoundTestMenu does for Confirm.
                m_buttonDisplay.SetLocID(MenuButtons.Confirm, Data.LocID.mnuConfirm);
                m_buttonDisplay.SetLocID(MenuButtons.Cancel, Data.LocID.mnuBack);
                m_buttonDisplay.SetLocID(MenuButtons.Back, Data.LocID.mnuHelp);
            }

            // AddStates runs after m_fsm.Init, so states are added to an initialised FSM.
            // Subclasses choose the starting state only after base.Init returns.
            AddStates();
        }

        public override void Reset()
        {
            base.Reset();

            if (m_menu != null)
            {
                m_menu.Reset();
            }
        }

        protected virtual void AddStates()
        {
        }

        public override void Uninit()
        {
            base.Uninit();

            m_fsm.Uninit();

            if (m_menu != null)
            {
                m_menu.Uninit();
            }
        }

        public override void Tick( float i_fDeltaTime )
        {
            base.Tick(i_fDeltaTime);

            m_fsm.Tick(i_fDeltaTime);

            if(m_menu != null)            
                m_menu.Tick(i_fDeltaTime);

            if (m_controller != null)
            {
                m_controller.Tick(i_fDeltaTime, true);

                Vector2 vMenuDirection = m_controller.GetMenuDirection(true);
                // Positive Y means up. The vertical and horizontal checks are separate, so a
                // diagonal fires both an up/down call and a left/right call in the same tick.
                if (vMenuDirection.Y > 0.0f)
                {
                    PressedUp();
                }
                else if (vMenuDirection.Y < 0.0f)
                {
                    PressedDown();
                }
                if (vMenuDirection.X < 0.0f)
                {
                    PressedLeft();
                }
                else if (vMenuDirection.X > 0.0f)
                {
                    PressedRight();
                }
                else if (m_controller.Accept())
                {
                    // A sound plays only when the override reports that it handled the input. The
                    // base versions return false, so they stay silent.
                    if (Accept(false))
                        AudioManager.Singleton.PlaySound((int)SndID.ConfirmButton);
                }
                else if (m_controller.Cancel())
                {
                    if (Cancel())
                        AudioManager.Singleton.PlaySound((int)SndID.CancelButton);
                }
            }
        }

        public override void Render()
        {
            base.Render();

            Renderer renderer = Renderer.Singleton;

            if (m_controller != null)
            {
                // The pad type follows the active controller while the menu draws, and is set back
                // to Xbox360 at the end of Render.
                renderer.ButtonRender.CurrentPadType = m_controller.GetButtonType();
                if (m_buttonDisplay != null)
                    m_buttonDisplay.ButtonType = m_controller.GetButtonType();
            }

            if (m_backgroundTxt != null)
                renderer.DrawTexture(m_backgroundTxt, Vector2.Zero, Vector2.Zero, Vector2.Zero, Vector2.Zero, Color.White);

            if(m_menu != null)
                m_menu.Render();

            bool bIsGroundPad = true;
            if (m_controller != null)
                               bIsGroundPad = ((int)m_controller.GetControllerType() >= 0 && (int)m_controller.GetControllerType() <= 3);
            if (m_buttonDisplay != null)
            m_buttonDisplay.Render();
            

            renderer.ButtonRender.CurrentPadType = GamePadButtonType.Xbox360;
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

        /// <summary>
        /// i_bMouseClick lets overrides treat mouse clicks differently; Tick always passes false.
        /// </summary>
        protected virtual bool Accept(bool i_bMouseClick)
        {
            return false;
        }

        protected virtual bool Cancel()
        {
            return false;
        }
    }
}

/*
 * Shows the loaded SaveWarning menu until six seconds pass or any input arrives, then switches to
 * the title screen. Init loads the menu before calling base Init, so MenuBase initialises it and
 * ticks it each frame.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

using Paris.Game.Controller;

using Paris.Engine;
using Paris.Engine.Types;
using Paris.Engine.Audio;
using Paris.Engine.Context;
using Paris.Engine.System.Achievements;
using Paris.Engine.Graphics;
using Paris.Game.Menu.Control;
using Paris.Game.Actor;
using Paris.System.Input;

namespace Paris.Game.Menu
{
    public class SaveWarningScreen : MenuBase
    {
        private const string GAME_MENU = "Menu\\Project\\SaveWarning";

        //===========
        // Controls
        //===========

        /// <summary>
        /// Local timer to limit the time spent on this view
        /// </summary>
        private float m_fLocalTimer = 6.0f;

        /// <summary>
        /// The save warning is ending and next level should be switched by now.
        /// </summary>
        private bool m_bDone = false;

        public SaveWarningScreen()
            :base(0, "")
        {}

        public override void Init()
        {
            ContextManager contextManager = ContextManager.Singleton;
            // The menu must be assigned before base.Init, because MenuBase.Init only initialises
            // m_menu when it is not null.
            m_menu = contextManager.LoadContent<GameMenu>(GAME_MENU);            

            base.Init();
        }

        /// <summary>
        /// Clears the done flag
        /// </summary>
        public override void Reset()
        {
            // Only the flag is cleared. base.Reset is not called, so the menu is not reset, and
            // the timer keeps its current value.
            m_bDone = false;
        }

        public override void Tick(float i_fDeltaTime)
        {
            base.Tick(i_fDeltaTime);

            m_fLocalTimer -= i_fDeltaTime;

            if (m_fLocalTimer <= 0.0f || InputManager.Singleton.SomeonePressedSomething())
            {
                m_bDone = true;
            }

            // The flag stays set, so SwitchToContext is called again on every tick until the
            // context changes.
            if (m_bDone)
            {
                ContextManager contextManager = ContextManager.Singleton;
                contextManager.SwitchToContext("2d\\Level\\Scene2d\\TitleScreen", 1.0f, Color.Black);
            }
        }
    }
}

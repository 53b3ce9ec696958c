/*
 * Shows full-screen how-to-play slides that the player pages through with left and right input or
 * by clicking two arrow zones, wrapping at both ends. The mouse cursor is shown while the screen
 * is open and hidden again on exit.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Paris.Engine.Context;
using Paris.Engine.Graphics;
using Paris.Game.Data;
using Paris.System.Input;
using Paris.Engine;
using Paris.Game.Menu.Control;
using NLog;

namespace Paris.Game.Menu
{
    public class HowToPlay : MenuBase
    {
        #region Constantes.
        /// <summary>
        /// This table has 20 entries, and that length sets the slide count.
        /// </summary>
        static readonly bool[] HOWTOPLAY_SLIDES_CONTROLLER = new bool[]
        { false, false, false, true, true, true, true, false, false, false, true, false, false, false, false, false, false, false, false, false };

        /// <summary>
        /// Screen-space click zones. Rectangle.Contains includes the left and top edges but not the
        /// right and bottom, so the left arrow covers x 168 to 175 and y 48 to 57.
        /// </summary>
        static readonly Rectangle HOWTOPLAY_LEFT_ARROW_ZONE     = new Rectangle( 168, 48, 8, 10 );
        static readonly Rectangle HOWTOPLAY_RIGHT_ARROW_ZONE    = new Rectangle( 206, 48, 8, 10 );
        #endregion

        #region Members
        Texture2D[] m_slides                                       = null;
        int         m_iCurrentSlide                                = 0;
        #endregion

        #region Properties
        #endregion

        #region Methods
        public HowToPlay()
            : base( MenuButtons.Cancel, "" )
        {
        }

        public override void Init()
        {
            base.Init();

            bool bUsesController = m_controller.GetControllerType() >= ParisInputType.Controller1 && m_controller.GetControllerType() <= ParisInputType.Controller4;

            // One slot per table entry; slide paging and its wrapping both use this length.
            m_slides = new Texture2D[HOWTOPLAY_SLIDES_CONTROLLER.Length];

            // The cursor is needed for the arrow clicks that Tick reads; Uninit hides it again.
            Renderer.Singleton.IsMouseVisible = true;
            m_iCurrentSlide = 0;
        }

        public override void Uninit()
        {
            base.Uninit();
            Renderer.Singleton.IsMouseVisible = false;
        }

        public override void Tick( float i_fDeltaTime )
        {
            base.Tick( i_fDeltaTime );

            // A click counts only when the button is released, and only while the cursor is shown.
            if ( Renderer.Singleton.IsMouseVisible )
            {
                if ( InputManager.Singleton.IsMouseLeftJustReleased() )
                {
                    Vector2 mousePos = InputManager.Singleton.GetMousePosition();
                    if ( HOWTOPLAY_LEFT_ARROW_ZONE.Contains( (int)mousePos.X, (int)mousePos.Y ) )
                    {
                        MoveLeft();
                    }
                    else if ( HOWTOPLAY_RIGHT_ARROW_ZONE.Contains( (int)mousePos.X, (int)mousePos.Y ) )
                    {
                        MoveRight();
                    }
                }
            }
        }

        public override void Render()
        {
            Renderer renderer = Renderer.Singleton;

            // The slide is drawn before base.Render, so the menu's own drawing goes on top.
            renderer.DrawTexture( m_slides[m_iCurrentSlide], Vector2.Zero, Vector2.Zero, Vector2.Zero, Vector2.Zero, Color.White );
            
            base.Render();
        }

        protected override bool Cancel()
        {
            return base.Cancel();
        }

        protected override void PressedLeft()
        {
            base.PressedLeft();
            MoveLeft();
        }

        /// <summary>
        /// Steps back, wrapping from the first slide to the last (index 19 of 20).
        /// </summary>
        private void MoveLeft()
        {
            m_iCurrentSlide--;
            if ( m_iCurrentSlide < 0 )
                m_iCurrentSlide = m_slides.Length - 1;
        }

        protected override void PressedRight()
        {
            base.PressedRight();
            MoveRight();
        }

        /// <summary>
        /// Steps forward, wrapping from the last slide back to 0.
        /// </summary>
        private void MoveRight()
        {
            m_iCurrentSlide++;
            if ( m_iCurrentSlide >= m_slides.Length )
                m_iCurrentSlide = 0;
        }

        #endregion
    }
}

/*
 * Base in-game HUD that subclasses extend with FSM states, drawing passes and a pause menu. Its
 * FSM is initialised in Init, filled by the AddStates override, then ticked and rendered each
 * frame. While the HUD is paused and has an owning controller, Tick moves the selection through
 * the three menu items with wrap-around. RenderPause draws those items, and ReturnFromPause tells
 * the caller when to leave the pause.
 */
using Paris.System.FSM;
using Paris.Engine.Controller;

namespace Paris.Engine.Scene.HUD
{
    public class GameHUD : ParisObject
    {
        #region Enumerations

        /// <summary>
        /// The order must match m_menuStrings, because RenderPause indexes that array by these
        /// values. MI_Count is the number of items, not an item itself.
        /// </summary>
        protected enum MenuItems
        {
            MI_Resume,
            MI_Restart,
            MI_Quit,

            MI_Count
        }
        #endregion

        protected FSM m_fsm = new FSM();

        private const string m_snd_menu_browse = "sfx_menu_browse";
        private const string m_snd_menu_close = "sfx_menu_pause_close";

        /// <summary>
        /// One label per MenuItems entry, in the same order.
        /// </summary>
        private string[] m_menuStrings = {
				 "Resume",
				 "Restart",
				 "Quit",
			     };

        protected bool m_bPaused = false;
        protected BaseController m_owner = null;
        protected int m_iSelectedItem;
        private bool m_bInitialized;

        public GameHUD() { }

        /// <summary>
        /// Setting either Paused or PauseOwner puts the selection back on Resume, so each pause
        /// opens on the first item.
        /// </summary>
        public virtual bool Paused { get { return m_bPaused; } set { m_bPaused = value; m_iSelectedItem = (int)MenuItems.MI_Resume; } }
        public BaseController PauseOwner { get { return m_owner; } set { m_iSelectedItem = (int)MenuItems.MI_Resume; m_owner = value; } }
        public virtual bool OnRightSide { get { return true; } }
        public virtual int Width { get { return 0; } }

        public bool Initialized { get { return m_bInitialized; } }

        public override void Init()
        {
            base.Init();
            m_bInitialized = true;
            m_iSelectedItem = (int)MenuItems.MI_Resume;
            // Set through the property, which resets the selection again.
            Paused = false;

            // AddStates runs only after the FSM's Init, so subclass states are added to an
            // initialised machine.
            m_fsm.Init();
            AddStates();
        }

        protected virtual void AddStates()
        {
        }

        public override void Uninit()
        {
            base.Uninit();
            m_fsm.Uninit();
            m_bInitialized = false;
        }

        public virtual void Load() { }

        public virtual void Reset() { }

        public virtual void Tick(float i_fDeltaTime)
        {
            // The FSM is ticked every frame, paused or not, before menu input is read.
            m_fsm.Tick(i_fDeltaTime);
            if (m_bPaused && m_owner != null)
            {
                if (m_owner.JustPressedUp())
                {
                    // Up from Resume (0) wraps to Quit (2), and Down from Quit wraps back to 0. If
                    // both are pressed in the same frame, Up wins.
                    if (--m_iSelectedItem < 0)
                    {
                        m_iSelectedItem = (int)MenuItems.MI_Count - 1;
                    }
                }
                else if (m_owner.JustPressedDown())
                {
                    if (++m_iSelectedItem > (int)MenuItems.MI_Count - 1)
                    {
                        m_iSelectedItem = 0;
                    }
                }
            }
        }

        public virtual void Render()
        {
            m_fsm.Render();
        }

        /// <summary>
        /// What the scene's HUD draws into each camera's picture, under that camera's own HUD.
        /// </summary>
        public virtual void RenderMainHUDForCamera()
        {
        }

        /// <summary>
        /// Drawn on the secondary view of a camera that has one; face to face, that view is seen
        /// by the player on the other side.
        /// </summary>
        public virtual void RenderSecondaryView(bool i_bFaceToFaceMode)
        {
        }

        public virtual void RenderOverDrapes()
        {
        }

        public virtual void RenderUnderGame()
        {
        }

        protected virtual void RenderPause(int i_fontType, Microsoft.Xna.Framework.Vector2 i_vPos, float i_fDimScreen)
        {
            Graphics.Renderer renderer = Engine.Graphics.Renderer.Singleton;

            Microsoft.Xna.Framework.Vector2 pos = i_vPos;

            Microsoft.Xna.Framework.Color col = Microsoft.Xna.Framework.Color.Black;
            // The dim factor becomes the alpha: 0.5 gives 128 and 0.25 gives 64.
            col.A = (byte)(256.0f * i_fDimScreen);

            // The full-screen box is drawn first, so the dimming lies beneath the menu.
            renderer.DrawBox(new Microsoft.Xna.Framework.Rectangle(0, 0, (int)renderer.ScreenSize.X, (int)renderer.ScreenSize.Y), col);

            // A 60x12 grey box sits behind the PAUSED title. Each menu row below it is 12 pixels
            // lower than the one before.
            renderer.DrawBox(new Microsoft.Xna.Framework.Rectangle((int)pos.X, (int)pos.Y, 60, 12), Microsoft.Xna.Framework.Color.Gray);

            renderer.DrawText(i_fontType, pos, "PAUSED", Microsoft.Xna.Framework.Color.Aqua);

            pos.Y += 12;

            for (int i = 0; i < (int)MenuItems.MI_Count; i++)
            {
                Microsoft.Xna.Framework.Color normalColor = Microsoft.Xna.Framework.Color.White;

                if (i == m_iSelectedItem)
                {
                    normalColor = Microsoft.Xna.Framework.Color.Red;
                }

                renderer.DrawText(i_fontType, pos, m_menuStrings[i], normalColor);

                pos.Y += 12;
            }
        }

        public virtual bool ReturnFromPause()
        {
            // Cancel on the owner ends the pause even while Paused is still true. With no owner,
            // only Paused decides.
            if (m_owner != null && m_owner.Cancel())
            {
                return true;
            }

            return !Paused;
        }
    }
}

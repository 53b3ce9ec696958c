/*
 * Shows a Gun inside a menu. The gun is created with a null argument and initialised and reset
 * once when the control is built. After that it is ticked with the control and drawn at the
 * control's position.
 */
using Microsoft.Xna.Framework;
using Paris.Engine;
using Paris.Engine.Context;
using Paris.Engine.Graphics;
using Paris.Engine.Scene;
using Paris.Game.Actor.Objects;

namespace Paris.Game.Menu.Control
{
    public class GunControl : MenuObject
    {
        #region members
        Gun m_gun = new Gun(null);
        #endregion

        #region constructor

        public GunControl() : base() {
            m_gun.Init();
            m_gun.Reset();
        }

        #endregion

        public Gun Gun { get { return m_gun; } }
        #region methods

        public override void Tick(float i_fDeltaTime)
        {
            base.Tick(i_fDeltaTime);
            m_gun.Tick(i_fDeltaTime);
        }


        public override Microsoft.Xna.Framework.Rectangle GetSelectionZone()
        {
            // The gun's own zone is relative to it, so it is shifted by the control's X and Y.
            Microsoft.Xna.Framework.Rectangle rect = m_gun.GetSelectionZone();
            rect.X += (int)((GameObject2d)this).Position.X;
            rect.Y += (int)((GameObject2d)this).Position.Y;
            return rect;
        }

        public override void Render()
        {
            base.Render();
            Renderer render = Renderer.Singleton;
            if (Scene2d.Active != null)
            {
                // With an active scene, the open batch is closed and reopened with BackToFront
                // sorting, so the gun's draws are ordered by the render priority passed below. It
                // is then reopened with Deferred for whatever is drawn afterwards. Without a
                // scene, the gun draws into whatever batch is already open.
                render.End();
                render.Begin(false, Microsoft.Xna.Framework.Vector2.Zero, Microsoft.Xna.Framework.Graphics.SpriteSortMode.BackToFront,
                    Scene2d.Active.CurrentCamera.RenderViewport, 1.0f);
            }
            m_gun.Render(((GameObject2d)this).Position, Microsoft.Xna.Framework.Vector3.Zero, false, 0.0f, this.GetRenderPriority());
            if (Scene2d.Active != null)
            {
                render.End();
                render.Begin(false, Microsoft.Xna.Framework.Vector2.Zero, Microsoft.Xna.Framework.Graphics.SpriteSortMode.Deferred,
                    Scene2d.Active.CurrentCamera.RenderViewport, 1.0f);
            }
        }

        #endregion
    }
}

/*
 * Draws a PNG texture as a menu element. Assigning Path loads the texture through the content
 * manager. Render draws it at Position2D, flipped vertically when VerticalFlip is set, then runs
 * the base render. GetSelectionZone uses the texture's size, or 10 by 10 while none is loaded, and
 * RenderEditor outlines that zone in purple when no texture is loaded.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Paris.Engine.Graphics;

namespace Paris.Engine.Menu.Control
{
    public class MenuTextureControl : MenuObject
    {
        [FilePath("", "PNG (.png)|*.png"),
          GameObjectAttributes(GameObjectAttributes.PropertyScope.Instance),
          global::System.ComponentModel.Category("Instance"),
          global::System.ComponentModel.Description("Texture file path")]
        public string Path
        {
            get
            {
                return m_sPath;
            }
            set
            {
                m_sPath = value;
                // Only a non-empty path triggers a load; assigning an empty string leaves
                // m_texture as it was.
                if( m_sPath != "" )
                    m_texture = Context.ContextManager.Singleton.LoadContent<Texture2D>( m_sPath );
            }
        }
        private string m_sPath = "";

        Texture2D m_texture;

        bool m_bVerticalFlip;
        [global::System.ComponentModel.Category("Instance"),
          GameObjectAttributes(GameObjectAttributes.PropertyScope.Instance),
          global::System.ComponentModel.Description("Flip texture vertically")]
        public bool VerticalFlip
        {
            get
            {
                return m_bVerticalFlip;
            }
            set
            {
                m_bVerticalFlip = value;
            }
        }

        public override Rectangle GetSelectionZone()
        {
            // Position is truncated to int: at (12.7, 40.2) a 64x32 texture gives Rectangle(12,
            // 40, 64, 32), and with no texture the result is (12, 40, 10, 10).
            return new Rectangle((int)Position.X, (int)Position.Y, m_texture == null ? 10 : m_texture.Width, m_texture == null ? 10 : m_texture.Height);
        }
        
        


        public override void Render()
        {
            // Nothing is drawn until a texture is loaded, but base.Render still runs in both
            // cases.
            if (m_texture != null)
                Graphics.Renderer.Singleton.DrawTexture(m_texture, Vector2.Zero, Vector2.Zero, Position2D, Vector2.Zero, 0, Vector2.Zero, VerticalFlip ? SpriteEffects.FlipVertically : SpriteEffects.None, Color.White, 1f);

            base.Render();
        }

        public override void RenderEditor()
        {
            if (m_texture == null)
            {
                // The placeholder box keeps a control without a texture visible and selectable in
                // the editor, using the same 10 by 10 zone.
                Paris.Engine.Graphics.Renderer.Singleton.DrawBox(GetSelectionZone(), Color.Purple);
            }
            base.RenderEditor();
        }
    }
}

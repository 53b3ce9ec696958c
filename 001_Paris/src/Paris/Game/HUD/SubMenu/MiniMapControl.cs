/*
 * Draws a scrolling minimap window for the active playfield. Init loads the playfield's minimap
 * texture, using the first override whose Minimap string appears in the playfield path, and
 * computes how many texture pixels match one world unit. Show centres the view on a player through
 * the MiniMapPos setter, which clamps the view to the texture or centres a texture smaller than
 * the window. Render draws that part of the texture and then lets the scene draw onto it with a
 * shifted renderer offset.
 */
using Paris.Engine;
using Paris.Engine.Context;
using Paris.Engine.Graphics;
using Paris.Engine.Scene;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System.ComponentModel;

namespace Paris.Game.HUD.SubMenu
{
    public class MiniMapControl : MenuObject
    {
        /// <summary>
        /// Defaults to a 224 by 144 window; it can be overridden per instance through the
        /// attributed MapSize property.
        /// </summary>
        private Vector2 m_vMapSize = new Vector2(224, 144);
        private Vector2 m_minimapPos = Vector2.Zero;
        private Vector2 m_minimapOffset = Vector2.Zero;
        private Texture2D m_minimap = null;
        private float m_fMapRatio = 1;

        [GameObjectAttributes(GameObjectAttributes.PropertyScope.Instance)]
        [Category("Instance")]
        [Description("Size of the minimap menu control.")]
        public Vector2 MapSize { get { return m_vMapSize; } set { m_vMapSize = value; } }
        public Vector2 MiniMapPos
        {
            get { return m_minimapPos; }
            // Clamping applies only after a texture is loaded. With a texture 300 wide and
            // MapSize.X 224, an X of -10 becomes 0 and an X of 100 becomes 76. With a texture 200
            // wide, X becomes 0 and the offset becomes 12, which centres the image.
            set
            {
                m_minimapPos = value;
                if (m_minimap != null)
                {
                    m_minimapOffset = Vector2.Zero;
                    if (MapSize.X > (float)m_minimap.Width)
                    {
                        m_minimapPos.X = 0;
                        m_minimapOffset.X = (MapSize.X - (float)m_minimap.Width) * 0.5f;
                    }
                    else if (m_minimapPos.X < 0)
                        m_minimapPos.X = 0;
                    else if (m_minimapPos.X > m_minimap.Width - MapSize.X)
                        m_minimapPos.X = m_minimap.Width - MapSize.X;
                    if (MapSize.Y > (float)m_minimap.Height)
                    {
                        m_minimapPos.Y = 0;
                        m_minimapOffset.Y = (MapSize.Y - (float)m_minimap.Height) * 0.5f;
                    }
                    else if (m_minimapPos.Y < 0)
                        m_minimapPos.Y = 0;
                    else if (m_minimapPos.Y > m_minimap.Height - MapSize.Y)
                        m_minimapPos.Y = m_minimap.Height - MapSize.Y;
                }
            }
        }

        public override void Init()
        {
            base.Init();
            if (Scene2d.Active != null && Scene2d.Active.Playfield.HasMiniMap)
            {
                foreach (MinimapOverride mO in Scene2d.MinimapOverride)
                {
                    // The null check means only the first matching override loads a texture.
                    if(m_minimap == null && Scene2d.Active.PlayfieldPath.Contains(mO.Minimap))
                    {
                        m_minimap = ContextManager.Singleton.LoadContent<Texture2D>(Scene2d.Active.PlayfieldPath + mO.Override + "MM");
                    }
                }

                if (m_minimap == null)
                    m_minimap = ContextManager.Singleton.LoadContent<Texture2D>(Scene2d.Active.PlayfieldPath + "MM");

                // Ratio of texture width to playfield width in world units. For example, a
                // 512-pixel texture over 128 tiles of scale 16 (2048 units) gives 0.25.
                m_fMapRatio = (float)m_minimap.Width / (Scene2d.Active.Playfield.CollisionLayer.Size.X * Scene2d.Active.Playfield.CollisionLayer.TileScale);
            }
        }

        public override Rectangle GetSelectionZone()
        {
            return new Rectangle((int)Position.X, (int)Position.Y, (int)MapSize.X, (int)MapSize.Y);
        }
        public override void Tick(float i_fDeltaTime)
        {
            base.Tick(i_fDeltaTime);
        }

        public void Show(Game.Actor.Player i_player)
        {
            if (i_player == null)
                return;

            Vector2 halfScreen = MapSize * 0.5f;
            // The player's world position is scaled into texture pixels, and half the window is
            // subtracted to centre it; the setter then clamps at the map edges.
            MiniMapPos = (i_player.Position2D * m_fMapRatio) - halfScreen;
        }

        public override void Render()
        {
            base.Render();

            RenderMap();
        }

        private void RenderMap()
        {
            if (m_minimap != null)
            {
                Renderer renderer = Renderer.Singleton;

                // The source and destination sizes are equal, so the texture is drawn at 1:1 pixel
                // scale. Both shrink by twice the offset when the texture is smaller than the
                // window.
                renderer.DrawTexture(m_minimap, m_minimapPos, MapSize - (m_minimapOffset * 2.0f), Position2D + m_minimapOffset, MapSize - (m_minimapOffset * 2.0f), Color.White);

                // The bounds are two pixels larger than the visible area on each axis and are
                // given to the scene in texture coordinates.
                Rectangle minimapBounds = new Rectangle((int)m_minimapPos.X, (int)m_minimapPos.Y, (int)(MapSize.X - (m_minimapOffset.X * 2)) + 2, (int)(MapSize.Y - (m_minimapOffset.Y * 2)) + 2);

                Vector2 oldOffset = renderer.Offset;
                // This offset maps texture coordinates onto the window's screen position, and the
                // previous offset is restored afterwards so later drawing is unaffected.
                renderer.Offset = Position2D + m_minimapOffset - m_minimapPos;
                if (Scene2d.Active != null)
                    Scene2d.Active.RenderMinimap(minimapBounds, m_fMapRatio);
                renderer.Offset = oldOffset;
            }
        }
    }
}

/*
 * Fills a rectangle of the collision tile layer with one tile id when the object is reset during
 * play, and previews that fill in the editor when the object is selected. Zone is stored relative
 * to the object, and both PlaceTiles and RenderEditor shift it by Position before converting its
 * corners to tile coordinates. Both do nothing without a collision layer or when TileType is not
 * above TileIds.Empty. PlaceTiles writes TileType while the object is Active and TileIds.Empty
 * otherwise.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System.ComponentModel;

using System.Xml.Serialization;
using Paris.Engine.Scene;
using Paris.Engine.Graphics;
using Paris.Engine.Graphics.Playfield;
using Paris.Engine.Physic;
using Paris.Engine.Graphics.Animations;
using Paris.Engine.System.Networking.Packets;
using Paris.Engine.System.Networking;

namespace Paris.Engine.GameObject
{
    public class AddTileObject : GameObject2d
    {
        [Description("Zone to fill with tiles")]
        [Category("Instance")]
        [GameObjectAttributes(GameObjectAttributes.PropertyScope.Instance)]
        public Rectangle Zone
        {
            get { return m_zone; }
            set { m_zone = value; }
        }
        [Category("Instance")]
        [Description("Type of tile to fill in.")]
        [GameObjectAttributes(GameObjectAttributes.PropertyScope.Instance)]
        public TileIds TileType
        {
            get { return m_tileID; }
            set { m_tileID = value; }
        }
        // Set up your game data, called when your game is starting or restarting
        public override void Reset()
        {
            base.Reset();

            // In editor mode Reset leaves the collision map untouched; RenderEditor only draws a
            // preview.
            if (!Context.ContextManager.Singleton.EditorMode)
            {
                PlaceTiles();
            }
        }

        private void PlaceTiles()
        {
            TileLayer pTileLayer = Scene2d.Active.Playfield.CollisionLayer;

            // Only tile ids ordered above Empty are placed, so choosing Empty disables the object
            // entirely.
            if (pTileLayer != null && TileType > TileIds.Empty)
            {
                // Adjust coordinate to zone
                Rectangle zone = m_zone;

                // Converts the relative zone to world space, e.g. Zone (0, 0, 64, 32) on an object
                // at (100, 200) covers (100, 200) to (164, 232).
                zone.X += (int)Position.X;
                zone.Y += (int)Position.Y;

                // Get square tile coordinates
                Vector2 vTopLeftTile = pTileLayer.ConvertCoordToTile(new Vector2(zone.Left, zone.Top), Vector2.Zero, false);
                // Both loops use "< corner + 1", so the tile holding the bottom-right corner is
                // filled as well as the top-left one.
                Vector2 vBottomRightTile = pTileLayer.ConvertCoordToTile(new Vector2(zone.Right, zone.Bottom), Vector2.Zero, false);

                // Put tile in ze zone.
                for (int x = (int)vTopLeftTile.X; x < (vBottomRightTile.X + 1.0f); ++x)
                {
                    for (int y = (int)vTopLeftTile.Y; y < (vBottomRightTile.Y + 1.0f); ++y)
                    {
                        // An inactive object writes Empty over the same cells. The map is indexed
                        // column first, as TileMap[x][y].
                        pTileLayer.TileMap[x][y].tileId = (Active ? (int)TileType : (int)TileIds.Empty);
                    }
                }
            }
        }

        public override void RenderEditor()
        {
            base.RenderEditor();

            // Nothing is drawn with the default empty zone or while the object is not selected.
            if (Selected && !m_zone.IsEmpty)
            {
                Renderer pRenderer = Renderer.Singleton;

                // Draw zone
                Rectangle zone = m_zone;
                zone.X += (int)Position.X;
                zone.Y += (int)Position.Y;
                // The outline is the exact world-space zone; the tile preview below snaps to the
                // tile grid.
                pRenderer.DrawRectangle(zone, Color.Purple);

                TileLayer pTileLayer = Scene2d.Active.Playfield.CollisionLayer;

                if (pTileLayer != null && TileType > TileIds.Empty)
                {
                    Vector2 vTopLeftTile = pTileLayer.ConvertCoordToTile(new Vector2(zone.Left, zone.Top), Vector2.Zero, false);
                    Vector2 vBottomRightTile = pTileLayer.ConvertCoordToTile(new Vector2(zone.Right, zone.Bottom), Vector2.Zero, false);

                    // Source rectangle of the chosen tile inside the tileset texture, reused for
                    // every preview cell.
                    Rectangle texRect = pTileLayer.GetTileRect((int)TileType);
                    // Loops over the same inclusive tile span as PlaceTiles but counts from zero,
                    // so the destination is (top-left tile + offset) * TileScale.
                    for (int x = 0; x < (vBottomRightTile.X - vTopLeftTile.X + 1.0f); ++x)
                    {
                        for (int y = 0; y < (vBottomRightTile.Y - vTopLeftTile.Y + 1.0f); ++y)
                        {
                            pRenderer.DrawTexture(
                                       // Texture to render
                                       pTileLayer.Tileset,
                                       // Source
                                       new Vector2(texRect.X, texRect.Y),
                                       new Vector2(texRect.Width, texRect.Height),
                                       // Destination
                                       new Vector2((vTopLeftTile.X + x) * pTileLayer.TileScale, (vTopLeftTile.Y + y) * pTileLayer.TileScale),
                                       new Vector2(pTileLayer.TileScale, pTileLayer.TileScale),
                                       Color.White);
                        }
                    }
                }
            }
        }

        public override string GetEditorTexture()
        {
            // Icon used for this object in the editor.
            return @"Editor\Objects\AddTileObject";
        }

        private Rectangle m_zone = Rectangle.Empty;
        /// <summary>
        /// New objects fill with solid tiles until another type is chosen.
        /// </summary>
        private TileIds m_tileID = TileIds.Solid;
    }
}

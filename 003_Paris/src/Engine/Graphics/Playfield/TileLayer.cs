using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Newtonsoft.Json;
using Paris.Engine.Context;
using Paris.Engine.Physic;
using Paris.Engine.Scene;
using Paris.Game.Data;

namespace Paris.Engine.Graphics.Playfield
{
    /// <summary>
    /// A grid of tiles drawn from one tileset texture. The first layer of a playfield is its
    /// collision layer: there the tile ids are collision types (see Tile.Mask). TileMap is
    /// indexed [x][y].
    /// </summary>
    public class TileLayer : Layer
    {
        /// <summary>
        /// Which tile edges a rectangle snaps to: Floor snaps its top and bottom, VerticalWall
        /// its left and right.
        /// </summary>
        public enum SnapMode
        {
            Floor,
            VerticalWall,
        }

        /// <summary>
        /// One animated tile strip: tiles from FirstTile to FirstTile + Width - 1 are drawn
        /// Width tiles further each frame, for TileCount / Width frames, each lasting
        /// FrameDuration seconds.
        /// </summary>
        public class TileAnimInfo
        {
            private float m_fTimer;
            private int m_iCurrentFrame;

            public TileAnimInfo(float i_fFrameDuration, int i_iFirstTile, int i_iTileCount)
                : this(i_fFrameDuration, i_iFirstTile, i_iTileCount, 1)
            {
            }

            public TileAnimInfo(float i_fFrameDuration, int i_iFirstTile, int i_iTileCount, int i_iWidth)
            {
                FrameDuration = i_fFrameDuration;
                FirstTile = i_iFirstTile;
                TileCount = i_iTileCount;
                Width = i_iWidth;
            }

            public float FrameDuration { get; private set; }
            public int FirstTile { get; private set; }
            public int TileCount { get; private set; }
            public int Width { get; private set; }

            public int FrameCount { get { return Math.Max(1, TileCount / Width); } }

            public int CurrentFrame { get { return m_iCurrentFrame; } }

            /// <summary>
            /// True when the tile id is one of the strip's first-frame tiles.
            /// </summary>
            public bool Contains(int i_iTileId)
            {
                return i_iTileId >= FirstTile && i_iTileId < FirstTile + Width;
            }

            /// <summary>
            /// The id to draw for a first-frame tile at the current frame.
            /// </summary>
            public int GetCurrentTile(int i_iTileId)
            {
                return i_iTileId + m_iCurrentFrame * Width;
            }

            public void Reset()
            {
                m_fTimer = 0;
                m_iCurrentFrame = 0;
            }

            public void Tick(float i_fDeltaTime)
            {
                if (FrameDuration <= 0)
                {
                    return;
                }

                m_fTimer += i_fDeltaTime;
                while (m_fTimer >= FrameDuration)
                {
                    m_fTimer -= FrameDuration;
                    m_iCurrentFrame = (m_iCurrentFrame + 1) % FrameCount;
                }
            }
        }

        public const int DEFAULT_TILE_SIZE = 16;
        private const int NEW_LAYER_WIDTH = 64;
        private const int NEW_LAYER_HEIGHT = 32;

        private Tile[][] m_tileMap = new Tile[0][];
        private string m_sTilesetFilename = "";
        private Texture2D m_tileset;
        private int m_iTileSize = DEFAULT_TILE_SIZE;
        private int m_iTileScale = DEFAULT_TILE_SIZE;
        private TilesetAnims m_animationGroup = TilesetAnims.Count;
        private int m_iTileAnimationID = -1;
        /// <summary>
        /// Animated cells, keyed (x << 16) + y like TileMap's index.
        /// </summary>
        private Dictionary<int, TileAnimInfo> m_tileAnimPos = new Dictionary<int, TileAnimInfo>();

        public TileLayer()
        {
        }

        /// <summary>
        /// A new layer (i_bNew) starts with an empty map of a default size.
        /// </summary>
        public TileLayer(bool i_bNew)
        {
            if (i_bNew)
            {
                m_tileMap = new Tile[NEW_LAYER_WIDTH][];
                for (int x = 0; x < NEW_LAYER_WIDTH; ++x)
                {
                    m_tileMap[x] = new Tile[NEW_LAYER_HEIGHT];
                }
            }
        }

        [global::System.ComponentModel.Category("General")]
        public string TilesetFilename
        {
            get { return m_sTilesetFilename; }
            set { m_sTilesetFilename = value; }
        }

        /// <summary>
        /// Size in pixels of one tile in the tileset texture.
        /// </summary>
        [global::System.ComponentModel.Category("General")]
        public int TileSize
        {
            get { return m_iTileSize; }
            set { m_iTileSize = value; }
        }

        /// <summary>
        /// Size in world units of one tile on the map.
        /// </summary>
        [global::System.ComponentModel.Category("General")]
        public int TileScale
        {
            get { return m_iTileScale; }
            set { m_iTileScale = value; }
        }

        [global::System.ComponentModel.Category("General")]
        public TilesetAnims AnimationGroup
        {
            get { return m_animationGroup; }
            set { m_animationGroup = value; }
        }

        [global::System.ComponentModel.Browsable(false), XmlIgnore, JsonIgnore]
        public int TileAnimationID
        {
            get { return m_iTileAnimationID; }
            set { m_iTileAnimationID = value; }
        }

        [global::System.ComponentModel.Browsable(false), XmlIgnore, JsonIgnore]
        public Texture2D Tileset
        {
            get { return m_tileset; }
        }

        [global::System.ComponentModel.Browsable(false), XmlIgnore, JsonIgnore]
        public Tile[][] TileMap
        {
            get { return m_tileMap; }
            set { m_tileMap = value; }
        }

        /// <summary>
        /// The map as saved: one list of tiles per column, each column written by TilesConverter.
        /// </summary>
        [global::System.ComponentModel.Browsable(false)]
        [JsonProperty(ObjectCreationHandling = ObjectCreationHandling.Replace)]
        public List<List<Tile>> Tiles
        {
            get { return m_tileMap.Select(column => column.ToList()).ToList(); }
            set { m_tileMap = value.Select(column => column.ToArray()).ToArray(); }
        }

        [global::System.ComponentModel.Browsable(false), XmlIgnore, JsonIgnore]
        public int Width
        {
            get { return m_tileMap.Length; }
        }

        [global::System.ComponentModel.Browsable(false), XmlIgnore, JsonIgnore]
        public int Height
        {
            get { return m_tileMap.Length > 0 ? m_tileMap[0].Length : 0; }
        }

        /// <summary>
        /// Map size in tiles.
        /// </summary>
        [global::System.ComponentModel.Browsable(false), XmlIgnore, JsonIgnore]
        public Vector2 Size
        {
            get { return new Vector2(Width, Height); }
        }

        public override void Load()
        {
            base.Load();

            if (!string.IsNullOrEmpty(m_sTilesetFilename))
            {
                m_tileset = ContextManager.Singleton.LoadContent<Texture2D>(m_sTilesetFilename);
            }
        }

        public override void Uninit()
        {
            base.Uninit();
            m_tileAnimPos.Clear();
        }

        #region Coordinates

        public Vector2 ConvertCoordToTile(Vector2 i_vPos)
        {
            return ConvertCoordToTile(i_vPos, Vector2.Zero, false);
        }

        /// <summary>
        /// The tile holding the world position (minus the layer offset). With i_bClamp the result
        /// is kept inside the map.
        /// </summary>
        public Vector2 ConvertCoordToTile(Vector2 i_vPos, Vector2 i_vOffset, bool i_bClamp)
        {
            Vector2 tile = new Vector2((float)Math.Floor((i_vPos.X - i_vOffset.X) / m_iTileScale),
                                       (float)Math.Floor((i_vPos.Y - i_vOffset.Y) / m_iTileScale));

            if (i_bClamp)
            {
                tile.X = MathHelper.Clamp(tile.X, 0, Math.Max(0, Width - 1));
                tile.Y = MathHelper.Clamp(tile.Y, 0, Math.Max(0, Height - 1));
            }

            return tile;
        }

        public Vector2 ConvertTileToCoord(Vector2 i_vTile)
        {
            return ConvertTileToCoord(i_vTile, Vector2.Zero, false);
        }

        /// <summary>
        /// World position of the tile's top left corner (plus the layer offset), or of its centre
        /// with i_bCenter.
        /// </summary>
        public Vector2 ConvertTileToCoord(Vector2 i_vTile, Vector2 i_vOffset, bool i_bCenter)
        {
            Vector2 coord = i_vTile * m_iTileScale + i_vOffset;

            if (i_bCenter)
            {
                coord += new Vector2(m_iTileScale / 2f, m_iTileScale / 2f);
            }

            return coord;
        }

        /// <summary>
        /// World bounds of a tile; a half tile only fills the lower half of its cell.
        /// </summary>
        public Rectangle GetTileBounds(int i_x, int i_y)
        {
            Rectangle bounds = new Rectangle(i_x * m_iTileScale, i_y * m_iTileScale, m_iTileScale, m_iTileScale);

            if (m_tileMap[i_x][i_y].Mask.HasSome(PlayfieldMask.HALF_TILE))
            {
                bounds.Y += m_iTileScale / 2;
                bounds.Height = m_iTileScale - m_iTileScale / 2;
            }

            return bounds;
        }

        /// <summary>
        /// Source rectangle of a tile id in the tileset texture, row by row.
        /// </summary>
        public Rectangle GetTileRect(int i_iTileId)
        {
            int tilesPerRow = (m_tileset != null) ? Math.Max(1, m_tileset.Width / m_iTileSize) : 1;
            return new Rectangle((i_iTileId % tilesPerRow) * m_iTileSize, (i_iTileId / tilesPerRow) * m_iTileSize, m_iTileSize, m_iTileSize);
        }

        /// <summary>
        /// Snaps every edge of a rectangle given relative to i_vPos to the nearest tile edge; the
        /// result is relative to i_vPos again.
        /// </summary>
        public static Rectangle SnapRectToTile(Vector3 i_vPos, Rectangle i_rect)
        {
            return SnapRectToTile(i_vPos, i_rect, SnapMode.Floor, SnapMode.VerticalWall);
        }

        public static Rectangle SnapRectToTile(Vector3 i_vPos, Rectangle i_rect, SnapMode i_firstMode, SnapMode i_secondMode)
        {
            int tileScale = DEFAULT_TILE_SIZE;
            if (Scene2d.Active != null && Scene2d.Active.Playfield != null && Scene2d.Active.Playfield.LayerList.Count > 0)
            {
                tileScale = Scene2d.Active.Playfield.CollisionLayer.TileScale;
            }

            float left = i_vPos.X + i_rect.Left;
            float right = i_vPos.X + i_rect.Right;
            float top = i_vPos.Y + i_rect.Top;
            float bottom = i_vPos.Y + i_rect.Bottom;

            if (i_firstMode == SnapMode.Floor || i_secondMode == SnapMode.Floor)
            {
                top = SnapToGrid(top, tileScale);
                bottom = SnapToGrid(bottom, tileScale);
            }

            if (i_firstMode == SnapMode.VerticalWall || i_secondMode == SnapMode.VerticalWall)
            {
                left = SnapToGrid(left, tileScale);
                right = SnapToGrid(right, tileScale);
            }

            return new Rectangle((int)(left - i_vPos.X), (int)(top - i_vPos.Y), (int)(right - left), (int)(bottom - top));
        }

        private static float SnapToGrid(float i_fValue, int i_iTileScale)
        {
            return (float)Math.Round(i_fValue / i_iTileScale) * i_iTileScale;
        }

        #endregion

        #region Tiles

        /// <summary>
        /// The tile range a world rectangle covers, clamped to the map.
        /// </summary>
        private void GetTileRange(Rectangle i_rect, out int o_minX, out int o_minY, out int o_maxX, out int o_maxY)
        {
            o_minX = Math.Max(0, (int)Math.Floor((float)i_rect.Left / m_iTileScale));
            o_minY = Math.Max(0, (int)Math.Floor((float)i_rect.Top / m_iTileScale));
            o_maxX = Math.Min(Width - 1, (int)Math.Ceiling((float)i_rect.Right / m_iTileScale) - 1);
            o_maxY = Math.Min(Height - 1, (int)Math.Ceiling((float)i_rect.Bottom / m_iTileScale) - 1);
        }

        /// <summary>
        /// Writes a tile id in every cell the world rectangle covers.
        /// </summary>
        public void SetTilesId(Rectangle i_rect, int i_iTileId)
        {
            int minX, minY, maxX, maxY;
            GetTileRange(i_rect, out minX, out minY, out maxX, out maxY);

            for (int x = minX; x <= maxX; ++x)
            {
                for (int y = minY; y <= maxY; ++y)
                {
                    m_tileMap[x][y].tileId = i_iTileId;
                }
            }
        }

        /// <summary>
        /// True when a cell the world rectangle covers holds a tile sharing a bit with the mask.
        /// </summary>
        public bool HasCollidableTileOfType(PlayfieldMask i_mask, Rectangle i_rect)
        {
            int minX, minY, maxX, maxY;
            GetTileRange(i_rect, out minX, out minY, out maxX, out maxY);

            for (int x = minX; x <= maxX; ++x)
            {
                for (int y = minY; y <= maxY; ++y)
                {
                    if (m_tileMap[x][y].CollidableWithTile(i_mask) && GetTileBounds(x, y).Intersects(i_rect))
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Walks the ray a quarter tile at a time and stops on the first tile of the ray's mask.
        /// Fall-through tiles only stop a ray going down, and none with IgnoreFallThru.
        /// </summary>
        public bool RayCast(RayCastInfo i_ray, out Vector2 i_vIntersection)
        {
            Vector2 delta = i_ray.End - i_ray.Start;
            float length = delta.Length();
            float step = Math.Max(1f, m_iTileScale / 4f);
            int steps = (int)Math.Ceiling(length / step);

            for (int i = 0; i <= steps; ++i)
            {
                Vector2 point = (steps == 0) ? i_ray.Start : i_ray.Start + delta * ((float)i / steps);
                int x = (int)Math.Floor(point.X / m_iTileScale);
                int y = (int)Math.Floor(point.Y / m_iTileScale);

                if (x < 0 || y < 0 || x >= Width || y >= Height)
                {
                    continue;
                }

                Tile tile = m_tileMap[x][y];
                if (!tile.CollidableWithTile(i_ray.TileMask))
                {
                    continue;
                }

                if (tile.Mask.HasSome(PlayfieldMask.FALLTHRU) && (i_ray.IgnoreFallThru || delta.Y <= 0))
                {
                    continue;
                }

                if (GetTileBounds(x, y).Contains((int)point.X, (int)point.Y))
                {
                    i_vIntersection = point;
                    return true;
                }
            }

            i_vIntersection = i_ray.End;
            return false;
        }

        #endregion

        #region Animation

        /// <summary>
        /// Finds the cells that hold a first-frame tile of this layer's animation group.
        /// </summary>
        public void UpdateTileAnimPosLookup()
        {
            m_tileAnimPos.Clear();

            if (m_iTileAnimationID < 0 || m_iTileAnimationID >= TileLayerAnimationSettings.ANIMATIONS.Length)
            {
                return;
            }

            TileAnimInfo[] animations = TileLayerAnimationSettings.ANIMATIONS[m_iTileAnimationID];

            for (int x = 0; x < Width; ++x)
            {
                for (int y = 0; y < m_tileMap[x].Length; ++y)
                {
                    int tileId = m_tileMap[x][y].tileId;
                    if (tileId == 0)
                    {
                        continue;
                    }

                    foreach (TileAnimInfo info in animations)
                    {
                        if (info.Contains(tileId))
                        {
                            m_tileAnimPos[(x << 16) + y] = info;
                            break;
                        }
                    }
                }
            }
        }

        #endregion

        #region Render

        public override void Render(Vector2 i_vLayerPosRatio)
        {
            Render(i_vLayerPosRatio, Color.White);
        }

        /// <summary>
        /// Draws the tiles the current camera sees. A layer of another size than the collision
        /// layer scrolls at its own rate (parallax), through the position ratio.
        /// </summary>
        public override void Render(Vector2 i_vLayerPosRatio, Color i_color)
        {
            if (Hidden || m_tileset == null || Scene2d.Active == null || Scene2d.Active.CurrentCamera == null)
            {
                return;
            }

            GameCamera2d camera = Scene2d.Active.CurrentCamera;
            Vector2 screenSize = camera.Size / camera.Zoom;
            Vector2 layerSize = Size * m_iTileScale;

            Vector2 layerPos = i_vLayerPosRatio * (layerSize - screenSize);
            Vector2 offset = camera.Position2D - layerPos;

            int minX = Math.Max(0, (int)Math.Floor(layerPos.X / m_iTileScale));
            int minY = Math.Max(0, (int)Math.Floor(layerPos.Y / m_iTileScale));
            int maxX = Math.Min(Width - 1, (int)Math.Ceiling((layerPos.X + screenSize.X) / m_iTileScale));
            int maxY = Math.Min(Height - 1, (int)Math.Ceiling((layerPos.Y + screenSize.Y) / m_iTileScale));

            Renderer renderer = Renderer.Singleton;
            Vector2 tileSize = new Vector2(m_iTileScale, m_iTileScale);

            for (int x = minX; x <= maxX; ++x)
            {
                for (int y = minY; y <= maxY && y < m_tileMap[x].Length; ++y)
                {
                    Tile tile = m_tileMap[x][y];
                    if (tile.tileId == 0)
                    {
                        continue;
                    }

                    int tileId = tile.tileId;
                    if (m_tileAnimPos.Count > 0)
                    {
                        TileAnimInfo anim;
                        if (m_tileAnimPos.TryGetValue((x << 16) + y, out anim))
                        {
                            tileId = anim.GetCurrentTile(tileId);
                        }
                    }

                    Rectangle source = GetTileRect(tileId);
                    renderer.DrawTexture(m_tileset, new Vector2(source.X, source.Y), new Vector2(source.Width, source.Height),
                        new Vector2(x * m_iTileScale, y * m_iTileScale) + offset, tileSize, 0.0f, Vector2.Zero, tile.effect, i_color, 0.0f);
                }
            }
        }

        #endregion
    }
}

/*
 * Copies nested column lists into a tile grid, indexed by x for the outer list and y for the inner
 * list. The grid is stored either as a dense 2D array or as a dictionary keyed by packed
 * coordinates, holding only the non-zero tiles. The indexer reads from whichever store the
 * constructor kept, so callers see one interface.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;


namespace Paris.Engine.Graphics.Playfield
{
    public class TileMap
    {
        public TileMap(List<List<Tile>> tilemap)
        {
            Width = (short)tilemap.Count;
            // Height comes from the first column, so an empty outer list throws, and every column
            // is expected to be at least that long.
            Height = (short)tilemap[0].Count;

            mTileFill = new Tile[Width, Height];

            int countRealTiles = 0;
            int count = Width * Height;

            for (int i = 0; i < Width; ++i)
                for (int j = 0; j < Height; ++j)
                {
                    mTileFill[i, j] = tilemap[i][j];
                    if (mTileFill[i, j].tileId != 0)
                        ++countRealTiles;
                }

            // The dictionary is chosen when more than half the cells have a non-zero tileId. For
            // example, in a 4x4 map 9 non-zero tiles is more than 8, so 9 entries are stored.
            if (countRealTiles > (count >> 1))
            {
                mTileIndexed = new Dictionary<int, Tile>();
                for (int i = 0; i < Width; ++i)
                    for (int j = 0; j < Height; ++j)
                        if (mTileFill[i, j].tileId != 0)
                        {
                            // The key packs x into the high 16 bits and y into the low 16 bits, so
                            // (3, 5) becomes 196608 + 5 = 196613. The indexer must build keys the
                            // same way.
                            int k = (i << 16) + j;
                            mTileIndexed.Add(k, mTileFill[i, j]);
                        }
                // Once the dictionary exists the array is dropped, and cells with tileId 0 are no
                // longer stored.
                mTileFill = null;
            }
        }

        public short Width { get; private set; }
        public short Height { get; private set; }

        public Tile this[short x, short y]
        {
            get
            {
                if (mTileIndexed != null)
                {
                    Tile result = EmptyTile;
                    int k = (x << 16) + y;
                    mTileIndexed.TryGetValue(k, out result);
                    return result;
                }
                return mTileFill[x, y];
            }

        }

        private static Tile EmptyTile = new Tile()
        {
            textureID = 0,
            tileId = 0,
            effect = SpriteEffects.None
        };

        private Dictionary<int, Tile> mTileIndexed = null;
        private Tile[,] mTileFill = null;
    }
}

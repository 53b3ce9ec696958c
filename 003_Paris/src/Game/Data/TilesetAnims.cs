
/*
 * Lists two tileset animation sets, and Count equals 2, their number.
 */
using NLog;

namespace Paris.Game.Data
{
    public enum TilesetAnims
    {
        City,
        Tileset_MercKings,
        Count
    }
}

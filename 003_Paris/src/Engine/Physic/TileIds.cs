/*
 * Enumerates four tile ids with the explicit values 0, 1, 9 and 10.
 */
using Microsoft.Xna.Framework;
using Paris.Engine.System.Networking;

namespace Paris.Engine.Physic
{
    public enum TileIds
    {
        Empty = 0,
        Solid = 1,
        JumpThru = 9,
        Sludge = 10,
    }
}

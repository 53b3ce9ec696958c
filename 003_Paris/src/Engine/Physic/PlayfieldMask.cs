/*
 * Holds two flag enums: PlayfieldMask gives ten single-bit values from 1 to 512 plus combinations,
 * and DirectionTests gives four side bits.
 */
using System;

using Microsoft.Xna.Framework;

namespace Paris.Engine.Physic
{
    [Flags]
    public enum PlayfieldMask
    {
        PLAYER      = (1 << 0),
        AI          = (1 << 1),
        BULLET      = (1 << 2),
        BULLETKILL  = (1 << 3),
        FALLTHRU    = (1 << 4),
        MODIFY_SPEED = (1 << 5),
        HALF_TILE   = (1 << 6),
        LIQUID      = (1 << 7),
        LAVA        = (1 << 8),
        SLUDGE      = (1 << 9),

        /// <summary>
        /// PHYSICALS combines 1, 2 and 4 into 7.
        /// </summary>
        PHYSICALS   = (PLAYER | AI | BULLET),
        ALL         = 0xFFFF,
        NONE        = 0,
    }

    [Flags]
    public enum DirectionTests
    {
        /// <summary>
        /// All is int.MaxValue, so it sets every non-sign bit, including the four side bits.
        /// </summary>
        All         = int.MaxValue,
        Left        = (1 << 0),
        Right       = (1 << 1),
        Top         = (1 << 2),
        Bottom      = (1 << 3),
    }
}

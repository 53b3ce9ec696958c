using System;

using Microsoft.Xna.Framework;

namespace Paris.Engine.Physic
{
    /// <summary>
    /// Bit flags, combined with | so one mask can name several categories. Each category owns one
    /// bit.
    /// </summary>
    [Flags]
    public enum CollisionMask
    {
        /// <summary>
        /// collides with terrain
        /// </summary>
        PLAYFIELD = (1 << 0),

        /// <summary>
        /// collides with players
        /// </summary>
        PLAYER = (1 << 1),

        /// <summary>
        /// collides with enemies
        /// </summary>
        ENEMY = (1 << 2),

        /// <summary>
        /// collides with projectiles
        /// </summary>
        PROJECTILE = (1 << 3),

        /// <summary>
        /// collides with triggers
        /// </summary>
        TRIGGER = (1 << 4),

        /// <summary>
        /// collides with pickups
        /// </summary>
        PICKUP = (1 << 5),

        /// <summary>
        /// collides with ladders
        /// </summary>
        LADDER = (1 << 6),

        /// <summary>
        /// collides with hostages
        /// </summary>
        HOSTAGE = (1 << 7),

        /// <summary>
        /// collides with c4
        /// </summary>
        C4 = (1 << 8),

        // pre compositions
        NONE    = 0,
        /// <summary>
        /// Sets the low 16 bits, covering all nine defined flags plus seven spare bits.
        /// </summary>
        ALL		= 0xFFFF,
    }
}

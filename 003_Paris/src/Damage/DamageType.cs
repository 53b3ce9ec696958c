/*
 * Declares an enum of two damage kinds, Normal and Pierce.
 */
using Microsoft.Xna.Framework;

using Paris.Engine.Context;
using Paris.Engine.System.Helper;

namespace Paris.Damage
{
    public enum DamageType
    {
        Normal,
        Pierce
    }
}

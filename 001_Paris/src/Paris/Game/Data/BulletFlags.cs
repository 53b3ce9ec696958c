/*
 * Bullet behaviour bits that combine freely into one value, plus an extension method that clears
 * chosen bits from a set.
 */
using System;

namespace Paris.Game.Data
{
    /// <summary>
    /// Each member is a distinct power of two, so any combination fits in one int; the highest bit
    /// in use is 1 &lt;&lt; 15.
    /// </summary>
    [Flags]
    public enum BulletFlags
    {
        None = 0,
        Pierce = 1 << 0,
        Bounce = 1 << 1,
        Fragment = 1 << 2,
        Large = 1 << 3,
        LeadShot = 1 << 4,
        Homing = 1 << 5,
        PassThruWalls = 1 << 6,
        KnifeDeflect = 1 << 7,
        RotateOnSpawn = 1 << 8,
        RotateToDirection = 1 << 9,
        ElementalAffectTexture = 1 << 10,
        ElementalAffectAnim = 1 << 11,
        BigExplosionOnDeath = 1 << 12,
        UseCyclingAnim = 1 << 13,
        DeflectOtherProjectiles = 1 << 14,
        DoesntBounceOnJumpThru = 1 << 15
    }

    public static class BulletFlagsExtensions
    {
        /// <summary>
        /// The flags with i_flagsToRemove cleared.
        /// </summary>
        public static BulletFlags Remove(this BulletFlags i_flags, BulletFlags i_flagsToRemove)
        {
            // ANDing with the complement clears only the given bits: Pierce | Bounce is 3, and
            // removing Bounce (2) gives 3 & ~2 = 1, which is Pierce; removing a flag that is not
            // set changes nothing.
            return i_flags & ~i_flagsToRemove;
        }
    }
}


/*
 * Wardroid bullet clips valued 0 to 29 by position, in triples of flying, death and disappear
 * frames for each element.
 */
namespace Paris.AnimationData
{
    public enum WardroidbulletAnimList
    {
        /// <summary>
        /// Bounce bullets fill 0 to 14, three entries per element in the order plain, incendiary,
        /// cryogenic, caustic, electric.
        /// </summary>
        Bouncebulletidle,
        Bouncebulletdeath,
        Bouncebulletdisappear,
        Bouncebulletincendiaryidle,
        Bouncebulletincendiarydeath,
        Bouncebulletincendiarydisappear,
        Bouncebulletcryogenicidle,
        Bouncebulletcryogenicdeath,
        Bouncebulletcryogenicdisappear,
        Bouncebulletcausticidle,
        Bouncebulletcausticdeath,
        Bouncebulletcausticdisappear,
        Bouncebulletelectricidle,
        Bouncebulletelectricdeath,
        Bouncebulletelectricdisappear,
        /// <summary>
        /// Large projectiles fill 15 to 29 in the same element order; each triple starts at 15 plus
        /// 3 times its element's position (plain 0), so LargeProjectileCryogenic is 15 + 3 × 2 =
        /// 21.
        /// </summary>
        LargeProjectile,
        LargeProjectileDeath,
        LargeProjectileDisapear,
        LargeProjectileIncendiary,
        LargeProjectileIncendiaryDeath,
        LargeProjectileIncendiaryDisapear,
        LargeProjectileCryogenic,
        LargeProjectileCryogenicDeath,
        LargeProjectileCryogenicDisappear,
        LargeProjectileCaustic,
        LargeProjectileCausticDeath,
        LargeProjectileCausticDisappear,
        LargeProjectileElectric,
        LargeProjectileElectricDeath,
        LargeProjectileElectricDisapear
    }
}

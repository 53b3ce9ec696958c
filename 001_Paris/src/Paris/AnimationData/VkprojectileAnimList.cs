
/*
 * Vkprojectile clips valued 0 to 18 by position, grouped per projectile with its land, death,
 * disappear or portal phases.
 */
namespace Paris.AnimationData
{
    public enum VkprojectileAnimList
    {
        Axe,
        AxeLand,
        HomingOrbBegin,
        HomingOrbCycle,
        HomingOrbDeath,
        HomingOrbDisappear,
        SpreadProjectile,
        SpreadProjectileDeath,
        SpreadProjectileDisappear,
        SpreadSword,
        SpreadSwordDeath,
        SpreadSwordDisappear,
        Sword,
        SwordLand,
        SwordA,
        SwordB,
        /// <summary>
        /// PortalBegin, PortalCycle and PortalEnd take 16 to 18.
        /// </summary>
        PortalBegin,
        PortalCycle,
        PortalEnd
    }
}

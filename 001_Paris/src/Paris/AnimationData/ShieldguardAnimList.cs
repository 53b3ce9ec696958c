
/*
 * ShieldGuard clips with implicit values: the shield states take 1 to 5 after Idle, and Shoot,
 * Reload and Die follow at 6 to 8.
 */
namespace Paris.AnimationData
{
    public enum ShieldguardAnimList
    {
        ShieldGuardIdle,
        ShieldGuardShieldbreak,
        ShieldGuardShieldclose,
        ShieldGuardShielddie,
        ShieldGuardShieldopen,
        ShieldGuardShieldshoot,
        ShieldGuardShoot,
        ShieldGuardReload,
        ShieldGuardDie
    }
}

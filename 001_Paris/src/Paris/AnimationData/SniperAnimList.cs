
/*
 * Sniper clips: three aim angles (0 to 2), the matching shoot angles (3 to 5), then Die at 6.
 */
namespace Paris.AnimationData
{
    public enum SniperAnimList
    {
        AimDiagonalDown,
        AimStraight,
        AimDiagonalUp,
        ShootDiagonalDown,
        ShootStraight,
        ShootDiagonalUp,
        Die
    }
}

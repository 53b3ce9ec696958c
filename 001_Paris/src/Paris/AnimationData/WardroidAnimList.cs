
/*
 * Wardroid clips valued 0 to 25 by position; the jump, charge and grenade toss moves are split
 * into lettered steps, some with a Test entry.
 */
namespace Paris.AnimationData
{
    public enum WardroidAnimList
    {
        Idle,
        JumpA,
        JumpB,
        JumpC,
        JumpD,
        JumpE,
        WalkBackward,
        WalkForward,
        Enter,
        Exit,
        Turn,
        Die,
        ShootBegin,
        ShootCycle,
        ShootEnd,
        ChargeA,
        ChargeB,
        ChargeC,
        ChargeD,
        ChargeE,
        ChargeTest,
        GrenadetossA,
        GrenadetossB,
        GrenadetossC,
        GrenadetossTest,
        /// <summary>
        /// MidairCharge is 25 and sits after the grenade toss group, not with the other charges.
        /// </summary>
        MidairCharge
    }
}


/*
 * Senior animation clips; many moves are split into Begin, Cycle and End phases, and some of them
 * also have a Test entry.
 */
namespace Paris.AnimationData
{
    public enum SeniorAnimList
    {
        Idle,
        Walk,
        ThrustBegin,
        ThrustCycle,
        ThrustEnd,
        ThrustTest,
        Turn,
        KoopaSpinBegin,
        KoopaSpinCycle,
        KoopaSpinEnd,
        KoopaSpinTest,
        JumpAttackA,
        JumpAttackB,
        JumpAttackC,
        JumpAttackD,
        JumpAttackE,
        JumpAttackF,
        JumpAttackTest,
        JumpBegin,
        JumpCycle,
        JumpEnd,
        JumpTest,
        /// <summary>
        /// IdleArmoured is value 22 because every member takes its value from its position, so
        /// inserting or reordering renumbers every later clip.
        /// </summary>
        IdleArmoured,
        Powerup,
        TurnArmoured,
        WalkArmoured,
        SpreadAttack,
        HomingBegin,
        HomingCycle,
        HomingEnd,
        SummonBegin,
        SummonCycle,
        SummonEnd,
        DashBegin,
        DashCycle,
        DashEnd,
        SkyhighSheildBegin,
        SkyhighSheildCycle,
        SkyhighSheildEnd,
        Death
    }
}

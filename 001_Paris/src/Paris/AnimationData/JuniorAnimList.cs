/*
 * Numbers forty-two junior animations 0 to 41 in declared order, so Death is 41.
 */
namespace Paris.AnimationData
{
	public enum JuniorAnimList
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
		/// The armoured entries begin here: IdleArmoured is 22 and WalkArmoured is 25.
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
		JumpArmouredBegin,
		JumpArmouredCycle,
		JumpArmouredEnd,
		/// <summary>
		/// SkyhighDiveDown is 36 and SkyhighDiveUp is 37.
		/// </summary>
		SkyhighDiveDown,
		SkyhighDiveUp,
		DashBegin,
		DashCycle,
		DashEnd,
		Death
	}
}

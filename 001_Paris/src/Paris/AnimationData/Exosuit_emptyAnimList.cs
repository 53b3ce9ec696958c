/*
 * Numbers eighteen empty exosuit animations 0 to 17; shared names differ in value, since Idle is 2
 * here but 3 in ExosuitAnimList.
 */
namespace Paris.AnimationData
{
	public enum Exosuit_emptyAnimList
	{
		Death,
		Hurt,
		Idle,
		JumpA,
		JumpB,
		JumpC,
		JumpD,
		JumpE,
		PunchA,
		PunchB,
		PunchC,
		SwordAttackA,
		SwordAttackB,
		SwordAttackC,
		Turn,
		Walk,
		Chain,
		Claw
	}
}

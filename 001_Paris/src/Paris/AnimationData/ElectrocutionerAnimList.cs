/*
 * Numbers seven electrocutioner animations 0 to 6, and the attack phases are 0 to 3.
 */
namespace Paris.AnimationData
{
	public enum ElectrocutionerAnimList
	{
		AttackBegin,
		AttackCycle,
		AttackEnd,
		AttackTest,
		Idle,
		Turn,
		Die
	}
}

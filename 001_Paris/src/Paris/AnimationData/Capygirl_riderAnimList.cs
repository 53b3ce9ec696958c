/*
 * Numbers seven rider animations 0 to 6, and the run phases take 1 to 3.
 */
namespace Paris.AnimationData
{
	public enum Capygirl_riderAnimList
	{
		Idle,
		RunBegin,
		RunCycle,
		RunEnd,
		Turn,
		Walk,
		Die
	}
}

/*
 * Numbers eight autocarrier animations 0 to 7, starting with Die at 0.
 */
namespace Paris.AnimationData
{
	public enum AutocarrierAnimList
	{
		Die,
		Idle,
		JumpA,
		JumpB,
		JumpC,
		JumpD,
		JumpE,
		Turn
	}
}

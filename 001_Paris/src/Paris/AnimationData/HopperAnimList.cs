/*
 * Numbers eight hopper animations 0 to 7, with JumpTest last.
 */
namespace Paris.AnimationData
{
	public enum HopperAnimList
	{
		Die,
		Idle,
		JumpA,
		JumpB,
		JumpC,
		JumpD,
		JumpE,
		JumpTest
	}
}

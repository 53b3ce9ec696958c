/*
 * Numbers fifteen cat animations 0 to 14, from Blink to Hop.
 */
namespace Paris.AnimationData
{
	public enum CatAnimList
	{
		Blink,
		Meow,
		JumpA,
		JumpB,
		JumpC,
		JumpD,
		JumpE,
		Run,
		Runstart,
		Runstop,
		Sleepbegin,
		Sleeploop,
		Sleepwake,
		Walk,
		Hop
	}
}

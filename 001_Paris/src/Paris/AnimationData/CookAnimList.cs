/*
 * Numbers nine cook animations 0 to 8, and the hostage states take 5 to 8.
 */
namespace Paris.AnimationData
{
	public enum CookAnimList
	{
		Idle,
		Blink,
		Goodbye,
		Talk,
		Cut,
		HostageBeingfreed,
		HostageIdlefreed,
		HostageThankyou,
		HostageIdletied
	}
}

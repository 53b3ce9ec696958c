/*
 * Numbers three capyghost animations: Die is 0, Idle 1 and Turn 2.
 */
namespace Paris.AnimationData
{
	public enum CapyghostAnimList
	{
		Die,
		Idle,
		Turn
	}
}

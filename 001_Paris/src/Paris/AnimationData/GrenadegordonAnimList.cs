/*
 * Numbers three animations: Idle is 0, Throw 1 and Die 2.
 */
namespace Paris.AnimationData
{
	public enum GrenadegordonAnimList
	{
		Idle,
		Throw,
		Die
	}
}

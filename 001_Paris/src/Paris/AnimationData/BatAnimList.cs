/*
 * Numbers the two bat animations: Fly is 0 and Die is 1.
 */
namespace Paris.AnimationData
{
	public enum BatAnimList
	{
		Fly,
		Die
	}
}

/*
 * Numbers the two bomb animations: Fall is 0 and Explode is 1.
 */
namespace Paris.AnimationData
{
	public enum BombAnimList
	{
		Fall,
		Explode
	}
}

/*
 * Numbers two ghost animations: Die is 0 and Fly is 1.
 */
namespace Paris.AnimationData
{
	public enum GhostAnimList
	{
		Die,
		Fly
	}
}

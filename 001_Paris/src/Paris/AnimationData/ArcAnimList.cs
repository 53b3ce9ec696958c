/*
 * Numbers six arc animations 0 to 5, with Arc first and Teleport last.
 */
namespace Paris.AnimationData
{
	public enum ArcAnimList
	{
		Arc,
		Flash,
		Normal,
		Drained,
		Draining,
		Teleport
	}
}

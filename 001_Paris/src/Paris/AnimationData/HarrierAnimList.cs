/*
 * Numbers three harrier animations: Idle is 0, IdleSide 1 and Defective 2.
 */
namespace Paris.AnimationData
{
	public enum HarrierAnimList
	{
		Idle,
		IdleSide,
		Defective
	}
}

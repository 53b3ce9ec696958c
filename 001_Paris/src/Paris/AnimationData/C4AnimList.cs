/*
 * Defines a single C4 animation, Idle, with the value 0.
 */
namespace Paris.AnimationData
{
	public enum C4AnimList
	{
		Idle
	}
}

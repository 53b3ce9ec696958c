/*
 * Numbers three active reload blink animations 0 to 2 in declared order.
 */
namespace Paris.AnimationData
{
	public enum ActivereloadAnimList
	{
		Failblink,
		Successblink,
		Fastreloadblink
	}
}

/*
 * Numbers four help option animations: In is 0, Out 1, Idle 2 and Select 3.
 */
namespace Paris.AnimationData
{
	public enum HelpOptionsAnimList
	{
		In,
		Out,
		Idle,
		Select
	}
}

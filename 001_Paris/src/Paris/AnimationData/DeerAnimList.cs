/*
 * Numbers seven deer animations 0 to 6, from Die to Walk.
 */
namespace Paris.AnimationData
{
	public enum DeerAnimList
	{
		Die,
		Graze,
		Idle,
		Run,
		Surprised,
		Turn,
		Walk
	}
}

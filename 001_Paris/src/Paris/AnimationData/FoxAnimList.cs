/*
 * Numbers seven fox animations 0 to 6, from Idle to Graze.
 */
namespace Paris.AnimationData
{
	public enum FoxAnimList
	{
		Idle,
		Run,
		Surprised,
		Turn,
		Walk,
		Die,
		Graze
	}
}

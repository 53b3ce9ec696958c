/*
 * Numbers seven boar animations 0 to 6, from Charge to Walk.
 */
namespace Paris.AnimationData
{
	public enum BoarAnimList
	{
		Charge,
		Die,
		Graze,
		Idle,
		Surprised,
		Turn,
		Walk
	}
}

/*
 * Numbers seven animations 0 to 6; standing poses take 1 to 3 and kneeling poses 4 to 6.
 */
namespace Paris.AnimationData
{
	public enum BoomerangbillyAnimList
	{
		Die,
		IdleStand,
		ShootStand,
		CatchStand,
		IdleKneel,
		ShootKneel,
		CatchKneel
	}
}

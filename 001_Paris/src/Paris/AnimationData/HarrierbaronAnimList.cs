/*
 * Numbers five baron harrier animations 0 to 4, with BaronDefective first.
 */
namespace Paris.AnimationData
{
	public enum HarrierbaronAnimList
	{
		BaronDefective,
		BaronGrenadeAttack,
		BaronIdle,
		BaronIdleSide,
		BaronYellSide
	}
}

/*
 * Numbers nine hostile cook animations 0 to 8, with CookIdle first.
 */
namespace Paris.AnimationData
{
	public enum CookhostileAnimList
	{
		CookIdle,
		CookDie,
		CookCoverBegin,
		CookCoverCycle,
		CookCoverEnd,
		CookShootBegin,
		CookShootCycle,
		CookShootEnd,
		CookShootTest
	}
}

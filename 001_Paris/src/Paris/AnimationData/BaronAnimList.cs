/*
 * Numbers nineteen baron animations 0 to 18; the trailing comma after JumpE adds no member.
 */
namespace Paris.AnimationData
{
	public enum BaronAnimList
	{
		Idle,
		Point,
		Talk,
		Teleport,
		SurprisedBegin,
		SurprisedCycle,
		SurprisedEnd,
		SurprisedTest,
		BreakoutBegin,
		BreakoutCycle,
		Dead,
		Die,
		GrabBegin,
		GrabCycle,
		JumpA,
		JumpB,
		JumpC,
		JumpD,
		JumpE,
	}
}

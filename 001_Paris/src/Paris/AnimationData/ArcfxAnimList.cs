/*
 * Numbers four arc effect animations 0 to 3, with Power at 0.
 */
namespace Paris.AnimationData
{
	public enum ArcfxAnimList
	{
		Power,
		SkyhighShieldPowerBegin,
		SkyhighShieldPowerCycle,
		SkyhighShieldPowerEnd
	}
}

/*
 * Numbers sixteen arc cell animations 0 to 15; Teleport is 12 and TeleportA 13.
 */
namespace Paris.AnimationData
{
	public enum ArccellAnimList
	{
		Idle,
		Open,
		Engage,
		EngagedLoop,
		Close,
		ArcFall,
		ArcDrain,
		PowerDown,
		MalfunctionCycle,
		MalfunctionOpen,
		WireDrain,
		WireRetract,
		Teleport,
		TeleportA,
		WireDrainA,
		WireRetractA
	}
}

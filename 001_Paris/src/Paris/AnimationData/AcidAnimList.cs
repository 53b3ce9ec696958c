/*
 * Numbers 27 acid animations 0 to 26 in declared order, so Idle is 0 and TeleportOut 26.
 */
namespace Paris.AnimationData
{
	public enum AcidAnimList
	{
		Idle,
		Shot,
		Run,
		JumpA,
		JumpB,
		JumpC,
		JumpD,
		JumpE,
		Melee,
		PowerWaveBegin,
		PowerWaveCycle,
		PowerWaveEnd,
		PowerWaveTest,
		GrenadeFire,
		Hang,
		DashBegin,
		DashCycle,
		DashEnd,
		TornadoBegin,
		TornadoCycle,
		TornadoEnd,
		/// <summary>
		/// DeathBegin is 21, and its Cycle and End follow as 22 and 23.
		/// </summary>
		DeathBegin,
		DeathCycle,
		DeathEnd,
		TeleportB,
		TeleportIn,
		TeleportOut
	}
}

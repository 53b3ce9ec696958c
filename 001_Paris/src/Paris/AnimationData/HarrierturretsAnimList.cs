/*
 * Numbers twenty-eight turret animations 0 to 27 in four blocks of seven, so each shoot entry is
 * its idle entry plus 7.
 */
namespace Paris.AnimationData
{
	public enum HarrierturretsAnimList
	{
		LeftTurretA,
		LeftTurretB,
		LeftTurretC,
		LeftTurretD,
		LeftTurretE,
		LeftTurretF,
		LeftTurretG,
		LeftTurretShootA,
		LeftTurretShootB,
		LeftTurretShootC,
		LeftTurretShootD,
		LeftTurretShootE,
		LeftTurretShootF,
		LeftTurretShootG,
		/// <summary>
		/// Each right turret value equals the matching left one plus 14, so RightTurretC is 16.
		/// </summary>
		RightTurretA,
		RightTurretB,
		RightTurretC,
		RightTurretD,
		RightTurretE,
		RightTurretF,
		RightTurretG,
		RightTurretShootA,
		RightTurretShootB,
		RightTurretShootC,
		RightTurretShootD,
		RightTurretShootE,
		RightTurretShootF,
		RightTurretShootG
	}
}

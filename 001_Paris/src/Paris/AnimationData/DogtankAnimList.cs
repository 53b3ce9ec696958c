/*
 * Numbers twenty-one dog tank animations 0 to 20 in declared order.
 */
namespace Paris.AnimationData
{
	public enum DogtankAnimList
	{
		DogTankIdle,
		DogTankAwake,
		DogTankBark,
		DogTankDie,
		DogTankJumpBegin,
		DogTankJumpCycle,
		DogTankJumpLand,
		/// <summary>
		/// The shoot phases take 7 to 10, with ShootCycleMask at 9 between the cycle and the end.
		/// </summary>
		DogTankShootBegin,
		DogTankShootCycle,
		DogTankShootCycleMask,
		DogTankShootEnd,
		DogTankWalk,
		DogTankSkylazerBegin,
		DogTankSkylazerCycle,
		DogTankSkylazerEnd,
		DogTankCrate,
		DogTankSmallmissileShoot,
		DogTankDash,
		DogTankAppear,
		DogTankExit,
		DogTankTurn
	}
}

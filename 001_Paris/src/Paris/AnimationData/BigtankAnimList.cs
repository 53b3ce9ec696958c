/*
 * Numbers thirteen big tank animations 0 to 12 in declared order, so BigTankElementalCharge is 12.
 */
namespace Paris.AnimationData
{
	public enum BigtankAnimList
	{
		BigTankBackward,
		BigTankDie,
		BigTankForward,
		BigTankIdle,
		BigTankMaincannon,
		BigTankSubcannon,
		BigTankAppear,
		BigTankExit,
		BigTankElevateUp,
		BigTankElevateShoot,
		BigTankElevateDown,
		BigTankTurn,
		BigTankElementalCharge
	}
}

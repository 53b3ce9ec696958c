/*
 * Numbers four enemy item animations 0 to 3, with CattleprodFly first.
 */
namespace Paris.AnimationData
{
	public enum EnemyitemsAnimList
	{
		CattleprodFly,
		CattleprodLand,
		Staff,
		StaffLand
	}
}

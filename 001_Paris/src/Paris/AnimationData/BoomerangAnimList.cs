/*
 * Numbers three boomerang animations 0 to 2 in declared order.
 */
namespace Paris.AnimationData
{
	public enum BoomerangAnimList
	{
		Boomerang,
		Hit,
		Disappear
	}
}

/*
 * Numbers five bomber animations 0 to 4, from Fly to Fall.
 */
namespace Paris.AnimationData
{
	public enum BomberAnimList
	{
		Fly,
		Turn,
		Die,
		Dropbomb,
		Fall
	}
}

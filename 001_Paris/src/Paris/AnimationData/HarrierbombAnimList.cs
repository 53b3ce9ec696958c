/*
 * Numbers three harrier bomb animations 0 to 2, with Bomb first.
 */
namespace Paris.AnimationData
{
	public enum HarrierbombAnimList
	{
		Bomb,
		BombExplodeBig,
		BombKilled
	}
}

/*
 * Numbers five bomb dispenser animations 0 to 4, with Idle first.
 */
namespace Paris.AnimationData
{
	public enum BombdispenserAnimList
	{
		Idle,
		Die,
		Open,
		Drop,
		Close
	}
}

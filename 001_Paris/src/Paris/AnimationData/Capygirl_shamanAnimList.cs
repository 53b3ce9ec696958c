/*
 * Numbers six shaman animations 0 to 5, and the shoot phases take 1 to 3.
 */
namespace Paris.AnimationData
{
	public enum Capygirl_shamanAnimList
	{
		Idle,
		ShootBegin,
		ShootCycle,
		ShootEnd,
		Die,
		Cheer
	}
}

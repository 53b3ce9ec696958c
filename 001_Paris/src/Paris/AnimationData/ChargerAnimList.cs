/*
 * Numbers four charger animations 0 to 3, with Die at 0.
 */
namespace Paris.AnimationData
{
	public enum ChargerAnimList
	{
		Die,
		Run,
		Turn,
		Idle
	}
}

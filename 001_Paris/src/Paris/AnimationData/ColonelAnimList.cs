/*
 * Numbers fourteen colonel animations 0 to 13, and the coffee group spans 3 to 7.
 */
namespace Paris.AnimationData
{
	public enum ColonelAnimList
	{
		Idle,
		MoveOut,
		Blink,
		CoffeeBegin,
		CoffeeLoop,
		CoffeeEnd,
		CoffeeDrink,
		CoffeeIdle,
		Goodbye,
		Talk,
		GunIdle,
		GunShoot,
		GunTeleportIn,
		GunTeleportOut
	}
}

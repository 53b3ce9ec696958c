/*
 * Numbers seven baby boar animations 0 to 6 in declared order.
 */
namespace Paris.AnimationData
{
	public enum BoarbabyAnimList
	{
		BoarBabyCharge,
		BoarBabyDie,
		BoarBabyGraze,
		BoarBabyIdle,
		BoarBabySurprised,
		BoarBabyTurn,
		BoarBabyWalk
	}
}

/*
 * Numbers four small missile animations 0 to 3, with ExA last.
 */
namespace Paris.AnimationData
{
	public enum DogtanksmallmissileAnimList
	{
		DogTankSmallmissileA,
		DogTankSmallmissileB,
		DogTankSmallmissileC,
		ExA
	}
}

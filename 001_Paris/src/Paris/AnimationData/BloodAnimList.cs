/*
 * Numbers five blood animations, A to E, as 0 to 4.
 */
namespace Paris.AnimationData
{
	public enum BloodAnimList
	{
		A,
		B,
		C,
		D,
		E
	}
}

/*
 * Numbers six fatso animations 0 to 5, from Idle to Death.
 */
namespace Paris.AnimationData
{
	public enum FatsoAnimList
	{
		Idle,
		Rolllend,
		Rollloop,
		Rollstart,
		Bellyclap,
		Death
	}
}

/*
 * Numbers seven fat bird animations 0 to 6, with FatBirdDie first.
 */
namespace Paris.AnimationData
{
	public enum Fat_birdAnimList
	{
		FatBirdDie,
		FatBirdIdle,
		FatBirdSurprised,
		FatBirdTurn,
		FatBirdWalk,
		FatBirdGraze,
		FatBirdRun
	}
}

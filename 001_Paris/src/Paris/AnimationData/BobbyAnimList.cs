/*
 * Numbers eleven Bobby animations 0 to 10, and the helmet variants start at 4.
 */
namespace Paris.AnimationData
{
	public enum BobbyAnimList
	{
		Idle,
		Blink,
		Goodbye,
		Talk,
		HelmetBlink,
		HelmetGoodbye,
		HelmetIdle,
		HelmetRemove,
		HelmetRun,
		HelmetTalk,
		WearHelmet
	}
}

/*
 * Reload zone outcomes: Failed 0, Yellow 1, Green 2.
 */
namespace Paris.Game.Actor.Objects
{
	public enum ActiveReloadZone
	{
		Failed,
		Yellow,
		Green
	}
}

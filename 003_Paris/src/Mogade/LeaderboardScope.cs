/*
 * Scopes start at 1, so Daily is 1 and Yesterday is 4.
 */
namespace Mogade
{
	public enum LeaderboardScope
	{
		Daily = 1,
		Weekly,
		Overall,
		Yesterday
	}
}

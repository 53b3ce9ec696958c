/*
 * Declares a callback-based client contract for scores, leaderboards, ranks, achievements and
 * logging. Each call hands its outcome to a callback taking a Response, and the generic argument
 * names the payload type.
 */
using System;
using System.Collections.Generic;

namespace Mogade
{
	public interface IDriver
	{
		string ApiVersion { get; }
		void SaveScore(string leaderboardId, Score score, string uniqueIdentifier, Action<Response<SavedScore>> callback);
		void GetLeaderboard(string leaderboardId, LeaderboardScope scope, int page, int records, Action<Response<LeaderboardScores>> callback);
		/// <summary>
		/// Differs from the overload above by taking userName and uniqueIdentifier in place of a
		/// page number.
		/// </summary>
		void GetLeaderboard(string leaderboardId, LeaderboardScope scope, string userName, string uniqueIdentifier, int records, Action<Response<LeaderboardScores>> callback);
		void GetRanks(string leaderboardId, string userName, string uniqueIdentifier, Action<Response<Ranks>> callback);
		/// <summary>
		/// GetRank takes one scope and yields a plain int, while the GetRanks overloads yield
		/// Ranks.
		/// </summary>
		void GetRank(string leaderboardId, string userName, string uniqueIdentifier, LeaderboardScope scope, Action<Response<int>> callback);
        void GetRanks(string leaderboardId, string userName, string uniqueIdentifier, LeaderboardScope[] scopes, Action<Response<Ranks>> callback);
        void GetEarnedAchievements(string userName, string uniqueIdentifier, Action<Response<ICollection<string>>> callback);
		void AchievementEarned(string achievementId, string userName, string uniqueIdentifier, Action<Response<Achievement>> callback);
		/// <summary>
		/// This call and LogError take a non-generic Response, which carries no payload type.
		/// </summary>
		void LogApplicationStart(string uniqueIdentifier, Action<Response> callback);
		void LogError(string subject, string details, Action<Response> callback);		
	}
}

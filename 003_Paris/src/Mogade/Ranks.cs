using Newtonsoft.Json;
using Paris.System.Utilities;

namespace Mogade
{
    /// <summary>
    /// Holds one rank per leaderboard scope, read from JSON keys "1" to "4", and returns the rank
    /// for a given scope.
    /// </summary>
    public class Ranks
    {
        [JsonProperty("1")]
        public int Daily { get; set; }

        [JsonProperty("2")]
        public int Weekly { get; set; }

        [JsonProperty("3")]
        public int Overall { get; set; }
        [JsonProperty("4")]
        public int Yesterday { get; set; }

        public int GetByScope(LeaderboardScope scope)
        {
            switch (scope)
            {
                case LeaderboardScope.Daily: return this.Daily;
                case LeaderboardScope.Overall: return this.Overall;
                case LeaderboardScope.Weekly: return this.Weekly;
                case LeaderboardScope.Yesterday: return this.Yesterday;
                // Any scope outside these four gives 0.
                default: return 0;
            }
        }
    }
}

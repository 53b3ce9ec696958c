/*
 * Leaderboard definitions: LEADERBOARDINFO is an empty array, so no board is defined here, and
 * LeaderboardType holds only Count, whose value is 0.
 */
#region using

using Paris.Engine.System.Leaderboards;

#endregion using

namespace Paris.Game.Data
{
	public class LeaderboardData
	{
        public static readonly LeaderboardInfo[] LEADERBOARDINFO = new LeaderboardInfo[] { };

        public struct LeaderboardInfo
        {
            public int m_iName;
            public string m_sKey;
            public LeaderboardBase.SortMode m_sortMode;
            public LeaderboardBase.DisplayType m_displayType;

            /// <summary>
            /// Copies the four arguments straight into the fields: a numeric name, a string key, a
            /// sort mode and a display type.
            /// </summary>
            public LeaderboardInfo(int i_iName, string i_sKey,
                     LeaderboardBase.SortMode i_sortMode, LeaderboardBase.DisplayType i_displayType)
            {
                m_iName = i_iName;
                m_sKey = i_sKey;
                m_sortMode = i_sortMode;
                m_displayType = i_displayType;
            }
        }

		public enum LeaderboardType
		{
			Count
		}
	}
}

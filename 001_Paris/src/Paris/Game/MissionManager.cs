namespace Paris.Game
{
	public class MissionManager
	{
		/// <summary>
		/// The game mode missions are played in; its value indexes MissionData.MISSION_INFO.
		/// </summary>
		public enum MissionGameModeType
		{
			Normal,
		}
	}
}

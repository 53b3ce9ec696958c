/*
 * Groups networking enums for game mode, network game type, session state, packet kind, session
 * property key and skill level.
 */
namespace Paris.Engine.System.Networking
{
    public enum GameMode
    {
        Practice,
        Timed,
        CaptureTheFlag
    }

    public enum NetworkGameType
    {
        Private,
        Friends,
        Public,
        /// <summary>
        /// Count equals 3, the number of game types listed above it.
        /// </summary>
        Count,
    }

    public enum NetworkSessionState
    {
        Lobby,
        Playing,
        Ended
    }

    public enum PacketType
    {
        KeepAlive,
        Received,
        GameObject,
        ObjectSpawned,
        Message,
        Savegame,
        SynchPlayerManager,
        KickPlayer,
        PlayerReady,
        /// <summary>
        /// Built-in packet types run from 0 to 8, and Count and Custom are both 9.
        /// </summary>
        Count,
        Custom = Count,
    }

    public enum SessionProperty
    {
        GameMode,
        SkillLevel,
        ScoreToWin
    }

    public enum SkillLevel
    {
        Beginner,
        Intermediate,
        Advanced
    }
}

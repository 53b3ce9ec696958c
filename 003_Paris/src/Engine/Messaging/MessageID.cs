/*
 * Built-in message ids are numbered 0 to 4, and Count and Custom both equal 5.
 */
namespace Paris.Engine.Messaging
{
    public enum MessageID
    {
        RequestNetworkSave,
        RequestPlayerSync,
        JoinGame,
        LeaveGame,
        UnlockMessage,
        Count,
        Custom = Count,
    }
}

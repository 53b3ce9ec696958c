namespace Paris.Engine.Messaging
{
    /// <summary>
    /// Base of the payloads a message can carry; each message type that needs data sends its
    /// own subclass and the receiver casts it back.
    /// </summary>
    public class MessageExtraInfo
    {
    }
}

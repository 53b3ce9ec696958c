/*
 * Packet type that adds no fields to PacketBase.
 */
using Paris.Engine.System.Networking.Packets;

namespace Paris.Engine.System.Networking.Packets
{
    public class PacketKeepAlive : PacketBase
    {
    }
}

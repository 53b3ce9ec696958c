using Paris.Engine.System.Networking;
using Paris.Engine.Messaging;
using System.IO;

namespace Paris.Game.System.Network.Packets
{
    /// <summary>
    /// Carries no data: the remote machines raise QuickLine, which pops the quick line up there too.
    /// </summary>
    public class PacketQuickLine : PacketBase
    {
        public override bool Read(BinaryReader i_packetReader)
        {
            base.Read(i_packetReader);

            MessageSystem.Singleton.SendMessage(null, (int)MessageType.QuickLine);

            return true;
        }
    }
}

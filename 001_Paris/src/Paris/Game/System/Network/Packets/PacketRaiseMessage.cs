using Paris.Engine.System.Networking;
using Paris.Engine.Messaging;
using System.IO;

namespace Paris.Game.System.Network.Packets
{
    /// <summary>
    /// Carries no data: the remote machines raise the packet's message, so they follow the sender
    /// (the mission UI for UpdateMission, the quick-line popup for QuickLine).
    /// </summary>
    public class PacketRaiseMessage : PacketBase
    {
        private MessageType m_messageType;

        public PacketRaiseMessage(MessageType i_messageType)
        {
            m_messageType = i_messageType;
        }

        public override bool Read(BinaryReader i_packetReader)
        {
            base.Read(i_packetReader);

            MessageSystem.Singleton.SendMessage(null, (int)m_messageType);

            return true;
        }
    }
}

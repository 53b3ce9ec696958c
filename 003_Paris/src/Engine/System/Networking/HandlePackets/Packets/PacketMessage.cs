/*
 * Sends a game message over the network. Write packs a MessageInfo's type, sender and recipient
 * after the base header, and Read unpacks them in the same order and replays the message through
 * the local MessageSystem.
 */
using System.IO;
using Paris.Engine.Messaging;
using Paris.Engine.System.Helper;

namespace Paris.Engine.System.Networking.HandlePackets.Packets
{
    public struct MessageInfo
    {
        public GameObject2d m_sender;
        public GameObject2d m_sendTo;
        public int m_messageType;
        public MessageInfo(GameObject2d i_sender, GameObject2d i_sendTo, int i_messageType)
        {
            m_sender = i_sender;
            m_sendTo = i_sendTo;
            m_messageType = i_messageType;
        }
    }

    public class PacketMessage : PacketBase
    {
        public override void Write(BinaryWriter i_packetWriter, object i_data)
        {
            base.Write(i_packetWriter, i_data);

            MessageInfo info = (MessageInfo)i_data;

            // The type goes out as one byte, so values above 255 keep only their low bits, e.g.
            // 300 arrives as 44.
            i_packetWriter.Write((byte)info.m_messageType);
            Helpers.WriteObjectLink(i_packetWriter, info.m_sender);
            Helpers.WriteObjectLink(i_packetWriter, info.m_sendTo);
        }

        public override bool Read(BinaryReader i_packetReader)
        {
            base.Read(i_packetReader);

            MessageID messageType = (MessageID)i_packetReader.ReadByte();
            GameObject2d sender = Helpers.ReadObjectLink(i_packetReader);
            GameObject2d sendTo = Helpers.ReadObjectLink(i_packetReader);

            // A recipient that decodes to null makes the message go out through SendMessage
            // without a target instead of SendMessageTo.
            if (sendTo != null)
            {
                MessageSystem.Singleton.SendMessageTo(sender, sendTo, (int)messageType, null, false, false);
            }
            else
            {
                MessageSystem.Singleton.SendMessage(sender, (int)messageType, null, false, false);
            }

            // Read returns true whatever the message did.
            return true;
        }
    }
}

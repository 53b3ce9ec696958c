/*
 * Acknowledges a packet over the network: Write sends the current sender's ID and the packet ID,
 * and Read checks both players before marking that packet as received from the sender in the
 * packet manager.
 */
using System.IO;
using Paris.Engine.Messaging;
using Paris.Engine.System.Helper;

namespace Paris.Engine.System.Networking.HandlePackets.Packets
{
    class PacketReceived : PacketBase
    {
        public override void Write(BinaryWriter i_packetWriter, object i_data)
        {
            base.Write(i_packetWriter, i_data);

            byte playerID = NetworkManager.Singleton.CurrentSender;
            short packetId = (short)i_data;

            i_packetWriter.Write(playerID);
            i_packetWriter.Write(packetId);
        }

        public override bool Read(BinaryReader i_packetReader)
        {
            base.Read(i_packetReader);

            byte sender = NetworkManager.Singleton.CurrentSender;
            PlayerInfo senderInfo = PlayerManager.Singleton.GetPlayerByNetID(sender);

            byte playerID = i_packetReader.ReadByte();
            short packetId = i_packetReader.ReadInt16();

            PlayerInfo playerInfo = PlayerManager.Singleton.GetPlayerByNetID(playerID);

            // The acknowledgement is dropped unless the sender is known and not local, and the
            // named player is known and not a network player; Read then returns false without
            // marking anything.
            if (senderInfo == null || senderInfo.IsLocalPlayer || playerInfo == null || playerInfo.IsNetworkPlayer)
            {
                return false;
            }

            NetworkManager.Singleton.PacketMan.MarkPacketReceived(sender, packetId);

            return true;
        }
    }
}

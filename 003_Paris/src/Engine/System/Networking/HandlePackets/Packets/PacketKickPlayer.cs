/*
 * Carries an order to kick one player as a single-byte network ID and acts on that order when the
 * packet is read.
 */
using System.IO;
using Paris.Engine.System.Networking;

namespace Paris.Engine.System.Networking.HandlePackets.Packets
{
    public class PacketKickPlayer : PacketBase
    {
        public override void Write(BinaryWriter i_packetWriter, object i_data)
        {
            base.Write(i_packetWriter, i_data);
            // The unboxing cast needs i_data to be a boxed byte; any other type throws
            // InvalidCastException.
            byte netID = (byte)i_data;
            i_packetWriter.Write(netID);
        }

        public override bool Read(BinaryReader i_packetReader)
        {
            base.Read(i_packetReader);
            byte netID = i_packetReader.ReadByte();
            PlayerInfo playerInfo = PlayerManager.Singleton.GetPlayerByNetID(netID);
            // An unknown ID is ignored, and true is returned either way; a network player is
            // kicked by ID, and otherwise this side disconnects.
            if (playerInfo != null)
            {
                if (playerInfo.IsNetworkPlayer)
                {
                    NetworkManager.Singleton.KickPlayer(netID, false);
                }
                else
                {
                    NetworkManager.Singleton.Disconnect();
                }
            }
            return true;
        }
    }
}

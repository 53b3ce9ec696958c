namespace Paris.Engine.System.Networking.HandlePackets.Packets
{
    using global::System;
    using global::System.IO;

    using Paris.Engine.System.Networking.HandlePackets;
    using Paris.Engine.System.Networking.HandlePackets.Packets;

    public class PacketSyncNetworkIDs : PacketBase
    {
        public override void Write(BinaryWriter i_packetWriter, object i_data)
        {
            base.Write(i_packetWriter, i_data);

            PlayerManager.Singleton.WritePacket(i_packetWriter);
        }
        
        public override bool Read(BinaryReader i_packetReader)
        {
            base.Read(i_packetReader);
            
            // Reaching the end of the packet data means no more player entries are left, and false
            // ends the read loop.
            if (i_packetReader.BaseStream.Position >= m_dataEndPos)
            {
                // Only the host sends the synched player IDs back, once all of them have been read.
                if (NetworkManager.Singleton.IsHost)
                {
                    // Tell our clients they can sync their remote entities container now
                    NetworkManager.Singleton.PacketMan.Write((byte)PacketType.SynchPlayerManager, null, true);
                }              
                return false;
            }

            PlayerManager.Singleton.ReadPacket(i_packetReader);

            return true;
        }
    }
}

/*
 * Network packet that marks a player ready: Write puts the player ID byte after the base header,
 * and Read reads it back, calls PlayerManager.MarkPlayerReady and always returns true.
 */
using System.IO;

namespace Paris.Engine.System.Networking.Packets
{
    public class PacketPlayerReady : PacketBase
    {
        public override void Write(BinaryWriter i_packetWriter, object i_data)
        {
            base.Write(i_packetWriter, i_data);

            byte playerID = (byte)i_data;

            i_packetWriter.Write(playerID);
        }

        public override bool Read(BinaryReader i_packetReader)
        {
            base.Read(i_packetReader);

            byte playerID = i_packetReader.ReadByte();

            PlayerManager.Singleton.MarkPlayerReady(playerID);

            return true;
        }
    }
}

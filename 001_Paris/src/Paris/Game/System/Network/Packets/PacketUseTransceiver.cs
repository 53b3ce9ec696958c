/*
 * A one-byte packet carrying a TransceiverCall. On receipt the call is broadcast locally as a
 * UseTransceiver message with no sender, through the same static SendMessage that other code can
 * call directly.
 */
using Paris.Engine.System.Networking;
using Paris.Game.Data;
using System.IO;
using Paris.Engine.Messaging;

namespace Paris.Game.System.Network.Packets
{
    public class PacketUseTransceiver : PacketBase
    {
        public override void Write(BinaryWriter i_packetWriter, object i_data)
        {
            base.Write(i_packetWriter, i_data);

            TransceiverCall call = (TransceiverCall)i_data;
            // Because of the byte cast, TransceiverCall values above 255 would not survive the
            // round trip.
            i_packetWriter.Write((byte)call);
        }

        public override bool Read(BinaryReader i_packetReader)
        {
            base.Read(i_packetReader);

            TransceiverCall call = (TransceiverCall)i_packetReader.ReadByte();

            SendMessage(call);

            return true;
        }

        public static void SendMessage(TransceiverCall i_call)
        {
            MessageSystem.Singleton.SendMessage(null, (int)MessageType.UseTransceiver, new TransceiverParamInfo(i_call), false);
        }
    }
}

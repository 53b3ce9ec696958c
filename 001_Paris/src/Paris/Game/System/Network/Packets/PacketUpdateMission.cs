using Paris.Engine.System.Networking;
using Paris.Engine.Messaging;
using System.IO;

namespace Paris.Game.System.Network.Packets
{
    /// <summary>
    /// Carries no data: the remote machines raise MissionUpdate, so their mission UI follows the host's.
    /// </summary>
    public class PacketUpdateMission : PacketBase
    {
        public override bool Read(BinaryReader i_packetReader)
        {
            base.Read(i_packetReader);

            MessageSystem.Singleton.SendMessage(null, (int)MessageType.MissionUpdate);

            return true;
        }
    }
}

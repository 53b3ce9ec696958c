using Paris.Engine.System.Helper;
using Paris.Engine.System.Networking;
using Paris.Engine.Messaging;
using Paris.Game.Actor;
using System.IO;

namespace Paris.Game.System.Network.Packets
{
    /// <summary>
    /// Shares a Generous healing pulse with the other machines: the healer and the HP it gives.
    /// </summary>
    public class PacketTeamHeal : PacketBase
    {
        public class TeamHealExtraInfo : MessageExtraInfo
        {
            public int HP;
            public Player Healer;
        }

        public override void Write(BinaryWriter i_packetWriter, object i_data)
        {
            base.Write(i_packetWriter, i_data);

            TeamHealExtraInfo info = (TeamHealExtraInfo)i_data;
            Helpers.WriteObjectLink(i_packetWriter, info.Healer);
            i_packetWriter.Write(info.HP);
        }

        public override bool Read(BinaryReader i_packetReader)
        {
            base.Read(i_packetReader);

            TeamHealExtraInfo info = new TeamHealExtraInfo();
            info.Healer = Helpers.ReadObjectLink(i_packetReader) as Player;
            info.HP = i_packetReader.ReadInt32();

            // Received heals are rebroadcast locally as TeamHeal messages.
            MessageSystem.Singleton.SendMessage(info.Healer, (int)MessageType.TeamHeal, info);

            return true;
        }
    }
}

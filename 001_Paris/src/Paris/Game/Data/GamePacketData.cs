using Paris.Engine.System.Networking;
using Paris.Game.System.Network.Packets;

namespace Paris.Game.Data
{
	/// <summary>
	/// The game's packets, registered after the engine's; a packet's id is its place in the list,
	/// so they follow GamePacketType's order.
	/// </summary>
	public static class GamePacketData
	{
		public static readonly PacketBase[] GAMEPACKETS = new PacketBase[]
		{
			new PacketRaiseMessage(MessageType.MissionUpdate),
			new PacketShootProjectile(),
			new PacketRaiseMessage(MessageType.QuickLine),
			new PacketShootGrenade(),
			new PacketUseTransceiver(),
			new PacketTeamHeal(),
		};
	}
}

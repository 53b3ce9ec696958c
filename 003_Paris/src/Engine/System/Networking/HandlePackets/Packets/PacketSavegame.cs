/*
 * Carries one player's save data from server to client. Write sends the base header, then the
 * player's net ID, then the save payload. Read takes them back in that order, applies the payload
 * to the matching remote player's save and marks that player as updated over the network.
 */
using Paris.Engine;
using Paris.Engine.Context;
using Paris.Game;
using Paris.System;
using Paris.System.Helper;

using System.IO;

using Microsoft.Xna.Framework;

namespace Paris.Engine.System.Networking.HandlePackets.Packets
{
    /// <summary>
    /// Server to client only
    /// </summary>
    class PacketSavegame : PacketBase
    {
        public override void Write(BinaryWriter i_packetWriter, object i_data)
        {
            base.Write(i_packetWriter, i_data);

            PlayerInfo player = (PlayerInfo)i_data;

            i_packetWriter.Write(player.PlayerNetID);

            player.Save.WritePacket(i_packetWriter);
        }

        public override bool Read(BinaryReader i_packetReader)
        {
            base.Read(i_packetReader);
            byte playerNetId = i_packetReader.ReadByte();

            PlayerInfo player = PlayerManager.Singleton.GetPlayerByNetID(playerNetId);
            // The read stops before the save payload when the player is unknown, has no save, or
            // is the local player, so the local save is never overwritten from a packet. The
            // remaining bytes are left unread, and false is returned.
            if (player == null || player.Save == null || player.IsLocalPlayer)
                return false;

            player.Save.ReadPacket(i_packetReader);

            // The flag is set only after the payload has been applied, marking this player's save
            // as changed by the network.
            player.NetworkUpdated = true;
            return true;

        }

    }
}

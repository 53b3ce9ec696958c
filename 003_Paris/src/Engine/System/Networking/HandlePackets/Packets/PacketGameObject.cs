/*
 * Network packet carrying one GameObject2d's state. After the base size header, Write adds the
 * object's Guid and lets the object append its own payload. Read resolves the Guid in the registry
 * and hands the rest to that object. Read returns false without consuming the payload when no
 * scene is active or the object is unknown or not initialized, leaving the remaining bytes for
 * Skip.
 */
using System;
using System.IO;

using Paris.Engine.System.Helper;

namespace Paris.Engine.System.Networking.HandlePackets.Packets
{
    public class PacketGameObject : PacketBase
    {
        public override void Write(BinaryWriter i_packetWriter, object i_data)
        {
            base.Write(i_packetWriter, i_data);
            // i_data must be a GameObject2d; any other type throws InvalidCastException here.
            GameObject2d gameObject = (GameObject2d)i_data;
            i_packetWriter.WriteGuid(gameObject.Id);
            gameObject.WritePacket(i_packetWriter);
        }

        public override bool Read(BinaryReader i_packetReader)
        {
            if (!base.Read(i_packetReader))
                return false;
            Guid guid = i_packetReader.ReadGuid();

            GameObject2d gameObject = Scene.Scene2d.Active != null ? GameObject.GameObjectRegistry.Singleton.Resolve(guid) : null;
            if (gameObject == null || !gameObject.Initialized)
                return false;

            return gameObject.ReadPacket(i_packetReader);
        }
    }
}

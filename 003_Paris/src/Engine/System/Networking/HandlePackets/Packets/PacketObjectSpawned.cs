using System;
using System.IO;

using Microsoft.Xna.Framework;

using Paris.Engine.Scene;
using Paris.Engine.System.Helper;

namespace Paris.Engine.System.Networking.HandlePackets.Packets
{
    /// <summary>
    /// What GameObjectPoolManager sends when it spawns a pooled object for the network: the actor
    /// template and the Guid the object is registered under.
    /// </summary>
    public struct PooledGameObjectInfo
    {
        public string m_sActorTemplate;
        public Guid m_id;
        public PooledGameObjectInfo(string i_sActorTemplate, Guid i_id)
        {
            m_sActorTemplate = i_sActorTemplate;
            m_id = i_id;
        }
    }

    /// <summary>
    /// The payload is the actor template followed by the object's 16-byte Guid. The receiver spawns
    /// the same template from its own pool under that Guid; the object's state follows in its
    /// GameObject packets.
    /// </summary>
    public class PacketObjectSpawned : PacketBase
    {
        public override void Write(BinaryWriter i_packetWriter, object i_data)
        {
            base.Write(i_packetWriter, i_data);
            PooledGameObjectInfo info = (PooledGameObjectInfo)i_data;
            i_packetWriter.Write(info.m_sActorTemplate);
            i_packetWriter.WriteGuid(info.m_id);
        }

        public override bool Read(BinaryReader i_packetReader)
        {
            if (!base.Read(i_packetReader))
                return false;
            string actorTemplate = i_packetReader.ReadString();
            Guid guid = i_packetReader.ReadGuid();

            // Spawning needs an active scene to put the object in.
            if (Scene2d.Active == null)
                return false;

            return GameObjectPoolManager.Singleton.SpawnObject(actorTemplate, Vector3.Zero, guid) != null;
        }
    }
}

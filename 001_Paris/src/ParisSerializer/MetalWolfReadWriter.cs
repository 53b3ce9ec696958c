/*
 * Serializes a MetalWolf through BossReadWriter alone; neither value of
 * ParisObject.SerializingInstances adds fields, so its bytes are exactly the base class's. It
 * still supplies its own dependency entries and the linked type name.
 */
namespace ParisSerializer
{
    using Paris.Engine;
    using Paris.Game.Actor;
    using System;
    using System.Collections.Generic;
    using System.IO;

    public class MetalWolfReadWriter : BossReadWriter
    {
        public override List<string> GetDendencies(object obj)
        {
            MetalWolf wolf = (MetalWolf) obj;
            List<string> dendencies = base.GetDendencies(obj);
            dendencies.Add("ParisSerializer.MetalWolfReadWriter");
            // Forward slashes are turned into backslashes before the path is listed.
            dendencies.Add("Paris/Game/ParisSerializer/Paris/Game/Actor/MetalWolfSerializer.cs".Replace("/", @"\"));
            return dendencies;
        }

        public override string LinkedClass()
        {
            return "Paris.Game.Actor.MetalWolf";
        }

        public override void Read(BinaryReader reader, ref object obj)
        {
            if (obj == null)
            {
                // Creating the object before base.Read means the base class fills a MetalWolf
                // rather than receiving null.
                obj = new MetalWolf();
            }
            base.Read(reader, ref obj);
            MetalWolf wolf = (MetalWolf) obj;
            if (ParisObject.SerializingInstances)
            {
            }
            else
            {
            }
        }

        public override void Write(BinaryWriter writer, object obj)
        {
            base.Write(writer, obj);
            MetalWolf wolf = (MetalWolf) obj;
            if (ParisObject.SerializingInstances)
            {
            }
            else
            {
            }
        }
    }
}

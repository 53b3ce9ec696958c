/*
 * Serializes an MKActor by deferring wholly to Actor2dReadWriter; neither value of
 * ParisObject.SerializingInstances adds bytes after the base data. What this class adds is its
 * dependency entries and the linked type name returned by LinkedClass.
 */
namespace ParisSerializer
{
    using Paris.Engine;
    using Paris.Game.Actor;
    using System;
    using System.Collections.Generic;
    using System.IO;

    public class MKActorReadWriter : Actor2dReadWriter
    {
        public override List<string> GetDendencies(object obj)
        {
            MKActor mkactor = (MKActor) obj;
            List<string> dendencies = base.GetDendencies(obj);
            dendencies.Add("ParisSerializer.MKActorReadWriter");
            // Forward slashes become backslashes in the stored path.
            dendencies.Add("Paris/Game/ParisSerializer/Paris/Game/Actor/MKActorSerializer.cs".Replace("/", @"\"));
            return dendencies;
        }

        public override string LinkedClass()
        {
            return "Paris.Game.Actor.MKActor";
        }

        public override void Read(BinaryReader reader, ref object obj)
        {
            if (obj == null)
            {
                // Created only for a null target so that base.Read fills an MKActor and the cast
                // below succeeds.
                obj = new MKActor();
            }
            base.Read(reader, ref obj);
            MKActor mkactor = (MKActor) obj;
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
            MKActor mkactor = (MKActor) obj;
            if (ParisObject.SerializingInstances)
            {
            }
            else
            {
            }
        }
    }
}

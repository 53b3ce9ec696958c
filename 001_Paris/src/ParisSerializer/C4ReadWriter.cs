/*
 * Serializes a C4 by delegating entirely to PickupReadWriter: neither value of
 * ParisObject.SerializingInstances adds fields, so a C4 occupies the same bytes as its base data.
 * The class still registers its own name and dependency path, and LinkedClass returns the C4 type
 * name.
 */
namespace ParisSerializer
{
    using Paris.Engine;
    using Paris.Game.Actor.Objects;
    using System;
    using System.Collections.Generic;
    using System.IO;

    public class C4ReadWriter : PickupReadWriter
    {
        public override List<string> GetDendencies(object obj)
        {
            C4 c = (C4) obj;
            List<string> dendencies = base.GetDendencies(obj);
            dendencies.Add("ParisSerializer.C4ReadWriter");
            dendencies.Add("Paris/Game/ParisSerializer/Paris/Game/Actor/Objects/C4Serializer.cs".Replace("/", @"\"));
            return dendencies;
        }

        public override string LinkedClass()
        {
            return "Paris.Game.Actor.Objects.C4";
        }

        public override void Read(BinaryReader reader, ref object obj)
        {
            if (obj == null)
            {
                // Creating the C4 before base.Read gives the base class a non-null object of the
                // derived type to fill.
                obj = new C4();
            }
            base.Read(reader, ref obj);
            C4 c = (C4) obj;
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
            C4 c = (C4) obj;
            if (ParisObject.SerializingInstances)
            {
            }
            else
            {
            }
        }
    }
}

/*
 * Serializes a Mandrake after the EnemyReadWriter data, adding a single variant value only when
 * ParisObject.SerializingInstances is set. GetDendencies lists the nested Mandrake+Variant enum
 * alongside this reader, and Read and Write run the base class first so its bytes precede the
 * variant.
 */
namespace ParisSerializer
{
    using Paris.Engine;
    using Paris.Game.Actor;
    using System;
    using System.Collections.Generic;
    using System.IO;

    public class MandrakeReadWriter : EnemyReadWriter
    {
        public override List<string> GetDendencies(object obj)
        {
            Mandrake mandrake = (Mandrake) obj;
            List<string> dendencies = base.GetDendencies(obj);
            dendencies.Add("ParisSerializer.MandrakeReadWriter");
            dendencies.Add("Paris/Game/ParisSerializer/Paris/Game/Actor/MandrakeSerializer.cs".Replace("/", @"\"));
            dendencies.Add("Paris.Game.Actor.Mandrake+Variant");
            return dendencies;
        }

        public override string LinkedClass()
        {
            return "Paris.Game.Actor.Mandrake";
        }

        public override void Read(BinaryReader reader, ref object obj)
        {
            if (obj == null)
            {
                // Creating it here keeps base.Read from seeing null.
                obj = new Mandrake();
            }
            base.Read(reader, ref obj);
            Mandrake mandrake = (Mandrake) obj;
            if (ParisObject.SerializingInstances)
            {
                // Four bytes are cast to Mandrake.Variant with no range check, mirroring the int
                // cast in Write; in the other mode nothing is read here.
                mandrake.MandrakeVariant = (Mandrake.Variant) reader.ReadInt32();
            }
            else
            {
            }
        }

        public override void Write(BinaryWriter writer, object obj)
        {
            base.Write(writer, obj);
            Mandrake mandrake = (Mandrake) obj;
            if (ParisObject.SerializingInstances)
            {
                writer.Write((int) mandrake.MandrakeVariant);
            }
            else
            {
            }
        }
    }
}

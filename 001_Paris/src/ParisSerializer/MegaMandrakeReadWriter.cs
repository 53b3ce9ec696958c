/*
 * Serializes a MegaMandrake after the BossReadWriter data, adding one flag only when
 * ParisObject.SerializingInstances is set. Read and Write both run the base class first and then
 * handle the flag, so the two directions stay aligned byte for byte.
 */
namespace ParisSerializer
{
    using Paris.Engine;
    using Paris.Game.Actor;
    using System;
    using System.Collections.Generic;
    using System.IO;

    public class MegaMandrakeReadWriter : BossReadWriter
    {
        public override List<string> GetDendencies(object obj)
        {
            MegaMandrake mandrake = (MegaMandrake) obj;
            List<string> dendencies = base.GetDendencies(obj);
            dendencies.Add("ParisSerializer.MegaMandrakeReadWriter");
            dendencies.Add("Paris/Game/ParisSerializer/Paris/Game/Actor/MegaMandrakeSerializer.cs".Replace("/", @"\"));
            return dendencies;
        }

        public override string LinkedClass()
        {
            return "Paris.Game.Actor.MegaMandrake";
        }

        public override void Read(BinaryReader reader, ref object obj)
        {
            if (obj == null)
            {
                // Only a null target is replaced, so base.Read works on this derived object.
                obj = new MegaMandrake();
            }
            base.Read(reader, ref obj);
            MegaMandrake mandrake = (MegaMandrake) obj;
            if (ParisObject.SerializingInstances)
            {
                // A single byte, matching the bool that Write emits.
                mandrake.SkipIntro = reader.ReadBoolean();
            }
            else
            {
            }
        }

        public override void Write(BinaryWriter writer, object obj)
        {
            base.Write(writer, obj);
            MegaMandrake mandrake = (MegaMandrake) obj;
            if (ParisObject.SerializingInstances)
            {
                // Nothing is written for this class in the other mode.
                writer.Write(mandrake.SkipIntro);
            }
            else
            {
            }
        }
    }
}

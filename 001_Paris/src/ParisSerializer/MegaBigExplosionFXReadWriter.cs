/*
 * Serializes a MegaBigExplosionFX entirely through GameObject2dReadWriter: the branches on
 * ParisObject.SerializingInstances are both empty, so no bytes follow the base data in either
 * direction. The class contributes its own dependency entries, with the path converted to
 * backslashes, and the linked type name.
 */
namespace ParisSerializer
{
    using Paris.Engine;
    using Paris.Game.Actor;
    using System;
    using System.Collections.Generic;
    using System.IO;

    public class MegaBigExplosionFXReadWriter : GameObject2dReadWriter
    {
        public override List<string> GetDendencies(object obj)
        {
            MegaBigExplosionFX megaBigExplosionFX = (MegaBigExplosionFX) obj;
            List<string> dendencies = base.GetDendencies(obj);
            dendencies.Add("ParisSerializer.MegaBigExplosionFXReadWriter");
            dendencies.Add("Paris/Game/ParisSerializer/Paris/Game/Actor/MegaBigExplosionFXSerializer.cs".Replace("/", @"\"));
            return dendencies;
        }

        public override string LinkedClass()
        {
            return "Paris.Game.Actor.MegaBigExplosionFX";
        }

        public override void Read(BinaryReader reader, ref object obj)
        {
            if (obj == null)
            {
                // Made before base.Read so the base class fills this derived object; when the
                // caller already supplies one, it is reused.
                obj = new MegaBigExplosionFX();
            }
            base.Read(reader, ref obj);
            MegaBigExplosionFX megaBigExplosionFX = (MegaBigExplosionFX) obj;
            if (ParisObject.SerializingInstances)
            {
            }
            else
            {
            }
        }

        public override void Write(BinaryWriter writer, object obj)
        {
            // Write adds nothing after the base data, which keeps it in step with Read.
            base.Write(writer, obj);
            MegaBigExplosionFX megaBigExplosionFX = (MegaBigExplosionFX) obj;
            if (ParisObject.SerializingInstances)
            {
            }
            else
            {
            }
        }
    }
}

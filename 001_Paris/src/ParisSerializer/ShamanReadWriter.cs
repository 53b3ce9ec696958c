/*
 * Serializes a Shaman on top of EnemyReadWriter. Its only addition is the LookAt flag, stored as
 * one boolean byte, and only while ParisObject.SerializingInstances is set.
 */
using Paris.Engine;
using Paris.Game.Actor;
using System.Collections.Generic;
using System.IO;

namespace ParisSerializer
{
    public class ShamanReadWriter : EnemyReadWriter
    {
        #region ParisObject Methods (4) 

        public override string LinkedClass()
        {
            return "Paris.Game.Actor.Shaman";
        }

        public override void Read(BinaryReader reader, ref object obj)
        {
            // When obj is null, a Shaman is created first, so the base read and the cast target
            // the concrete type.
            if (obj == null) obj = new Shaman();
            base.Read(reader, ref obj);
            Shaman template = (Shaman)obj;

            if (ParisObject.SerializingInstances)
            {
                // LookAt is read after all base data, because Write puts it after base.Write's
                // output.
                template.LookAt = reader.ReadBoolean();
            }
            else
            {
            }
        }

        public override void Write(BinaryWriter writer, object obj)
        {
            base.Write(writer, obj);
            Shaman template = (Shaman)obj;

            if (ParisObject.SerializingInstances)
            {
                // Writes one byte, 1 for true and 0 for false, matching ReadBoolean in Read.
                writer.Write(template.LookAt);
            }
            else
            {
            }
        }

        public override List<string> GetDendencies(object obj)
        {
            Shaman template = (Shaman)obj;
            List<string> tmp = base.GetDendencies(obj);
            // The base call's list is extended with this class's two entries.
            tmp.Add("ParisSerializer.ShamanReadWriter");
            tmp.Add("Paris\\Game\\ParisSerializer\\Paris\\Game\\Actor\\ShamanSerializer.cs");
            return tmp;
        }

        #endregion ParisObject Methods 
    }
}

/*
 * Serializes a TinyCom over BossReadWriter. PartMaxHP is stored as an Int32 only in the template
 * branch, when ParisObject.SerializingInstances is false. Instance data carries nothing beyond the
 * boss fields.
 */
using Paris.Engine;
using Paris.Game.Actor;
using System.Collections.Generic;
using System.IO;

namespace ParisSerializer
{
    public class TinyComReadWriter : BossReadWriter
    {
        #region ParisObject Methods (4) 

        public override string LinkedClass()
        {
            return "Paris.Game.Actor.TinyCom";
        }

        public override void Read(BinaryReader reader, ref object obj)
        {
            // For a null obj, a TinyCom is created first, so the base read and the cast use the
            // concrete type.
            if (obj == null) obj = new TinyCom();
            base.Read(reader, ref obj);
            TinyCom template = (TinyCom)obj;

            if (ParisObject.SerializingInstances)
            {
            }
            else
            {
                // PartMaxHP comes after the boss data, four bytes, because Write places it there.
                // A value of 500 written as an Int32 reads back as 500.
                template.PartMaxHP = reader.ReadInt32();
            }
        }

        public override void Write(BinaryWriter writer, object obj)
        {
            base.Write(writer, obj);
            TinyCom template = (TinyCom)obj;

            if (ParisObject.SerializingInstances)
            {
            }
            else
            {
                // Written only for templates, matching the else branch in Read.
                writer.Write(template.PartMaxHP);
            }
        }

        public override List<string> GetDendencies(object obj)
        {
            TinyCom template = (TinyCom)obj;
            List<string> tmp = base.GetDendencies(obj);
            tmp.Add("ParisSerializer.TinyComReadWriter");
            // Entries from BossReadWriter's list come first, followed by this class's two.
            tmp.Add("Paris\\Game\\ParisSerializer\\Paris\\Game\\Actor\\TinyComSerializer.cs");
            return tmp;
        }

        #endregion ParisObject Methods 
    }
}

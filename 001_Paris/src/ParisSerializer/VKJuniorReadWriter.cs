/*
 * Serializes a VKJunior on top of ViolenceKingReadWriter. In the template branch it adds
 * SecondFormMaxHP as an Int32 after all data written by the ViolenceKing and boss chain. Instances
 * add nothing.
 */
using Paris.Engine;
using Paris.Game.Actor;
using System.Collections.Generic;
using System.IO;

namespace ParisSerializer
{
    public class VKJuniorReadWriter : ViolenceKingReadWriter
    {
        #region ParisObject Methods (4) 

        public override string LinkedClass()
        {
            return "Paris.Game.Actor.VKJunior";
        }

        public override void Read(BinaryReader reader, ref object obj)
        {
            // The VKJunior must exist before base.Read, because ViolenceKingReadWriter.Read
            // creates no object and casts obj straight to ViolenceKing.
            if (obj == null) obj = new VKJunior();
            base.Read(reader, ref obj);
            VKJunior template = (VKJunior)obj;

            if (ParisObject.SerializingInstances)
            {
            }
            else
            {
                // Read after the ViolenceKing data, matching Write. For example, 800 is stored as
                // a four-byte Int32 and read back unchanged.
                template.SecondFormMaxHP = reader.ReadInt32();
            }
        }

        public override void Write(BinaryWriter writer, object obj)
        {
            base.Write(writer, obj);
            VKJunior template = (VKJunior)obj;

            if (ParisObject.SerializingInstances)
            {
            }
            else
            {
                // Written only when ParisObject.SerializingInstances is false, the same condition
                // under which Read expects it.
                writer.Write(template.SecondFormMaxHP);
            }
        }

        public override List<string> GetDendencies(object obj)
        {
            VKJunior template = (VKJunior)obj;
            List<string> tmp = base.GetDendencies(obj);
            tmp.Add("ParisSerializer.VKJuniorReadWriter");
            // These entries follow those from ViolenceKingReadWriter and its bases.
            tmp.Add("Paris\\Game\\ParisSerializer\\Paris\\Game\\Actor\\VKJuniorSerializer.cs");
            return tmp;
        }

        #endregion ParisObject Methods 
    }
}

/*
 * Reads and writes a VKSenior through ViolenceKingReadWriter. It stores no data of its own in
 * either branch.
 */
using Paris.Engine;
using Paris.Game.Actor;
using System.Collections.Generic;
using System.IO;

namespace ParisSerializer
{
    public class VKSeniorReadWriter : ViolenceKingReadWriter
    {
        #region ParisObject Methods (4) 

        public override string LinkedClass()
        {
            return "Paris.Game.Actor.VKSenior";
        }

        public override void Read(BinaryReader reader, ref object obj)
        {
            // The VKSenior is created here, before base.Read, because ViolenceKingReadWriter.Read
            // constructs nothing for a null obj.
            if (obj == null) obj = new VKSenior();
            base.Read(reader, ref obj);
            VKSenior template = (VKSenior)obj;

            if (ParisObject.SerializingInstances)
            {
            }
            else
            {
            }
        }

        public override void Write(BinaryWriter writer, object obj)
        {
            // ViolenceKing data is written first, mirroring Read. Any VKSenior field must follow
            // this call.
            base.Write(writer, obj);
            VKSenior template = (VKSenior)obj;

            if (ParisObject.SerializingInstances)
            {
            }
            else
            {
            }
        }

        public override List<string> GetDendencies(object obj)
        {
            VKSenior template = (VKSenior)obj;
            List<string> tmp = base.GetDendencies(obj);
            tmp.Add("ParisSerializer.VKSeniorReadWriter");
            // Appended after the entries collected by ViolenceKingReadWriter.
            tmp.Add("Paris\\Game\\ParisSerializer\\Paris\\Game\\Actor\\VKSeniorSerializer.cs");
            return tmp;
        }

        #endregion ParisObject Methods 
    }
}

/*
 * Serializes the data BossReadWriter covers for a ViolenceKing. It also serves as the base of the
 * VKJunior and VKSenior read-writers, which call its Read and Write before handling their own
 * fields.
 */
using Paris.Engine;
using Paris.Game.Actor;
using System.Collections.Generic;
using System.IO;

namespace ParisSerializer
{
    public class ViolenceKingReadWriter : BossReadWriter
    {
        #region ParisObject Methods (4) 

        public override string LinkedClass()
        {
            return "Paris.Game.Actor.ViolenceKing";
        }

        public override void Read(BinaryReader reader, ref object obj)
        {
            // obj must already hold a ViolenceKing or subclass here, since nothing is created for
            // null and the cast below needs an instance. The VKJunior and VKSenior read-writers
            // build theirs before calling in.
            base.Read(reader, ref obj);
            ViolenceKing template = (ViolenceKing)obj;

            if (ParisObject.SerializingInstances)
            {
            }
            else
            {
            }
        }

        public override void Write(BinaryWriter writer, object obj)
        {
            // Boss data is written first, the same order Read follows.
            base.Write(writer, obj);
            ViolenceKing template = (ViolenceKing)obj;

            if (ParisObject.SerializingInstances)
            {
            }
            else
            {
            }
        }

        public override List<string> GetDendencies(object obj)
        {
            ViolenceKing template = (ViolenceKing)obj;
            List<string> tmp = base.GetDendencies(obj);
            tmp.Add("ParisSerializer.ViolenceKingReadWriter");
            // Subclasses append their own entries after these two.
            tmp.Add("Paris\\Game\\ParisSerializer\\Paris\\Game\\Actor\\ViolenceKingSerializer.cs");
            return tmp;
        }

        #endregion ParisObject Methods 
    }
}

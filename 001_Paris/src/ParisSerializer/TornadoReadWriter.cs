/*
 * Reads and writes a Tornado through Actor2dReadWriter. It stores nothing of its own in either
 * branch.
 */
using Paris.Engine;
using Paris.Game.Actor;
using System.Collections.Generic;
using System.IO;

namespace ParisSerializer
{   
    public class TornadoReadWriter : Actor2dReadWriter
    {
        #region ParisObject Methods (4) 

        public override string LinkedClass()
        {
            return "Paris.Game.Actor.Tornado";
        }

        public override void Read(BinaryReader reader, ref object obj)
        {
            // A null obj is replaced by a new Tornado before the base read. That lets the base
            // fill the concrete type, and ref returns it.
            if (obj == null) obj = new Tornado();
            base.Read(reader, ref obj);
            Tornado template = (Tornado)obj;

            if (ParisObject.SerializingInstances)
            {
            }
            else
            {
            }
        }

        public override void Write(BinaryWriter writer, object obj)
        {
            // The base is written first, mirroring Read. Any new field must follow this call in
            // both methods.
            base.Write(writer, obj);
            Tornado template = (Tornado)obj;

            if (ParisObject.SerializingInstances)
            {
            }
            else
            {
            }
        }

        public override List<string> GetDendencies(object obj)
        {
            Tornado template = (Tornado)obj;
            List<string> tmp = base.GetDendencies(obj);
            tmp.Add("ParisSerializer.TornadoReadWriter");
            // Extends the base call's list with this type name and a source path.
            tmp.Add("Paris\\Game\\ParisSerializer\\Paris\\Game\\Actor\\TornadoSerializer.cs");
            return tmp;
        }

        #endregion ParisObject Methods 
    }
}

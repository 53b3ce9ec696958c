/*
 * Reads and writes a Snail through EnemyReadWriter. No extra data is stored for instances or
 * templates.
 */
using Paris.Engine;
using Paris.Game.Actor;
using System.Collections.Generic;
using System.IO;

namespace ParisSerializer
{
    public class SnailReadWriter : EnemyReadWriter
    {
        #region ParisObject Methods (4) 

        public override string LinkedClass()
        {
            return "Paris.Game.Actor.Snail";
        }

        public override void Read(BinaryReader reader, ref object obj)
        {
            // For a null obj, a new Snail is created before the base read. The caller gets it
            // through ref.
            if (obj == null) obj = new Snail();
            base.Read(reader, ref obj);
            Snail template = (Snail)obj;

            if (ParisObject.SerializingInstances)
            {
            }
            else
            {
            }
        }

        public override void Write(BinaryWriter writer, object obj)
        {
            // The base output comes first, as in Read, so both sides consume bytes in one order.
            base.Write(writer, obj);
            Snail template = (Snail)obj;

            if (ParisObject.SerializingInstances)
            {
            }
            else
            {
            }
        }

        public override List<string> GetDendencies(object obj)
        {
            Snail template = (Snail)obj;
            List<string> tmp = base.GetDendencies(obj);
            tmp.Add("ParisSerializer.SnailReadWriter");
            // Extends the base call's list with this type name and a source path.
            tmp.Add("Paris\\Game\\ParisSerializer\\Paris\\Game\\Actor\\SnailSerializer.cs");
            return tmp;
        }

        #endregion ParisObject Methods 
    }
}

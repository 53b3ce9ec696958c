/*
 * Reads and writes a TempleArc through EnemyReadWriter alone. Neither the instance nor the
 * template branch stores anything.
 */
using Paris.Engine;
using Paris.Game.Actor;
using System.Collections.Generic;
using System.IO;

namespace ParisSerializer
{
    public class TempleArcReadWriter : EnemyReadWriter
    {
        #region ParisObject Methods (4) 

        public override string LinkedClass()
        {
            return "Paris.Game.Actor.TempleArc";
        }

        public override void Read(BinaryReader reader, ref object obj)
        {
            // A missing obj is replaced with a TempleArc before the base read, and ref returns it
            // to the caller.
            if (obj == null) obj = new TempleArc();
            base.Read(reader, ref obj);
            TempleArc template = (TempleArc)obj;

            if (ParisObject.SerializingInstances)
            {
            }
            else
            {
            }
        }

        public override void Write(BinaryWriter writer, object obj)
        {
            // Base data is written first, matching Read's order.
            base.Write(writer, obj);
            TempleArc template = (TempleArc)obj;

            if (ParisObject.SerializingInstances)
            {
            }
            else
            {
            }
        }

        public override List<string> GetDendencies(object obj)
        {
            TempleArc template = (TempleArc)obj;
            List<string> tmp = base.GetDendencies(obj);
            tmp.Add("ParisSerializer.TempleArcReadWriter");
            // The qualified name and source path follow the base call's entries.
            tmp.Add("Paris\\Game\\ParisSerializer\\Paris\\Game\\Actor\\TempleArcSerializer.cs");
            return tmp;
        }

        #endregion ParisObject Methods 
    }
}

/*
 * Reads and writes a Scanner entirely through EnemyReadWriter. Neither branch on
 * ParisObject.SerializingInstances adds data, so the stream holds only what the base writes.
 */
using Paris.Engine;
using Paris.Game.Actor;
using System.Collections.Generic;
using System.IO;

namespace ParisSerializer
{
    public class ScannerReadWriter : EnemyReadWriter
    {
        #region ParisObject Methods (4) 

        public override string LinkedClass()
        {
            return "Paris.Game.Actor.Scanner";
        }

        public override void Read(BinaryReader reader, ref object obj)
        {
            // When obj is null, a new Scanner is created before the base read. The base then fills
            // the concrete type, the cast below succeeds, and the ref parameter hands the new
            // instance back to the caller.
            if (obj == null) obj = new Scanner();
            base.Read(reader, ref obj);
            Scanner template = (Scanner)obj;

            if (ParisObject.SerializingInstances)
            {
            }
            else
            {
            }
        }

        public override void Write(BinaryWriter writer, object obj)
        {
            // The base is written first, in the same order Read consumes it.
            base.Write(writer, obj);
            Scanner template = (Scanner)obj;

            if (ParisObject.SerializingInstances)
            {
            }
            else
            {
            }
        }

        public override List<string> GetDendencies(object obj)
        {
            Scanner template = (Scanner)obj;
            List<string> tmp = base.GetDendencies(obj);
            // Adds this read-writer's type name and a source path to the list returned by the base
            // call.
            tmp.Add("ParisSerializer.ScannerReadWriter");
            tmp.Add("Paris\\Game\\ParisSerializer\\Paris\\Game\\Actor\\ScannerSerializer.cs");
            return tmp;
        }

        #endregion ParisObject Methods 
    }
}

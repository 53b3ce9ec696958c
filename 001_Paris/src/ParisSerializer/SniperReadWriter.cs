/*
 * Serializes a Sniper over EnemyReadWriter. It adds the LookAt flag as a single boolean byte,
 * written and read only while ParisObject.SerializingInstances is set.
 */
using Paris.Engine;
using Paris.Game.Actor;
using System.Collections.Generic;
using System.IO;

namespace ParisSerializer
{
    public class SniperReadWriter : EnemyReadWriter
    {
        #region ParisObject Methods (4) 

        public override string LinkedClass()
        {
            return "Paris.Game.Actor.Sniper";
        }

        public override void Read(BinaryReader reader, ref object obj)
        {
            // A null obj becomes a new Sniper before base.Read, so the base fills a Sniper.
            if (obj == null) obj = new Sniper();
            base.Read(reader, ref obj);
            Sniper template = (Sniper)obj;

            if (ParisObject.SerializingInstances)
            {
                // LookAt sits after the base data in the stream, matching where Write places it.
                // Reading it before base.Read would shift every later byte.
                template.LookAt = reader.ReadBoolean();
            }
            else
            {
            }
        }

        public override void Write(BinaryWriter writer, object obj)
        {
            base.Write(writer, obj);
            Sniper template = (Sniper)obj;

            if (ParisObject.SerializingInstances)
            {
                // One byte, written after the base data, is read back by ReadBoolean.
                writer.Write(template.LookAt);
            }
            else
            {
            }
        }

        public override List<string> GetDendencies(object obj)
        {
            Sniper template = (Sniper)obj;
            List<string> tmp = base.GetDendencies(obj);
            tmp.Add("ParisSerializer.SniperReadWriter");
            // The base call's list gets this class's two entries appended.
            tmp.Add("Paris\\Game\\ParisSerializer\\Paris\\Game\\Actor\\SniperSerializer.cs");
            return tmp;
        }

        #endregion ParisObject Methods 
    }
}

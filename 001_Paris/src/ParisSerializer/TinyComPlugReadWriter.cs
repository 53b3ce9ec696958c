/*
 * Reads and writes a TinyComPlug through CharacterReadWriter, not EnemyReadWriter. Neither branch
 * stores extra data.
 */
using Paris.Engine;
using Paris.Game.Actor;
using System.Collections.Generic;
using System.IO;

namespace ParisSerializer
{
    public class TinyComPlugReadWriter : CharacterReadWriter
    {
        #region ParisObject Methods (4) 

        public override string LinkedClass()
        {
            return "Paris.Game.Actor.TinyComPlug";
        }

        public override void Read(BinaryReader reader, ref object obj)
        {
            // A null obj is replaced with a new TinyComPlug before base.Read. The ref parameter
            // passes it back.
            if (obj == null) obj = new TinyComPlug();
            base.Read(reader, ref obj);
            TinyComPlug template = (TinyComPlug)obj;

            if (ParisObject.SerializingInstances)
            {
            }
            else
            {
            }
        }

        public override void Write(BinaryWriter writer, object obj)
        {
            // Base output comes first, as in Read, so both sides stay aligned byte for byte.
            base.Write(writer, obj);
            TinyComPlug template = (TinyComPlug)obj;

            if (ParisObject.SerializingInstances)
            {
            }
            else
            {
            }
        }

        public override List<string> GetDendencies(object obj)
        {
            TinyComPlug template = (TinyComPlug)obj;
            List<string> tmp = base.GetDendencies(obj);
            tmp.Add("ParisSerializer.TinyComPlugReadWriter");
            // Appends the name and source path after the entries returned by CharacterReadWriter's
            // GetDendencies.
            tmp.Add("Paris\\Game\\ParisSerializer\\Paris\\Game\\Actor\\TinyComPlugSerializer.cs");
            return tmp;
        }

        #endregion ParisObject Methods 
    }
}

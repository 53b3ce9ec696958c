/*
 * Reads and writes a TinyComPart through EnemyReadWriter. Neither branch adds data of its own.
 */
using Paris.Engine;
using Paris.Game.Actor;
using System.Collections.Generic;
using System.IO;

namespace ParisSerializer
{
    public class TinyComPartReadWriter : EnemyReadWriter
    {
        #region ParisObject Methods (4) 

        public override string LinkedClass()
        {
            return "Paris.Game.Actor.TinyComPart";
        }

        public override void Read(BinaryReader reader, ref object obj)
        {
            // When obj is null, a TinyComPart is created so that base.Read fills it and the cast
            // below holds.
            if (obj == null) obj = new TinyComPart();
            base.Read(reader, ref obj);
            TinyComPart template = (TinyComPart)obj;

            if (ParisObject.SerializingInstances)
            {
            }
            else
            {
            }
        }

        public override void Write(BinaryWriter writer, object obj)
        {
            // The base is written before anything else, the same order Read uses. Fields added
            // later must follow this call in both methods.
            base.Write(writer, obj);
            TinyComPart template = (TinyComPart)obj;

            if (ParisObject.SerializingInstances)
            {
            }
            else
            {
            }
        }

        public override List<string> GetDendencies(object obj)
        {
            TinyComPart template = (TinyComPart)obj;
            List<string> tmp = base.GetDendencies(obj);
            tmp.Add("ParisSerializer.TinyComPartReadWriter");
            // The base call's list is extended with this class's name and path.
            tmp.Add("Paris\\Game\\ParisSerializer\\Paris\\Game\\Actor\\TinyComPartSerializer.cs");
            return tmp;
        }

        #endregion ParisObject Methods 
    }
}

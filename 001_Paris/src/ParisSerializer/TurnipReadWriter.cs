/*
 * Reads and writes a Turnip through EnemyReadWriter only. Both branches on
 * ParisObject.SerializingInstances are empty.
 */
using Paris.Engine;
using Paris.Game.Actor;
using System.Collections.Generic;
using System.IO;

namespace ParisSerializer
{
    public class TurnipReadWriter : EnemyReadWriter
    {
        #region ParisObject Methods (4) 

        public override string LinkedClass()
        {
            return "Paris.Game.Actor.Turnip";
        }

        public override void Read(BinaryReader reader, ref object obj)
        {
            // With a null obj, a Turnip is constructed first, so base.Read fills it and the cast
            // succeeds.
            if (obj == null) obj = new Turnip();
            base.Read(reader, ref obj);
            Turnip template = (Turnip)obj;

            if (ParisObject.SerializingInstances)
            {
            }
            else
            {
            }
        }

        public override void Write(BinaryWriter writer, object obj)
        {
            // Writing the base first matches the order in which Read consumes data.
            base.Write(writer, obj);
            Turnip template = (Turnip)obj;

            if (ParisObject.SerializingInstances)
            {
            }
            else
            {
            }
        }

        public override List<string> GetDendencies(object obj)
        {
            Turnip template = (Turnip)obj;
            List<string> tmp = base.GetDendencies(obj);
            tmp.Add("ParisSerializer.TurnipReadWriter");
            // The name and path are appended to the list from the base call.
            tmp.Add("Paris\\Game\\ParisSerializer\\Paris\\Game\\Actor\\TurnipSerializer.cs");
            return tmp;
        }

        #endregion ParisObject Methods 
    }
}

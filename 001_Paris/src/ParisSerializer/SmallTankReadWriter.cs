/*
 * Reads and writes a SmallTank using only EnemyReadWriter. Both branches on
 * ParisObject.SerializingInstances are empty.
 */
using Paris.Engine;
using Paris.Game.Actor;
using System.Collections.Generic;
using System.IO;

namespace ParisSerializer
{
    public class SmallTankReadWriter : EnemyReadWriter
    {
        #region ParisObject Methods (4) 

        public override string LinkedClass()
        {
            return "Paris.Game.Actor.SmallTank";
        }

        public override void Read(BinaryReader reader, ref object obj)
        {
            // A null obj is replaced by a new SmallTank, so the base read fills the right type and
            // the cast below succeeds.
            if (obj == null) obj = new SmallTank();
            base.Read(reader, ref obj);
            SmallTank template = (SmallTank)obj;

            if (ParisObject.SerializingInstances)
            {
            }
            else
            {
            }
        }

        public override void Write(BinaryWriter writer, object obj)
        {
            // Writing the base first keeps this method in step with Read, which reads the base
            // first.
            base.Write(writer, obj);
            SmallTank template = (SmallTank)obj;

            if (ParisObject.SerializingInstances)
            {
            }
            else
            {
            }
        }

        public override List<string> GetDendencies(object obj)
        {
            SmallTank template = (SmallTank)obj;
            List<string> tmp = base.GetDendencies(obj);
            tmp.Add("ParisSerializer.SmallTankReadWriter");
            // The two entries here follow the ones gathered by the base call.
            tmp.Add("Paris\\Game\\ParisSerializer\\Paris\\Game\\Actor\\SmallTankSerializer.cs");
            return tmp;
        }

        #endregion ParisObject Methods 
    }
}

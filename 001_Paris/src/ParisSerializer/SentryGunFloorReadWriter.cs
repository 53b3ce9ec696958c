/*
 * Reads and writes a SentryGunFloor using only BaseSentryGunReadWriter. Its instance and template
 * branches are empty.
 */
using Paris.Engine;
using Paris.Game.Actor;
using System.Collections.Generic;
using System.IO;

namespace ParisSerializer
{
    public class SentryGunFloorReadWriter : BaseSentryGunReadWriter
    {       
        #region ParisObject Methods (4) 

        public override string LinkedClass()
        {
            return "Paris.Game.Actor.SentryGunFloor";
        }

        public override void Read(BinaryReader reader, ref object obj)
        {
            // With a null obj, a SentryGunFloor is constructed first, so the base reads into the
            // right type and the cast below holds.
            if (obj == null) obj = new SentryGunFloor();
            base.Read(reader, ref obj);
            SentryGunFloor template = (SentryGunFloor)obj;

            if (ParisObject.SerializingInstances)
            {
            }
            else
            {
            }
        }

        public override void Write(BinaryWriter writer, object obj)
        {
            // Base data is written before anything this class might add, mirroring the order in
            // Read.
            base.Write(writer, obj);
            SentryGunFloor template = (SentryGunFloor)obj;

            if (ParisObject.SerializingInstances)
            {
            }
            else
            {
            }
        }

        public override List<string> GetDendencies(object obj)
        {
            SentryGunFloor template = (SentryGunFloor)obj;
            List<string> tmp = base.GetDendencies(obj);
            // The base call's list is extended with this class's qualified name and a source path,
            // then returned.
            tmp.Add("ParisSerializer.SentryGunFloorReadWriter");
            tmp.Add("Paris\\Game\\ParisSerializer\\Paris\\Game\\Actor\\SentryGunFloorSerializer.cs");
            return tmp;
        }

        #endregion ParisObject Methods 


    }
}

/*
 * Reads and writes a SentryGunTower with BaseSentryGunReadWriter doing all the work. Both the
 * instance and the template branch are empty.
 */
using Paris.Engine;
using Paris.Game.Actor;
using System.Collections.Generic;
using System.IO;

namespace ParisSerializer
{
    public class SentryGunTowerReadWriter : BaseSentryGunReadWriter
    {        
        #region ParisObject Methods (4) 

        public override string LinkedClass()
        {
            return "Paris.Game.Actor.SentryGunTower";
        }

        public override void Read(BinaryReader reader, ref object obj)
        {
            // For a null obj, a SentryGunTower is created before the base read, so the cast below
            // does not fail.
            if (obj == null) obj = new SentryGunTower();
            base.Read(reader, ref obj);
            SentryGunTower template = (SentryGunTower)obj;

            if (ParisObject.SerializingInstances)
            {
            }
            else
            {
            }
        }

        public override void Write(BinaryWriter writer, object obj)
        {
            // The order matches Read: base data first, then any SentryGunTower data, of which
            // there is none at present.
            base.Write(writer, obj);
            SentryGunTower template = (SentryGunTower)obj;

            if (ParisObject.SerializingInstances)
            {
            }
            else
            {
            }
        }

        public override List<string> GetDendencies(object obj)
        {
            SentryGunTower template = (SentryGunTower)obj;
            List<string> tmp = base.GetDendencies(obj);
            tmp.Add("ParisSerializer.SentryGunTowerReadWriter");
            // The base call supplies the list, and this class's two entries are appended to it.
            tmp.Add("Paris\\Game\\ParisSerializer\\Paris\\Game\\Actor\\SentryGunTowerSerializer.cs");
            return tmp;
        }

        #endregion ParisObject Methods 
    }
}

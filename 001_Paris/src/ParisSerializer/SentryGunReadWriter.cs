/*
 * Reads and writes a SentryGun through BaseSentryGunReadWriter. No field of its own is stored in
 * either the instance or the template branch.
 */
using Paris.Engine;
using Paris.Game.Actor;
using System.Collections.Generic;
using System.IO;
using Microsoft.Xna.Framework;

namespace ParisSerializer
{
    public class SentryGunReadWriter : BaseSentryGunReadWriter
    {        
        #region ParisObject Methods (4) 

        public override string LinkedClass()
        {
            return "Paris.Game.Actor.SentryGun";
        }

        public override void Read(BinaryReader reader, ref object obj)
        {
            // A missing obj is replaced with a new SentryGun before base.Read. The ref parameter
            // passes the new object back out.
            if (obj == null) obj = new SentryGun();
            base.Read(reader, ref obj);
            SentryGun template = (SentryGun)obj;

            if (ParisObject.SerializingInstances)
            {
            }
            else
            {
            }
        }

        public override void Write(BinaryWriter writer, object obj)
        {
            // Writing the base first keeps the byte order identical to Read. Both methods must
            // change together if a field is added.
            base.Write(writer, obj);
            SentryGun template = (SentryGun)obj;

            if (ParisObject.SerializingInstances)
            {
            }
            else
            {
            }
        }

        public override List<string> GetDendencies(object obj)
        {
            SentryGun template = (SentryGun)obj;
            List<string> tmp = base.GetDendencies(obj);
            // The name and path are appended after whatever the base call returned.
            tmp.Add("ParisSerializer.SentryGunReadWriter");
            tmp.Add("Paris\\Game\\ParisSerializer\\Paris\\Game\\Actor\\SentryGunSerializer.cs");
            return tmp;
        }

        #endregion ParisObject Methods 


    }
}

/*
 * Reads and writes a SentryGunShield through BaseSentryGunReadWriter. Neither branch on
 * ParisObject.SerializingInstances writes anything extra.
 */
using Paris.Engine;
using Paris.Game.Actor;
using System.Collections.Generic;
using System.IO;

namespace ParisSerializer
{
    public class SentryGunShieldReadWriter : BaseSentryGunReadWriter
    {      
        #region ParisObject Methods (4) 

        public override string LinkedClass()
        {
            return "Paris.Game.Actor.SentryGunShield";
        }

        public override void Read(BinaryReader reader, ref object obj)
        {
            // Creating the SentryGunShield when obj is null lets the base read fill a concrete
            // instance. That instance reaches the caller through ref.
            if (obj == null) obj = new SentryGunShield();
            base.Read(reader, ref obj);
            SentryGunShield template = (SentryGunShield)obj;

            if (ParisObject.SerializingInstances)
            {
            }
            else
            {
            }
        }

        public override void Write(BinaryWriter writer, object obj)
        {
            // Base output comes first here, just as base.Read runs first in Read.
            base.Write(writer, obj);
            SentryGunShield template = (SentryGunShield)obj;

            if (ParisObject.SerializingInstances)
            {
            }
            else
            {
            }
        }

        public override List<string> GetDendencies(object obj)
        {
            SentryGunShield template = (SentryGunShield)obj;
            List<string> tmp = base.GetDendencies(obj);
            // Extends the base call's list with this read-writer's type name and a source path.
            tmp.Add("ParisSerializer.SentryGunShieldReadWriter");
            tmp.Add("Paris\\Game\\ParisSerializer\\Paris\\Game\\Actor\\SentryGunShieldSerializer.cs");
            return tmp;
        }

        #endregion ParisObject Methods 
    }
}

/*
 * Reads and writes a SentryGunCeiling through BaseSentryGunReadWriter alone. Neither the instance
 * branch nor the template branch stores extra data.
 */
using Paris.Engine;
using Paris.Game.Actor;
using System.Collections.Generic;
using System.IO;
using Microsoft.Xna.Framework;

namespace ParisSerializer
{
    public class SentryGunCeilingReadWriter : BaseSentryGunReadWriter
    {
        #region ParisObject Methods (4) 

        public override string LinkedClass()
        {
            return "Paris.Game.Actor.SentryGunCeiling";
        }

        public override void Read(BinaryReader reader, ref object obj)
        {
            // Building the SentryGunCeiling before base.Read lets the base populate the concrete
            // type. The caller receives it through the ref parameter.
            if (obj == null) obj = new SentryGunCeiling();
            base.Read(reader, ref obj);
            SentryGunCeiling template = (SentryGunCeiling)obj;

            if (ParisObject.SerializingInstances)
            {
            }
            else
            {
            }
        }

        public override void Write(BinaryWriter writer, object obj)
        {
            // Base data goes first, which matches Read, where base.Read runs before anything else.
            // Any field added later must follow this call in both methods.
            base.Write(writer, obj);
            SentryGunCeiling template = (SentryGunCeiling)obj;

            if (ParisObject.SerializingInstances)
            {
            }
            else
            {
            }
        }

        public override List<string> GetDendencies(object obj)
        {
            SentryGunCeiling template = (SentryGunCeiling)obj;
            List<string> tmp = base.GetDendencies(obj);
            // Entries from the base call come before the two added here. The result is one list
            // for the whole read-writer chain.
            tmp.Add("ParisSerializer.SentryGunCeilingReadWriter");
            tmp.Add("Paris\\Game\\ParisSerializer\\Paris\\Game\\Actor\\SentryGunCeilingSerializer.cs");
            return tmp;
        }

        #endregion ParisObject Methods 
    }
}

/*
 * Serializes a SentryGunCopter. BaseSentryGunReadWriter handles the shared sentry gun data, and
 * then, only while ParisObject.SerializingInstances is set, the FlyZone rectangle follows as four
 * Int32 values. Read and Write test the same flag, so the bytes line up on both sides.
 */
using Paris.Engine;
using Paris.Game.Actor;
using System.Collections.Generic;
using System.IO;
using Microsoft.Xna.Framework;

namespace ParisSerializer
{
    public class SentryGunCopterReadWriter : BaseSentryGunReadWriter
    {
        #region ParisObject Methods (4) 

        public override string LinkedClass()
        {
            return "Paris.Game.Actor.SentryGunCopter";
        }

        public override void Read(BinaryReader reader, ref object obj)
        {
            // A null obj becomes a new SentryGunCopter, so the base read and the cast both work on
            // the concrete type.
            if (obj == null) obj = new SentryGunCopter();
            base.Read(reader, ref obj);
            SentryGunCopter template = (SentryGunCopter)obj;

            if (ParisObject.SerializingInstances)
            {
                // The values come back in the order Write emits them: X, Y, Width, Height. A zone
                // at (64, 32) sized 200 by 120 is stored as 64, 32, 200, 120, which is 16 bytes
                // after the base data.
                int flyX = reader.ReadInt32();
                int flyY = reader.ReadInt32();
                int flyW = reader.ReadInt32();
                int flyH = reader.ReadInt32();
                template.FlyZone = new Rectangle(flyX, flyY, flyW, flyH);
            }
            else
            {
            }
        }

        public override void Write(BinaryWriter writer, object obj)
        {
            base.Write(writer, obj);
            SentryGunCopter template = (SentryGunCopter)obj;

            if (ParisObject.SerializingInstances)
            {

                // This order must match the four ReadInt32 calls in Read.
                writer.Write(template.FlyZone.X);
                writer.Write(template.FlyZone.Y);
                writer.Write(template.FlyZone.Width);
                writer.Write(template.FlyZone.Height);
            }
            else
            {
            }
        }

        public override List<string> GetDendencies(object obj)
        {
            SentryGunCopter template = (SentryGunCopter)obj;
            List<string> tmp = base.GetDendencies(obj);
            tmp.Add("ParisSerializer.SentryGunCopterReadWriter");
            tmp.Add("Paris\\Game\\ParisSerializer\\Paris\\Game\\Actor\\SentryGunCopterSerializer.cs");
            return tmp;
        }

        #endregion ParisObject Methods 


    }
}

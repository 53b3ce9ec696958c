/*
 * Reads and writes a SentryGunWall purely through BaseSentryGunReadWriter. Neither branch stores
 * anything of its own.
 */
using Paris.Engine;
using Paris.Game.Actor;
using System.Collections.Generic;
using System.IO;

namespace ParisSerializer
{
    public class SentryGunWallReadWriter : BaseSentryGunReadWriter
    {        
        #region ParisObject Methods (4) 

        public override string LinkedClass()
        {
            return "Paris.Game.Actor.SentryGunWall";
        }

        public override void Read(BinaryReader reader, ref object obj)
        {
            // A null obj is replaced by a new SentryGunWall before base.Read, and ref returns it
            // to the caller.
            if (obj == null) obj = new SentryGunWall();
            base.Read(reader, ref obj);
            SentryGunWall template = (SentryGunWall)obj;

            if (ParisObject.SerializingInstances)
            {
            }
            else
            {
            }
        }

        public override void Write(BinaryWriter writer, object obj)
        {
            // The base is written before this class's part, the same order Read follows. This
            // keeps the stream aligned.
            base.Write(writer, obj);
            SentryGunWall template = (SentryGunWall)obj;

            if (ParisObject.SerializingInstances)
            {
            }
            else
            {
            }
        }

        public override List<string> GetDendencies(object obj)
        {
            SentryGunWall template = (SentryGunWall)obj;
            List<string> tmp = base.GetDendencies(obj);
            tmp.Add("ParisSerializer.SentryGunWallReadWriter");
            // Appends the qualified name and source path to the list from the base call.
            tmp.Add("Paris\\Game\\ParisSerializer\\Paris\\Game\\Actor\\SentryGunWallSerializer.cs");
            return tmp;
        }

        #endregion ParisObject Methods 
    }
}

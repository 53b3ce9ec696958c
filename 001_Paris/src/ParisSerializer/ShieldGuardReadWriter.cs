/*
 * Reads and writes a ShieldGuard through EnemyReadWriter alone. Its instance and template branches
 * add no data.
 */
using Paris.Engine;
using Paris.Game.Actor;
using System.Collections.Generic;
using System.IO;

namespace ParisSerializer
{
    public class ShieldGuardReadWriter : EnemyReadWriter
    {
        #region ParisObject Methods (4) 

        public override string LinkedClass()
        {
            return "Paris.Game.Actor.ShieldGuard";
        }

        public override void Read(BinaryReader reader, ref object obj)
        {
            // With a null obj, a ShieldGuard is built before base.Read. The base fills it, and ref
            // hands it back.
            if (obj == null) obj = new ShieldGuard();
            base.Read(reader, ref obj);
            ShieldGuard template = (ShieldGuard)obj;

            if (ParisObject.SerializingInstances)
            {
            }
            else
            {
            }
        }

        public override void Write(BinaryWriter writer, object obj)
        {
            // Base data is written first, matching the order in Read. New fields would go after
            // this call in both methods.
            base.Write(writer, obj);
            ShieldGuard template = (ShieldGuard)obj;

            if (ParisObject.SerializingInstances)
            {
            }
            else
            {
            }
        }

        public override List<string> GetDendencies(object obj)
        {
            ShieldGuard template = (ShieldGuard)obj;
            List<string> tmp = base.GetDendencies(obj);
            tmp.Add("ParisSerializer.ShieldGuardReadWriter");
            // This read-writer's name and path are appended to the base call's list.
            tmp.Add("Paris\\Game\\ParisSerializer\\Paris\\Game\\Actor\\ShieldGuardSerializer.cs");
            return tmp;
        }

        #endregion ParisObject Methods 
    }
}

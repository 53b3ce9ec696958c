/*
 * Serializes a WarDroid over BossReadWriter. In the template branch it adds four Single damage
 * values, 16 bytes in all, after the boss data. The instance branch stores nothing extra.
 */
using Paris.Engine;
using Paris.Game.Actor;
using System.Collections.Generic;
using System.IO;

namespace ParisSerializer
{
    public class WarDroidReadWriter : BossReadWriter
    {
        #region ParisObject Methods (4) 

        public override string LinkedClass()
        {
            return "Paris.Game.Actor.WarDroid";
        }

        public override void Read(BinaryReader reader, ref object obj)
        {
            // A null obj becomes a new WarDroid before base.Read, so the base fills the concrete
            // type.
            if (obj == null) obj = new WarDroid();
            base.Read(reader, ref obj);
            WarDroid template = (WarDroid)obj;

            if (ParisObject.SerializingInstances)
            {
            }
            else
            {
                // The order is BigBulletDmgElm, BigBulletDmgRaw, PuffDmgElm, PuffDmgRaw, matching
                // Write. All four are the same type, so a swapped pair would raise no error and
                // the values would simply trade places.
                template.BigBulletDmgElm = reader.ReadSingle();
                template.BigBulletDmgRaw = reader.ReadSingle();
                template.PuffDmgElm = reader.ReadSingle();
                template.PuffDmgRaw = reader.ReadSingle();
            }
        }

        public override void Write(BinaryWriter writer, object obj)
        {
            base.Write(writer, obj);
            WarDroid template = (WarDroid)obj;

            if (ParisObject.SerializingInstances)
            {
            }
            else
            {
                // Same four values in the same order as the ReadSingle calls in Read, written only
                // when ParisObject.SerializingInstances is false.
                writer.Write(template.BigBulletDmgElm);
                writer.Write(template.BigBulletDmgRaw);
                writer.Write(template.PuffDmgElm);
                writer.Write(template.PuffDmgRaw);
            }
        }

        public override List<string> GetDendencies(object obj)
        {
            WarDroid template = (WarDroid)obj;
            List<string> tmp = base.GetDendencies(obj);
            tmp.Add("ParisSerializer.WarDroidReadWriter");
            // Entries from BossReadWriter's list come before this read-writer's name and source
            // path.
            tmp.Add("Paris\\Game\\ParisSerializer\\Paris\\Game\\Actor\\WarDroidSerializer.cs");
            return tmp;
        }

        #endregion ParisObject Methods 
    }
}

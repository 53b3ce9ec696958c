/*
 * Serializes Pikeman enemies entirely through EnemyReadWriter. Read and Write call the base and
 * add no bytes in either SerializingInstances layout, so a Pikeman's stream is the enemy format.
 * GetDendencies extends the enemy list with this read-writer's class name and serializer path.
 */
using System;
using System.IO;
using System.Collections.Generic;
using Paris;
using Paris.Engine;

using Paris.Game.Actor;
using Microsoft.Xna.Framework;
namespace ParisSerializer
{
    public class PikemanReadWriter : EnemyReadWriter //MK read writer change
    {
        public override String LinkedClass()
        {
            return "Paris.Game.Actor.Pikeman"; //MK namespace
        }

        public override void Read(BinaryReader reader, ref Object obj)
        {
            if (obj == null)
                obj = (Object)new Paris.Game.Actor.Pikeman(); //MK namespace
            base.Read(reader, ref obj);
            Paris.Game.Actor.Pikeman objPikeman = (Paris.Game.Actor.Pikeman)obj;
            if (ParisObject.SerializingInstances)
            {
            }
            else
            {
            }
        }

        public override void Write(BinaryWriter writer, Object obj)
        {
            base.Write(writer, obj);
            Paris.Game.Actor.Pikeman objPikeman = (Paris.Game.Actor.Pikeman)obj;
            if (ParisObject.SerializingInstances)
            {
            }
            else
            {
            }
        }

        public override List<String> GetDendencies(Object obj) // RW
        {
            Paris.Game.Actor.Pikeman objPikeman = (Paris.Game.Actor.Pikeman)obj;
            List<String> dendencies = base.GetDendencies(obj);// get all the stuff in the extended class
            dendencies.Add("ParisSerializer.PikemanReadWriter");
            dendencies.Add("Paris\\Game\\ParisSerializer\\Paris\\Game\\Actor\\PikemanSerializer.cs");
            return dendencies;
        }
    }
}

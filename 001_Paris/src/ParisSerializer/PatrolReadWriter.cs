/*
 * Serializes Patrol enemies on top of EnemyReadWriter, adding one Int32, UnderneathDetectionRange,
 * only when ParisObject.SerializingInstances is true. In the other layout a Patrol's bytes equal
 * the enemy base's. Read and Write must see the same flag value, because the extra 4 bytes exist
 * only in instance mode.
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
    public class PatrolReadWriter : EnemyReadWriter //MK read writer change
    {
        public override String LinkedClass()
        {
            return "Paris.Game.Actor.Patrol"; //MK namespace
        }

        public override void Read(BinaryReader reader, ref Object obj)
        {
            // Creating the Patrol before base.Read keeps the enemy base from building its own
            // object.
            if (obj == null)
                obj = (Object)new Paris.Game.Actor.Patrol(); //MK namespace
            base.Read(reader, ref obj);
            Paris.Game.Actor.Patrol objPatrol = (Paris.Game.Actor.Patrol)obj;
            if (ParisObject.SerializingInstances)
            {
                // Comes directly after the enemy base fields; for example, a range of 120 fills
                // the 4 bytes right after them.
                objPatrol.UnderneathDetectionRange = reader.ReadInt32();
            }
            else
            {
            }
        }

        public override void Write(BinaryWriter writer, Object obj)
        {
            base.Write(writer, obj);
            Paris.Game.Actor.Patrol objPatrol = (Paris.Game.Actor.Patrol)obj;
            if (ParisObject.SerializingInstances)
            {
                // Written after base.Write, so its position matches the read above.
                writer.Write(objPatrol.UnderneathDetectionRange);
            }
            else
            {
            }
        }

        public override List<String> GetDendencies(Object obj) // RW
        {
            Paris.Game.Actor.Patrol objPatrol = (Paris.Game.Actor.Patrol)obj;
            List<String> dendencies = base.GetDendencies(obj);// get all the stuff in the extended class
            dendencies.Add("ParisSerializer.PatrolReadWriter");
            dendencies.Add("Paris\\Game\\ParisSerializer\\Paris\\Game\\Actor\\PatrolSerializer.cs");
            return dendencies;
        }
    }
}

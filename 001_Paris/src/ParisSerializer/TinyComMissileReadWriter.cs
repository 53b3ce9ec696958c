/*
 * Serializes TinyComMissile objects through MKActorReadWriter rather than ProjectileReadWriter,
 * even though the type sits in the projectiles namespace. Its stream is therefore whatever the
 * MKActor chain writes, with nothing added in either SerializingInstances branch. GetDendencies
 * extends that chain's list with this read-writer's class name and serializer path.
 */
using System;
using System.IO;
using System.Collections.Generic;
using Paris;
using Paris.Engine;

using Paris.Game.Actor.Projectiles;
using Microsoft.Xna.Framework;
namespace ParisSerializer
{
    public class TinyComMissileReadWriter : MKActorReadWriter //MK read writer change
    {
        public override String LinkedClass()
        {
            return "Paris.Game.Actor.Projectiles.TinyComMissile"; //MK namespace
        }

        public override void Read(BinaryReader reader, ref Object obj)
        {
            // The missile is built before base.Read, so the base fills this object and it keeps
            // its derived type.
            if (obj == null)
                obj = (Object)new Paris.Game.Actor.Projectiles.TinyComMissile(); //MK namespace
            base.Read(reader, ref obj);
            Paris.Game.Actor.Projectiles.TinyComMissile objTinyComMissile = (Paris.Game.Actor.Projectiles.TinyComMissile)obj;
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
            Paris.Game.Actor.Projectiles.TinyComMissile objTinyComMissile = (Paris.Game.Actor.Projectiles.TinyComMissile)obj;
            if (ParisObject.SerializingInstances)
            {
            }
            else
            {
            }
        }

        public override List<String> GetDendencies(Object obj) // RW
        {
            Paris.Game.Actor.Projectiles.TinyComMissile objTinyComMissile = (Paris.Game.Actor.Projectiles.TinyComMissile)obj;
            // The list begins with MKActorReadWriter's entries.
            List<String> dendencies = base.GetDendencies(obj);// get all the stuff in the extended class
            dendencies.Add("ParisSerializer.TinyComMissileReadWriter");
            dendencies.Add("Paris\\Game\\ParisSerializer\\Paris\\Game\\Actor\\Projectiles\\TinyComMissileSerializer.cs");
            return dendencies;
        }
    }
}

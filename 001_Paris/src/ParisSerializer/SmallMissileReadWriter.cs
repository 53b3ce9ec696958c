/*
 * Serializes SmallMissile objects by passing everything to ProjectileReadWriter. Read and Write
 * add no bytes in either SerializingInstances layout, so the stream matches a Projectile's.
 * LinkedClass ties this read-writer to the SmallMissile type name, and GetDendencies appends its
 * own class name and serializer path to the projectile list.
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
    public class SmallMissileReadWriter : ProjectileReadWriter //MK read writer change
    {
        public override String LinkedClass()
        {
            return "Paris.Game.Actor.Projectiles.SmallMissile"; //MK namespace
        }

        public override void Read(BinaryReader reader, ref Object obj)
        {
            // Making the SmallMissile before base.Read means ProjectileReadWriter skips its own
            // construction and fills this object.
            if (obj == null)
                obj = (Object)new Paris.Game.Actor.Projectiles.SmallMissile(); //MK namespace
            base.Read(reader, ref obj);
            Paris.Game.Actor.Projectiles.SmallMissile objSmallMissile = (Paris.Game.Actor.Projectiles.SmallMissile)obj;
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
            Paris.Game.Actor.Projectiles.SmallMissile objSmallMissile = (Paris.Game.Actor.Projectiles.SmallMissile)obj;
            if (ParisObject.SerializingInstances)
            {
            }
            else
            {
            }
        }

        public override List<String> GetDendencies(Object obj) // RW
        {
            Paris.Game.Actor.Projectiles.SmallMissile objSmallMissile = (Paris.Game.Actor.Projectiles.SmallMissile)obj;
            // The base entries stay ahead of this class's two strings.
            List<String> dendencies = base.GetDendencies(obj);// get all the stuff in the extended class
            dendencies.Add("ParisSerializer.SmallMissileReadWriter");
            dendencies.Add("Paris\\Game\\ParisSerializer\\Paris\\Game\\Actor\\Projectiles\\SmallMissileSerializer.cs");
            return dendencies;
        }
    }
}

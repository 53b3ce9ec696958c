/*
 * Serializes Projectile objects over Actor2dReadWriter and is the base of the Bomb, Boomerang,
 * ElectroBullet, MunsterLanderProjectile and SmallMissile read-writers. It adds no bytes in either
 * SerializingInstances layout, so those subclasses' streams begin with exactly the Actor2d chain's
 * fields. Any field added here would shift the format of all of them.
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
    public class ProjectileReadWriter : Actor2dReadWriter //MK read writer change
    {
        public override String LinkedClass()
        {
            return "Paris.Game.Actor.Projectiles.Projectile"; //MK namespace
        }

        public override void Read(BinaryReader reader, ref Object obj)
        {
            // Subclasses create their own object before calling this Read, so this branch builds a
            // plain Projectile only when ProjectileReadWriter is used on its own.
            if (obj == null)
                obj = (Object)new Paris.Game.Actor.Projectiles.Projectile(); //MK namespace
            base.Read(reader, ref obj);
            Paris.Game.Actor.Projectiles.Projectile objProjectile = (Paris.Game.Actor.Projectiles.Projectile)obj;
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
            Paris.Game.Actor.Projectiles.Projectile objProjectile = (Paris.Game.Actor.Projectiles.Projectile)obj;
            if (ParisObject.SerializingInstances)
            {
            }
            else
            {
            }
        }

        public override List<String> GetDendencies(Object obj) // RW
        {
            Paris.Game.Actor.Projectiles.Projectile objProjectile = (Paris.Game.Actor.Projectiles.Projectile)obj;
            // Subclass GetDendencies calls start from this list, which already holds the Actor2d
            // chain's entries plus the two added here.
            List<String> dendencies = base.GetDendencies(obj);// get all the stuff in the extended class
            dendencies.Add("ParisSerializer.ProjectileReadWriter");
            dendencies.Add("Paris\\Game\\ParisSerializer\\Paris\\Game\\Actor\\Projectiles\\ProjectileSerializer.cs");
            return dendencies;
        }
    }
}

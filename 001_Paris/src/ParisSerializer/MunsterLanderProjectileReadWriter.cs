/*
 * Handles MunsterLanderProjectile objects as a thin layer over ProjectileReadWriter. Read and
 * Write defer all stream work to the base chain, and under either value of
 * ParisObject.SerializingInstances this class neither reads nor writes extra bytes. Its format is
 * therefore identical to a Projectile's, and any field added here must go into the matching branch
 * of both Read and Write.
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
    public class MunsterLanderProjectileReadWriter : ProjectileReadWriter //MK read writer change
    {
        public override String LinkedClass()
        {
            return "Paris.Game.Actor.Projectiles.MunsterLanderProjectile"; //MK namespace
        }

        public override void Read(BinaryReader reader, ref Object obj)
        {
            // The object is made here so that base.Read fills a MunsterLanderProjectile rather
            // than a plain Projectile.
            if (obj == null)
                obj = (Object)new Paris.Game.Actor.Projectiles.MunsterLanderProjectile(); //MK namespace
            base.Read(reader, ref obj);
            Paris.Game.Actor.Projectiles.MunsterLanderProjectile objMunsterLanderProjectile = (Paris.Game.Actor.Projectiles.MunsterLanderProjectile)obj;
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
            Paris.Game.Actor.Projectiles.MunsterLanderProjectile objMunsterLanderProjectile = (Paris.Game.Actor.Projectiles.MunsterLanderProjectile)obj;
            if (ParisObject.SerializingInstances)
            {
            }
            else
            {
            }
        }

        public override List<String> GetDendencies(Object obj) // RW
        {
            Paris.Game.Actor.Projectiles.MunsterLanderProjectile objMunsterLanderProjectile = (Paris.Game.Actor.Projectiles.MunsterLanderProjectile)obj;
            // The inherited entries come first, followed by this read-writer's name and serializer
            // path.
            List<String> dendencies = base.GetDendencies(obj);// get all the stuff in the extended class
            dendencies.Add("ParisSerializer.MunsterLanderProjectileReadWriter");
            dendencies.Add("Paris\\Game\\ParisSerializer\\Paris\\Game\\Actor\\Projectiles\\MunsterLanderProjectileSerializer.cs");
            return dendencies;
        }
    }
}

/*
 * Reads and writes a Bomb through the projectile read-writer chain. It adds no bytes of its own in
 * either layout, so a Bomb's stream holds exactly what ProjectileReadWriter and its bases write.
 * Read builds the Bomb and passes it down, Write passes it straight to the base, and GetDendencies
 * extends the base list with this class's two entries.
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
    public class BombReadWriter : ProjectileReadWriter //MK read writer change
    {
        public override String LinkedClass()
        {
            return "Paris.Game.Actor.Projectiles.Bomb"; //MK namespace
        }

        public override void Read(BinaryReader reader, ref Object obj)
        {
            // Creating the Bomb here, before base.Read, means ProjectileReadWriter sees a non-null
            // obj and fills its fields instead of making a plain Projectile.
            if (obj == null)
                obj = (Object)new Paris.Game.Actor.Projectiles.Bomb(); //MK namespace
            base.Read(reader, ref obj);
            Paris.Game.Actor.Projectiles.Bomb objBomb = (Paris.Game.Actor.Projectiles.Bomb)obj;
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
            Paris.Game.Actor.Projectiles.Bomb objBomb = (Paris.Game.Actor.Projectiles.Bomb)obj;
            if (ParisObject.SerializingInstances)
            {
            }
            else
            {
            }
        }

        public override List<String> GetDendencies(Object obj) // RW
        {
            Paris.Game.Actor.Projectiles.Bomb objBomb = (Paris.Game.Actor.Projectiles.Bomb)obj;
            List<String> dendencies = base.GetDendencies(obj);// get all the stuff in the extended class
            dendencies.Add("ParisSerializer.BombReadWriter");
            dendencies.Add("Paris\\Game\\ParisSerializer\\Paris\\Game\\Actor\\Projectiles\\BombSerializer.cs");
            return dendencies;
        }
    }
}

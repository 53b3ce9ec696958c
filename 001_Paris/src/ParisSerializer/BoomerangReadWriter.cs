/*
 * Serializes a Boomerang by delegating to ProjectileReadWriter, whose chain reads and writes every
 * stored field. This class adds nothing to the byte stream for either value of
 * ParisObject.SerializingInstances. LinkedClass ties the read-writer to the Boomerang type name,
 * and GetDendencies returns the base list with two more strings appended.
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
    public class BoomerangReadWriter : ProjectileReadWriter //MK read writer change
    {
        public override String LinkedClass()
        {
            return "Paris.Game.Actor.Projectiles.Boomerang"; //MK namespace
        }

        public override void Read(BinaryReader reader, ref Object obj)
        {
            // A caller that passes null gets a new Boomerang. Because it exists before base.Read
            // runs, the base null checks are skipped and the object keeps its derived type.
            if (obj == null)
                obj = (Object)new Paris.Game.Actor.Projectiles.Boomerang(); //MK namespace
            base.Read(reader, ref obj);
            // The cast throws InvalidCastException when obj is some other type.
            Paris.Game.Actor.Projectiles.Boomerang objBoomerang = (Paris.Game.Actor.Projectiles.Boomerang)obj;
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
            Paris.Game.Actor.Projectiles.Boomerang objBoomerang = (Paris.Game.Actor.Projectiles.Boomerang)obj;
            if (ParisObject.SerializingInstances)
            {
            }
            else
            {
            }
        }

        public override List<String> GetDendencies(Object obj) // RW
        {
            Paris.Game.Actor.Projectiles.Boomerang objBoomerang = (Paris.Game.Actor.Projectiles.Boomerang)obj;
            List<String> dendencies = base.GetDendencies(obj);// get all the stuff in the extended class
            dendencies.Add("ParisSerializer.BoomerangReadWriter");
            dendencies.Add("Paris\\Game\\ParisSerializer\\Paris\\Game\\Actor\\Projectiles\\BoomerangSerializer.cs");
            return dendencies;
        }
    }
}

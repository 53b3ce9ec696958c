/*
 * Reads and writes ElectroBullet objects, relying on ProjectileReadWriter and, through it,
 * Actor2dReadWriter for the stored fields. Read and Write run the base first and then branch on
 * ParisObject.SerializingInstances, which selects the instance or the non-instance layout. Neither
 * branch touches the stream here, so the format matches a plain Projectile's.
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
    public class ElectroBulletReadWriter : ProjectileReadWriter //MK read writer change
    {
        public override String LinkedClass()
        {
            return "Paris.Game.Actor.Projectiles.ElectroBullet"; //MK namespace
        }

        public override void Read(BinaryReader reader, ref Object obj)
        {
            if (obj == null)
                obj = (Object)new Paris.Game.Actor.Projectiles.ElectroBullet(); //MK namespace
            // Base fields are read first, and Write also calls base.Write first. The two orders
            // must stay matched, or every later value is read from the wrong bytes.
            base.Read(reader, ref obj);
            Paris.Game.Actor.Projectiles.ElectroBullet objElectroBullet = (Paris.Game.Actor.Projectiles.ElectroBullet)obj;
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
            Paris.Game.Actor.Projectiles.ElectroBullet objElectroBullet = (Paris.Game.Actor.Projectiles.ElectroBullet)obj;
            if (ParisObject.SerializingInstances)
            {
            }
            else
            {
            }
        }

        public override List<String> GetDendencies(Object obj) // RW
        {
            Paris.Game.Actor.Projectiles.ElectroBullet objElectroBullet = (Paris.Game.Actor.Projectiles.ElectroBullet)obj;
            // The base list comes first, so the entries for the whole chain come before this
            // class's name and source path.
            List<String> dendencies = base.GetDendencies(obj);// get all the stuff in the extended class
            dendencies.Add("ParisSerializer.ElectroBulletReadWriter");
            dendencies.Add("Paris\\Game\\ParisSerializer\\Paris\\Game\\Actor\\Projectiles\\ElectroBulletSerializer.cs");
            return dendencies;
        }
    }
}

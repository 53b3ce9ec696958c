/*
 * Serializes Grenade objects through Actor2dReadWriter directly, skipping ProjectileReadWriter, so
 * a Grenade's stream carries only the Actor2d chain's fields. Read builds a Grenade when given
 * null and lets the base fill it, and Write emits the base fields. Neither method adds bytes of
 * its own in either SerializingInstances mode.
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
    public class GrenadeReadWriter : Actor2dReadWriter //MK read writer change
    {
        public override String LinkedClass()
        {
            return "Paris.Game.Actor.Projectiles.Grenade"; //MK namespace
        }

        public override void Read(BinaryReader reader, ref Object obj)
        {
            // Building the Grenade before base.Read keeps the base from creating an object of its
            // own type.
            if (obj == null)
                obj = (Object)new Paris.Game.Actor.Projectiles.Grenade(); //MK namespace
            base.Read(reader, ref obj);
            Paris.Game.Actor.Projectiles.Grenade objGrenade = (Paris.Game.Actor.Projectiles.Grenade)obj;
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
            Paris.Game.Actor.Projectiles.Grenade objGrenade = (Paris.Game.Actor.Projectiles.Grenade)obj;
            if (ParisObject.SerializingInstances)
            {
            }
            else
            {
            }
        }

        public override List<String> GetDendencies(Object obj) // RW
        {
            Paris.Game.Actor.Projectiles.Grenade objGrenade = (Paris.Game.Actor.Projectiles.Grenade)obj;
            // Returns Actor2dReadWriter's list plus this read-writer's class name and a serializer
            // source path.
            List<String> dendencies = base.GetDendencies(obj);// get all the stuff in the extended class
            dendencies.Add("ParisSerializer.GrenadeReadWriter");
            dendencies.Add("Paris\\Game\\ParisSerializer\\Paris\\Game\\Actor\\Projectiles\\GrenadeSerializer.cs");
            return dendencies;
        }
    }
}

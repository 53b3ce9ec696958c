/*
 * Handles NeilSeed objects. They sit in the projectiles namespace but are serialized through
 * CharacterReadWriter, so their stream uses the character layout rather than the projectile one.
 * This class reads and writes nothing beyond the base, and GetDendencies adds only its own class
 * name and serializer path to the character list.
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
    public class NeilSeedReadWriter : CharacterReadWriter //MK read writer change
    {
        public override String LinkedClass()
        {
            return "Paris.Game.Actor.Projectiles.NeilSeed"; //MK namespace
        }

        public override void Read(BinaryReader reader, ref Object obj)
        {
            // When null, a NeilSeed is built first, so the character base methods fill this object
            // instead of making their own.
            if (obj == null)
                obj = (Object)new Paris.Game.Actor.Projectiles.NeilSeed(); //MK namespace
            base.Read(reader, ref obj);
            Paris.Game.Actor.Projectiles.NeilSeed objNeilSeed = (Paris.Game.Actor.Projectiles.NeilSeed)obj;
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
            Paris.Game.Actor.Projectiles.NeilSeed objNeilSeed = (Paris.Game.Actor.Projectiles.NeilSeed)obj;
            if (ParisObject.SerializingInstances)
            {
            }
            else
            {
            }
        }

        public override List<String> GetDendencies(Object obj) // RW
        {
            Paris.Game.Actor.Projectiles.NeilSeed objNeilSeed = (Paris.Game.Actor.Projectiles.NeilSeed)obj;
            // The list starts with CharacterReadWriter's entries.
            List<String> dendencies = base.GetDendencies(obj);// get all the stuff in the extended class
            dendencies.Add("ParisSerializer.NeilSeedReadWriter");
            dendencies.Add("Paris\\Game\\ParisSerializer\\Paris\\Game\\Actor\\Projectiles\\NeilSeedSerializer.cs");
            return dendencies;
        }
    }
}

/*
 * Handles PrimeSoldierCopter objects as a pass-through over EnemyReadWriter. The stream is exactly
 * the enemy layout, since Read and Write add nothing in either SerializingInstances branch.
 * GetDendencies returns the enemy chain's list with this read-writer's class name and serializer
 * path appended.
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
    public class PrimeSoldierCopterReadWriter : EnemyReadWriter //MK read writer change
    {
        public override String LinkedClass()
        {
            return "Paris.Game.Actor.PrimeSoldierCopter"; //MK namespace
        }

        public override void Read(BinaryReader reader, ref Object obj)
        {
            if (obj == null)
                obj = (Object)new Paris.Game.Actor.PrimeSoldierCopter(); //MK namespace
            base.Read(reader, ref obj);
            Paris.Game.Actor.PrimeSoldierCopter objPrimeSoldierCopter = (Paris.Game.Actor.PrimeSoldierCopter)obj;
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
            Paris.Game.Actor.PrimeSoldierCopter objPrimeSoldierCopter = (Paris.Game.Actor.PrimeSoldierCopter)obj;
            if (ParisObject.SerializingInstances)
            {
            }
            else
            {
            }
        }

        public override List<String> GetDendencies(Object obj) // RW
        {
            Paris.Game.Actor.PrimeSoldierCopter objPrimeSoldierCopter = (Paris.Game.Actor.PrimeSoldierCopter)obj;
            // The inherited entries stay first in the returned list.
            List<String> dendencies = base.GetDendencies(obj);// get all the stuff in the extended class
            dendencies.Add("ParisSerializer.PrimeSoldierCopterReadWriter");
            dendencies.Add("Paris\\Game\\ParisSerializer\\Paris\\Game\\Actor\\PrimeSoldierCopterSerializer.cs");
            return dendencies;
        }
    }
}

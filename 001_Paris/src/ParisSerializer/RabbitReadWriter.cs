/*
 * Serializes Rabbit objects through AnimalReadWriter with nothing added. Read and Write call the
 * base and leave the stream untouched in both SerializingInstances branches, so the format is the
 * animal one. GetDendencies appends this read-writer's class name and serializer path to the
 * animal list.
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
    public class RabbitReadWriter : AnimalReadWriter //MK read writer change
    {
        public override String LinkedClass()
        {
            return "Paris.Game.Actor.Rabbit"; //MK namespace
        }

        public override void Read(BinaryReader reader, ref Object obj)
        {
            if (obj == null)
                obj = (Object)new Paris.Game.Actor.Rabbit(); //MK namespace
            base.Read(reader, ref obj);
            Paris.Game.Actor.Rabbit objRabbit = (Paris.Game.Actor.Rabbit)obj;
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
            Paris.Game.Actor.Rabbit objRabbit = (Paris.Game.Actor.Rabbit)obj;
            if (ParisObject.SerializingInstances)
            {
            }
            else
            {
            }
        }

        public override List<String> GetDendencies(Object obj) // RW
        {
            Paris.Game.Actor.Rabbit objRabbit = (Paris.Game.Actor.Rabbit)obj;
            // The animal chain's entries come first.
            List<String> dendencies = base.GetDendencies(obj);// get all the stuff in the extended class
            dendencies.Add("ParisSerializer.RabbitReadWriter");
            dendencies.Add("Paris\\Game\\ParisSerializer\\Paris\\Game\\Actor\\RabbitSerializer.cs");
            return dendencies;
        }
    }
}

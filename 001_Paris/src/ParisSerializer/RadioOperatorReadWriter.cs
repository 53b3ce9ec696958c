/*
 * Serializes RadioOperator objects as a thin layer over NPCReadWriter. Neither Read nor Write adds
 * bytes in either SerializingInstances layout, so the stream matches what the NPC chain writes.
 * GetDendencies returns the NPC list with this read-writer's class name and serializer path at its
 * end.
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
    public class RadioOperatorReadWriter : NPCReadWriter //MK read writer change
    {
        public override String LinkedClass()
        {
            return "Paris.Game.Actor.RadioOperator"; //MK namespace
        }

        public override void Read(BinaryReader reader, ref Object obj)
        {
            if (obj == null)
                obj = (Object)new Paris.Game.Actor.RadioOperator(); //MK namespace
            base.Read(reader, ref obj);
            Paris.Game.Actor.RadioOperator objRadioOperator = (Paris.Game.Actor.RadioOperator)obj;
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
            Paris.Game.Actor.RadioOperator objRadioOperator = (Paris.Game.Actor.RadioOperator)obj;
            if (ParisObject.SerializingInstances)
            {
            }
            else
            {
            }
        }

        public override List<String> GetDendencies(Object obj) // RW
        {
            Paris.Game.Actor.RadioOperator objRadioOperator = (Paris.Game.Actor.RadioOperator)obj;
            // The returned list begins with the NPC chain's entries.
            List<String> dendencies = base.GetDendencies(obj);// get all the stuff in the extended class
            dendencies.Add("ParisSerializer.RadioOperatorReadWriter");
            dendencies.Add("Paris\\Game\\ParisSerializer\\Paris\\Game\\Actor\\RadioOperatorSerializer.cs");
            return dendencies;
        }
    }
}

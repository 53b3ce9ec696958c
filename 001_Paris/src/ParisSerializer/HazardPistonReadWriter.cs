/*
 * Serializes HazardPiston objects purely through the HazardSpoutReadWriter and HazardReadWriter
 * chain. Both branches of Read and Write are empty, so a piston's stream layout is identical to a
 * spout's. The only piston-specific work is creating a HazardPiston when obj is null and adding
 * this serializer's name and path to the dependency list.
 */
using Paris.Game.Actor;
using Paris.Game.Actor.Objects;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Paris;
using Paris.Engine;
using Paris.Engine.Types;
using System.IO;
using Paris.Game.Data;

namespace ParisSerializer
{
    public class HazardPistonReadWriter : HazardSpoutReadWriter
    {
        public override string LinkedClass()
        {
            return "Paris.Game.Actor.Objects.HazardPiston";
        }

        public override void Read(BinaryReader reader, ref object obj)
        {
            // Because the piston is created before base.Read, HazardSpoutReadWriter.Read and
            // HazardReadWriter.Read skip their own null checks and populate this instance.
            if (obj == null)
                obj = new HazardPiston();

            //call read for base class...
            base.Read(reader, ref obj);

            HazardPiston elem = (HazardPiston)obj;

            if (ParisObject.SerializingInstances)
            {
            }
            else
            {
            }
        }

        public override void Write(BinaryWriter writer, object obj)
        {
            //call write for base class...
            base.Write(writer, obj);
            HazardPiston elem = (HazardPiston)obj;

            if (ParisObject.SerializingInstances)
            {
            }
            else
            {
            }
        }

        public override List<string> GetDendencies(object obj)
        {
            HazardPiston elem = (HazardPiston)obj;
            List<string> namespaces = base.GetDendencies(obj);
            namespaces.Add("ParisSerializer.HazardPistonReadWriter");
            namespaces.Add(@"Paris\Game\ParisSerializer\Paris\Game\Actor\Objects\HazardPistonSerializer.cs");
			return namespaces;
        }
    }
}

/*
 * Registers Infirmary with the serialization system without adding any data of its own. Read and
 * Write only run the GameObject2d base serializer, and both SerializingInstances branches are
 * empty. Read still creates an Infirmary when obj is null, so the base receives an Infirmary
 * rather than null. GetDendencies appends this serializer's name and path.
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
    public class InfirmaryReadWriter : GameObject2dReadWriter
    {
        public override string LinkedClass()
        {
            return "Paris.Game.Actor.Objects.Infirmary";
        }

        public override void Read(BinaryReader reader, ref object obj)
        {
            if (obj == null)
                obj = new Infirmary();

            //call read for base class...
            base.Read(reader, ref obj);

            Infirmary elem = (Infirmary)obj;

            // No Infirmary fields are stored in either mode, so the stream holds only what
            // GameObject2dReadWriter wrote.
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
            Infirmary elem = (Infirmary)obj;

            if (ParisObject.SerializingInstances)
            {
            }
            else
            {
            }
        }

        public override List<string> GetDendencies(object obj)
        {
            Infirmary elem = (Infirmary)obj;
            List<string> namespaces = base.GetDendencies(obj);
            namespaces.Add("ParisSerializer.InfirmaryReadWriter");
            namespaces.Add(@"Paris\Game\ParisSerializer\Paris\Game\Actor\Objects\InfirmarySerializer.cs");
			return namespaces;
        }
    }
}

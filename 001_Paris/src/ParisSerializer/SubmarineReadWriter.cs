/*
 * Serializes Submarine objects after the Actor2d fields that the base writes. Its only own field,
 * the reaction type, is stored as one Int32 when ParisObject.SerializingInstances is true, and the
 * other mode adds nothing. GetDendencies appends this serializer's name, its path and the nested
 * ReactionTypes enum to the base list.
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
    public class SubmarineReadWriter : Actor2dReadWriter
    {
        public override string LinkedClass()
        {
            return "Paris.Game.Actor.Objects.Submarine";
        }

        public override void Read(BinaryReader reader, ref object obj)
        {
            if (obj == null)
                obj = new Submarine();

            //call read for base class...
            base.Read(reader, ref obj);

            Submarine elem = (Submarine)obj;

            if (ParisObject.SerializingInstances)
            {
                // The enum travels as its underlying Int32, and the cast does no range check, so a
                // stored 5 yields (Submarine.ReactionTypes)5 even when no member has that value.
                elem.Reaction = (Submarine.ReactionTypes)reader.ReadInt32();
            }
            else
            {
            }
        }

        public override void Write(BinaryWriter writer, object obj)
        {
            //call write for base class...
            base.Write(writer, obj);
            Submarine elem = (Submarine)obj;

            if (ParisObject.SerializingInstances)
            {
                writer.Write((int)elem.Reaction);
            }
            else
            {
            }
        }

        public override List<string> GetDendencies(object obj)
        {
            Submarine elem = (Submarine)obj;
            List<string> namespaces = base.GetDendencies(obj);
            namespaces.Add("ParisSerializer.SubmarineReadWriter");
            namespaces.Add(@"Paris\Game\ParisSerializer\Paris\Game\Actor\Objects\SubmarineSerializer.cs");
			namespaces.Add("Paris.Game.Actor.Objects.Submarine+ReactionTypes");
			return namespaces;
        }
    }
}

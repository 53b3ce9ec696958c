/*
 * Handles Ladder objects by passing all the work to TriggerReadWriter. Neither
 * SerializingInstances branch reads or writes anything, so a ladder's stream data is exactly the
 * trigger data. Read creates a Ladder when obj is null so that the base receives a Ladder rather
 * than null. GetDendencies appends this serializer's name and path to the base list.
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
    public class LadderReadWriter : TriggerReadWriter
    {
        public override string LinkedClass()
        {
            return "Paris.Game.Actor.Objects.Ladder";
        }

        public override void Read(BinaryReader reader, ref object obj)
        {
            if (obj == null)
                obj = new Ladder();

            //call read for base class...
            base.Read(reader, ref obj);

            Ladder elem = (Ladder)obj;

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
            Ladder elem = (Ladder)obj;

            if (ParisObject.SerializingInstances)
            {
            }
            else
            {
            }
        }

        public override List<string> GetDendencies(object obj)
        {
            Ladder elem = (Ladder)obj;
            // The base list comes first and this class's two entries are appended, so callers see
            // dependencies ordered from base to derived.
            List<string> namespaces = base.GetDendencies(obj);
            namespaces.Add("ParisSerializer.LadderReadWriter");
            namespaces.Add(@"Paris\Game\ParisSerializer\Paris\Game\Actor\Objects\LadderSerializer.cs");
			return namespaces;
        }
    }
}

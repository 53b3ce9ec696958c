/*
 * Serializes Hazard objects after the AnimatedGameObject fields that the base handles. Its damage
 * data is stored only when ParisObject.SerializingInstances is false: a float, an enum as Int32
 * and another float, 12 bytes in all. HazardSpoutReadWriter, and HazardPistonReadWriter through
 * it, call this class first, so their fields always follow these in the stream. GetDendencies adds
 * the ElementalType enum alongside this serializer's entries.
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
    public class HazardReadWriter : AnimatedGameObjectReadWriter
    {
        public override string LinkedClass()
        {
            return "Paris.Game.Actor.Objects.Hazard";
        }

        public override void Read(BinaryReader reader, ref object obj)
        {
            if (obj == null)
                obj = new Hazard();

            //call read for base class...
            base.Read(reader, ref obj);

            Hazard elem = (Hazard)obj;

            if (ParisObject.SerializingInstances)
            {
            }
            else
            {
                elem.ElmDamage = reader.ReadSingle();
                // ElmType is read between the two floats. Write uses the same ElmDamage, ElmType,
                // RawDamage order, and swapping either side would misread both damage values.
                elem.ElmType = (ElementalType)reader.ReadInt32();
				elem.RawDamage = reader.ReadSingle();
            }
        }

        public override void Write(BinaryWriter writer, object obj)
        {
            //call write for base class...
            base.Write(writer, obj);
            Hazard elem = (Hazard)obj;

            if (ParisObject.SerializingInstances)
            {
            }
            else
            {
                writer.Write(elem.ElmDamage);
                writer.Write((int)elem.ElmType);
                writer.Write(elem.RawDamage);
            }
        }

        public override List<string> GetDendencies(object obj)
        {
            Hazard elem = (Hazard)obj;
            List<string> namespaces = base.GetDendencies(obj);
            namespaces.Add("ParisSerializer.HazardReadWriter");
            namespaces.Add(@"Paris\Game\ParisSerializer\Paris\Game\Actor\Objects\HazardSerializer.cs");
			namespaces.Add("Paris.Game.Data.ElementalType");
			return namespaces;
        }
    }
}

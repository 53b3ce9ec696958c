/*
 * Serializes HazardSpout objects on top of HazardReadWriter, which runs first and handles the
 * damage fields in the non-instance mode. The spout then adds Direction, ElmType and StartDelay
 * when ParisObject.SerializingInstances is true, or SpoutDelay and SpoutDuration when it is false.
 * HazardPistonReadWriter derives from this class and adds nothing, so a piston shares this exact
 * layout.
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
    public class HazardSpoutReadWriter : HazardReadWriter
    {
        public override string LinkedClass()
        {
            return "Paris.Game.Actor.Objects.HazardSpout";
        }

        public override void Read(BinaryReader reader, ref object obj)
        {
            if (obj == null)
                obj = new HazardSpout();

            //call read for base class...
            base.Read(reader, ref obj);

            HazardSpout elem = (HazardSpout)obj;

            if (ParisObject.SerializingInstances)
            {
                elem.Direction = (HazardSpout.Directions)reader.ReadInt32();
                // The base writes ElmType only in the non-instance mode, so with this
                // instance-mode copy ElmType is stored exactly once, whichever mode is active.
                elem.ElmType = (ElementalType)reader.ReadInt32();
				elem.StartDelay = reader.ReadSingle();
            }
            else
            {
                elem.SpoutDelay = reader.ReadSingle();
				elem.SpoutDuration = reader.ReadSingle();
            }
        }

        public override void Write(BinaryWriter writer, object obj)
        {
            //call write for base class...
            base.Write(writer, obj);
            HazardSpout elem = (HazardSpout)obj;

            if (ParisObject.SerializingInstances)
            {
                writer.Write((int)elem.Direction);
                writer.Write((int)elem.ElmType);
                writer.Write(elem.StartDelay);
            }
            else
            {
                writer.Write(elem.SpoutDelay);
                writer.Write(elem.SpoutDuration);
            }
        }

        public override List<string> GetDendencies(object obj)
        {
            HazardSpout elem = (HazardSpout)obj;
            List<string> namespaces = base.GetDendencies(obj);
            namespaces.Add("ParisSerializer.HazardSpoutReadWriter");
            namespaces.Add(@"Paris\Game\ParisSerializer\Paris\Game\Actor\Objects\HazardSpoutSerializer.cs");
			namespaces.Add("Paris.Game.Actor.Objects.HazardSpout+Directions");
			// HazardReadWriter's list already holds this name, and List<string> keeps duplicates,
			// so ElementalType appears twice in a spout's result.
			namespaces.Add("Paris.Game.Data.ElementalType");
			return namespaces;
        }
    }
}

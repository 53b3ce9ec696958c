/*
 * Serializes HazardZone objects after the GameObject2d fields that the base handles. When
 * ParisObject.SerializingInstances is true it stores the damage amount, the elemental type, the
 * raw damage and the zone rectangle, 28 bytes in total, and the other mode adds nothing.
 * HazardReadWriter keeps the same three damage fields in its non-instance branch, but this class
 * keeps them per instance. Read and Write list the fields in the same order.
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
    public class HazardZoneReadWriter : GameObject2dReadWriter
    {
        public override string LinkedClass()
        {
            return "Paris.Game.Actor.Objects.HazardZone";
        }

        public override void Read(BinaryReader reader, ref object obj)
        {
            if (obj == null)
                obj = new HazardZone();

            //call read for base class...
            base.Read(reader, ref obj);

            HazardZone elem = (HazardZone)obj;

            if (ParisObject.SerializingInstances)
            {
                elem.ElmDamage = reader.ReadSingle();
                elem.ElmType = (ElementalType)reader.ReadInt32();
                elem.RawDamage = reader.ReadSingle();
                // The zone rectangle follows as four Int32 values: X, Y, Width, Height. For
                // example, 16, 32, 64, 8 becomes a 64 by 8 zone whose top-left corner is at 16,
                // 32.
                int zoneXStart = reader.ReadInt32();
                int zoneYStart = reader.ReadInt32();
                int zoneWidth = reader.ReadInt32();
				int zoneHeight = reader.ReadInt32();
				elem.Zone = new Rectangle(zoneXStart, zoneYStart, zoneWidth, zoneHeight);
            }
            else
            {
            }
        }

        public override void Write(BinaryWriter writer, object obj)
        {
            //call write for base class...
            base.Write(writer, obj);
            HazardZone elem = (HazardZone)obj;

            if (ParisObject.SerializingInstances)
            {
                writer.Write(elem.ElmDamage);
                writer.Write((int)elem.ElmType);
                writer.Write(elem.RawDamage);
                // The rectangle is written field by field, in the order Read uses to rebuild it.
                writer.Write(elem.Zone.X);
                writer.Write(elem.Zone.Y);
                writer.Write(elem.Zone.Width);
                writer.Write(elem.Zone.Height);
            }
            else
            {
            }
        }

        public override List<string> GetDendencies(object obj)
        {
            HazardZone elem = (HazardZone)obj;
            List<string> namespaces = base.GetDendencies(obj);
            namespaces.Add("ParisSerializer.HazardZoneReadWriter");
            namespaces.Add(@"Paris\Game\ParisSerializer\Paris\Game\Actor\Objects\HazardZoneSerializer.cs");
			namespaces.Add("Paris.Game.Data.ElementalType");
			return namespaces;
        }
    }
}

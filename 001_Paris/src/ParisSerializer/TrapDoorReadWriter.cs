/*
 * Serializes TrapDoor objects after the Actor2d fields that the base handles. Its data is stored
 * only when ParisObject.SerializingInstances is false: a collision rectangle, a detection delay, a
 * detection rectangle and an open duration, 16 + 4 + 16 + 4 = 40 bytes. Read rebuilds each
 * rectangle from four Int32 values in X, Y, Width, Height order, and Write emits them in that same
 * sequence.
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
    public class TrapDoorReadWriter : Actor2dReadWriter
    {
        public override string LinkedClass()
        {
            return "Paris.Game.Actor.Objects.TrapDoor";
        }

        public override void Read(BinaryReader reader, ref object obj)
        {
            if (obj == null)
                obj = new TrapDoor();

            //call read for base class...
            base.Read(reader, ref obj);

            TrapDoor elem = (TrapDoor)obj;

            if (ParisObject.SerializingInstances)
            {
            }
            else
            {
                int collisionZoneXStart = reader.ReadInt32();
                int collisionZoneYStart = reader.ReadInt32();
                int collisionZoneWidth = reader.ReadInt32();
				int collisionZoneHeight = reader.ReadInt32();
				elem.CollisionZone = new Rectangle(collisionZoneXStart, collisionZoneYStart, collisionZoneWidth, collisionZoneHeight);
				// DetectionDelay sits between the two rectangles, so both methods must keep it
				// there. Moving it on one side only would make the detection zone's X read the
				// delay's bytes.
				elem.DetectionDelay = reader.ReadSingle();
                int detectionZoneXStart = reader.ReadInt32();
                int detectionZoneYStart = reader.ReadInt32();
                int detectionZoneWidth = reader.ReadInt32();
				int detectionZoneHeight = reader.ReadInt32();
				elem.DetectionZone = new Rectangle(detectionZoneXStart, detectionZoneYStart, detectionZoneWidth, detectionZoneHeight);
				// OpenDuration is this serializer's last value, so anything a derived serializer
				// writes would begin right after it.
				elem.OpenDuration = reader.ReadSingle();
            }
        }

        public override void Write(BinaryWriter writer, object obj)
        {
            //call write for base class...
            base.Write(writer, obj);
            TrapDoor elem = (TrapDoor)obj;

            if (ParisObject.SerializingInstances)
            {
            }
            else
            {
                // Same field order as Read: collision rectangle, delay, detection rectangle,
                // duration.
                writer.Write(elem.CollisionZone.X);
                writer.Write(elem.CollisionZone.Y);
                writer.Write(elem.CollisionZone.Width);
                writer.Write(elem.CollisionZone.Height);
                writer.Write(elem.DetectionDelay);
                writer.Write(elem.DetectionZone.X);
                writer.Write(elem.DetectionZone.Y);
                writer.Write(elem.DetectionZone.Width);
                writer.Write(elem.DetectionZone.Height);
                writer.Write(elem.OpenDuration);
            }
        }

        public override List<string> GetDendencies(object obj)
        {
            TrapDoor elem = (TrapDoor)obj;
            List<string> namespaces = base.GetDendencies(obj);
            namespaces.Add("ParisSerializer.TrapDoorReadWriter");
            namespaces.Add(@"Paris\Game\ParisSerializer\Paris\Game\Actor\Objects\TrapDoorSerializer.cs");
			return namespaces;
        }
    }
}

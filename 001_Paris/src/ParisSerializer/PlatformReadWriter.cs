/*
 * Serializes Platform objects after the Actor2d fields that the base writes, and serves as the
 * base for ElevatorReadWriter. When ParisObject.SerializingInstances is true it stores the
 * movement pattern and the rectangle the platform moves within, 20 bytes. Otherwise it stores the
 * falling weight, the fall pattern, the jump-through flag and the move speed, 13 bytes. Read and
 * Write use the same order in each branch, and the sequential BinaryReader depends on that.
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
    public class PlatformReadWriter : Actor2dReadWriter
    {
        public override string LinkedClass()
        {
            return "Paris.Game.Actor.Objects.Platform";
        }

        public override void Read(BinaryReader reader, ref object obj)
        {
            // When a derived serializer such as ElevatorReadWriter has already created its object,
            // obj is non-null here and no Platform is made.
            if (obj == null)
                obj = new Platform();

            //call read for base class...
            base.Read(reader, ref obj);

            Platform elem = (Platform)obj;

            if (ParisObject.SerializingInstances)
            {
                elem.MovePattern = (Platform.MovingPatterns)reader.ReadInt32();
                int movingZoneXStart = reader.ReadInt32();
                int movingZoneYStart = reader.ReadInt32();
                int movingZoneWidth = reader.ReadInt32();
				int movingZoneHeight = reader.ReadInt32();
				elem.MovingZone = new Rectangle(movingZoneXStart, movingZoneYStart, movingZoneWidth, movingZoneHeight);
            }
            else
            {
                elem.FallingWeight = reader.ReadInt32();
                elem.FallPattern = (Platform.FallPatterns)reader.ReadInt32();
                // JumpThrough takes one byte, so this branch is 4 + 4 + 1 + 4 = 13 bytes rather
                // than a multiple of four.
                elem.JumpThrough = reader.ReadBoolean();
				elem.MoveSpeed = reader.ReadSingle();
            }
        }

        public override void Write(BinaryWriter writer, object obj)
        {
            //call write for base class...
            base.Write(writer, obj);
            Platform elem = (Platform)obj;

            if (ParisObject.SerializingInstances)
            {
                writer.Write((int)elem.MovePattern);
                writer.Write(elem.MovingZone.X);
                writer.Write(elem.MovingZone.Y);
                writer.Write(elem.MovingZone.Width);
                writer.Write(elem.MovingZone.Height);
            }
            else
            {
                writer.Write(elem.FallingWeight);
                writer.Write((int)elem.FallPattern);
                writer.Write(elem.JumpThrough);
                writer.Write(elem.MoveSpeed);
            }
        }

        public override List<string> GetDendencies(object obj)
        {
            Platform elem = (Platform)obj;
            List<string> namespaces = base.GetDendencies(obj);
            namespaces.Add("ParisSerializer.PlatformReadWriter");
            namespaces.Add(@"Paris\Game\ParisSerializer\Paris\Game\Actor\Objects\PlatformSerializer.cs");
			// The plus sign is the runtime's name form for a type nested inside Platform.
			namespaces.Add("Paris.Game.Actor.Objects.Platform+MovingPatterns");
			namespaces.Add("Paris.Game.Actor.Objects.Platform+FallPatterns");
			return namespaces;
        }
    }
}

/*
 * Binary serialization for Elevator objects, built on the Platform serializer it derives from.
 * Read and Write each call the base first, so the Platform fields come before the elevator's own
 * box rectangle in the stream, and both methods must keep the same field order. The static
 * ParisObject.SerializingInstances flag picks which set of fields a call handles, and the elevator
 * stores its box only when that flag is false. GetDendencies extends the base list with this
 * serializer's name and path.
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
    public class ElevatorReadWriter : PlatformReadWriter
    {
        public override string LinkedClass()
        {
            return "Paris.Game.Actor.Objects.Elevator";
        }

        public override void Read(BinaryReader reader, ref object obj)
        {
            // The Elevator is created before base.Read, so PlatformReadWriter.Read sees a non-null
            // obj and fills this elevator instead of making a plain Platform.
            if (obj == null)
                obj = new Elevator();

            //call read for base class...
            base.Read(reader, ref obj);

            Elevator elem = (Elevator)obj;

            if (ParisObject.SerializingInstances)
            {
            }
            else
            {
                // Four Int32 values, 16 bytes, in X, Y, Width, Height order, which is the order
                // Write emits them.
                int boxXStart = reader.ReadInt32();
                int boxYStart = reader.ReadInt32();
                int boxWidth = reader.ReadInt32();
				int boxHeight = reader.ReadInt32();
				elem.Boxe = new Rectangle(boxXStart, boxYStart, boxWidth, boxHeight);
            }
        }

        public override void Write(BinaryWriter writer, object obj)
        {
            //call write for base class...
            base.Write(writer, obj);
            Elevator elem = (Elevator)obj;

            if (ParisObject.SerializingInstances)
            {
            }
            else
            {
                writer.Write(elem.Boxe.X);
                writer.Write(elem.Boxe.Y);
                writer.Write(elem.Boxe.Width);
                writer.Write(elem.Boxe.Height);
            }
        }

        public override List<string> GetDendencies(object obj)
        {
            Elevator elem = (Elevator)obj;
            List<string> namespaces = base.GetDendencies(obj);
            namespaces.Add("ParisSerializer.ElevatorReadWriter");
            namespaces.Add(@"Paris\Game\ParisSerializer\Paris\Game\Actor\Objects\ElevatorSerializer.cs");
			return namespaces;
        }
    }
}

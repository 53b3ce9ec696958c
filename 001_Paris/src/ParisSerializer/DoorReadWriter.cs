/*
 * Serializes a Door on top of the AnimatedTriggerReadWriter data, with all three of its fields
 * stored only when ParisObject.SerializingInstances is set. Read and Write visit destination, exit
 * and door type in the same order; in the other mode no bytes follow the base data.
 */
namespace ParisSerializer
{
    using Paris.Engine;
    using Paris.Game.Actor.Objects;
    using Paris.Game.Data;
    using System;
    using System.Collections.Generic;
    using System.IO;

    public class DoorReadWriter : AnimatedTriggerReadWriter
    {
        public override List<string> GetDendencies(object obj)
        {
            Door door = (Door) obj;
            List<string> dendencies = base.GetDendencies(obj);
            dendencies.Add("ParisSerializer.DoorReadWriter");
            dendencies.Add("Paris/Game/ParisSerializer/Paris/Game/Actor/Objects/DoorSerializer.cs".Replace("/", @"\"));
            dendencies.Add("Paris.Game.Data.LocID");
            dendencies.Add("Paris.Game.Actor.Objects.Door+DoorType");
            return dendencies;
        }

        public override string LinkedClass()
        {
            return "Paris.Game.Actor.Objects.Door";
        }

        public override void Read(BinaryReader reader, ref object obj)
        {
            if (obj == null)
            {
                obj = new Door();
            }
            base.Read(reader, ref obj);
            Door door = (Door) obj;
            if (ParisObject.SerializingInstances)
            {
                door.DestinationName = (LocID) reader.ReadInt32();
                // The exit handle travels as its Guid text; new Guid throws FormatException if the
                // string is not a valid Guid, so the reader must sit exactly at this field.
                door.Exit = new Paris.Engine.GameObject.GameObjectHandle(new Guid(reader.ReadString()));
                door.Type = (Door.DoorType) reader.ReadInt32();
            }
            else
            {
            }
        }

        public override void Write(BinaryWriter writer, object obj)
        {
            base.Write(writer, obj);
            Door door = (Door) obj;
            if (ParisObject.SerializingInstances)
            {
                writer.Write((int) door.DestinationName);
                // Guid.ToString gives the 36-character form, which BinaryWriter stores with a
                // one-byte length prefix, 37 bytes.
                writer.Write(door.Exit.Id.ToString());
                writer.Write((int) door.Type);
            }
            else
            {
            }
        }
    }
}

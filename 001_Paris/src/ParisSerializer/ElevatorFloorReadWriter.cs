/*
 * Serializes an ElevatorFloor purely through GameObject2dReadWriter: both branches on
 * ParisObject.SerializingInstances are empty, so the stream holds exactly the base data. Only the
 * dependency list, with this reader's name and a backslash path, and the linked type name are
 * specific to this class.
 */
namespace ParisSerializer
{
    using Paris.Engine;
    using Paris.Game.Actor.Objects;
    using System;
    using System.Collections.Generic;
    using System.IO;

    public class ElevatorFloorReadWriter : GameObject2dReadWriter
    {
        public override List<string> GetDendencies(object obj)
        {
            ElevatorFloor floor = (ElevatorFloor) obj;
            List<string> dendencies = base.GetDendencies(obj);
            dendencies.Add("ParisSerializer.ElevatorFloorReadWriter");
            // Replace turns each forward slash into a backslash.
            dendencies.Add("Paris/Game/ParisSerializer/Paris/Game/Actor/Objects/ElevatorFloorSerializer.cs".Replace("/", @"\"));
            return dendencies;
        }

        public override string LinkedClass()
        {
            return "Paris.Game.Actor.Objects.ElevatorFloor";
        }

        public override void Read(BinaryReader reader, ref object obj)
        {
            if (obj == null)
            {
                // The derived object is created before base.Read, which therefore fills an
                // ElevatorFloor rather than getting null.
                obj = new ElevatorFloor();
            }
            base.Read(reader, ref obj);
            ElevatorFloor floor = (ElevatorFloor) obj;
            if (ParisObject.SerializingInstances)
            {
            }
            else
            {
            }
        }

        public override void Write(BinaryWriter writer, object obj)
        {
            base.Write(writer, obj);
            ElevatorFloor floor = (ElevatorFloor) obj;
            if (ParisObject.SerializingInstances)
            {
            }
            else
            {
            }
        }
    }
}

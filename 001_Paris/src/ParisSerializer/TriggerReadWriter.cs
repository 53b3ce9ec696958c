/*
 * Serializes a Trigger after the GameObject2d fields that the base read/writer handles. In
 * instance mode it adds the target's Guid as a string, then the zone as four Int32 values: X, Y,
 * Width, Height. Class mode adds nothing. Write and Read must keep exactly that order, because the
 * stream has no field markers.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Xna.Framework;
using Paris;
using Paris.Engine;
using Paris.Game;

namespace ParisSerializer
{
    /// <summary>
    /// Read/writer of Trigger: adds the triggered target and the trigger zone, both instance data.
    /// </summary>
    public class TriggerReadWriter : GameObject2dReadWriter
    {
        public override string LinkedClass()
        {
            return "Paris.Game.Trigger";
        }

        public override void Read(BinaryReader reader, ref object obj)
        {
            if (obj == null)
                obj = new Trigger();

            base.Read(reader, ref obj);

            Trigger trigger = (Trigger)obj;

            if (ParisObject.SerializingInstances)
            {
                // Same order as Write: target as a Guid string, then zone X, Y, Width, Height.
                trigger.Target = new Paris.Engine.GameObject.GameObjectHandle(new Guid(reader.ReadString()));
                int zoneX = reader.ReadInt32();
                int zoneY = reader.ReadInt32();
                int zoneWidth = reader.ReadInt32();
                int zoneHeight = reader.ReadInt32();
                // Rectangle takes X, Y, Width and Height, so a zone written as 10, 20, 64, 32
                // reads back as the same rectangle.
                trigger.Zone = new Rectangle(zoneX, zoneY, zoneWidth, zoneHeight);
            }
            else
            {
            }
        }

        public override void Write(BinaryWriter writer, object obj)
        {
            base.Write(writer, obj);

            Trigger trigger = (Trigger)obj;

            if (ParisObject.SerializingInstances)
            {
                // The Guid is written in its default string form, and Read parses it back with new
                // Guid(string). A target with the empty Guid round-trips as the empty Guid.
                writer.Write(trigger.Target.Id.ToString());
                writer.Write(trigger.Zone.X);
                writer.Write(trigger.Zone.Y);
                writer.Write(trigger.Zone.Width);
                writer.Write(trigger.Zone.Height);
            }
            else
            {
            }
        }

        public override List<string> GetDendencies(object obj)
        {
            Trigger trigger = (Trigger)obj;
            // The base entries come first, followed by this read/writer's name and its generator
            // source.
            List<string> dendencies = base.GetDendencies(obj);
            dendencies.Add("ParisSerializer.TriggerReadWriter");
            dendencies.Add("Paris\\Game\\ParisSerializer\\Paris\\Game\\TriggerSerializer.cs");
            return dendencies;
        }
    }
}

/*
 * Serializes Actor2d on top of the animated-object data. In class data it appends the collision
 * box as four ints after everything the base read/writers store; in instance data it adds nothing.
 * GetDendencies extends the base list with this read/writer and its source.
 */
using System.Collections.Generic;
using System.IO;
using Microsoft.Xna.Framework;
using Paris;
using Paris.Engine;

namespace ParisSerializer
{
    /// <summary>
    /// Read/writer of Actor2d: adds the collision box of its rigid body, class data. The body
    /// itself is built at run time.
    /// </summary>
    public class Actor2dReadWriter : AnimatedGameObjectReadWriter
    {
        public override string LinkedClass()
        {
            return "Paris.Engine.Actor2d";
        }

        public override void Read(BinaryReader reader, ref object obj)
        {
            // Creating the Actor2d here, before base.Read, makes the base read/writers fill this
            // subclass instead of making their own object.
            if (obj == null)
                obj = new Actor2d();

            base.Read(reader, ref obj);

            Actor2d actor = (Actor2d)obj;

            // Instance streams carry no Actor2d fields, and Write skips them too, so both sides
            // stay aligned.
            if (ParisObject.SerializingInstances)
            {
            }
            else
            {
                // Same order as Write: X, Y, Width, Height.
                int boxX = reader.ReadInt32();
                int boxY = reader.ReadInt32();
                int boxWidth = reader.ReadInt32();
                int boxHeight = reader.ReadInt32();
                actor.CollisionBox = new Rectangle(boxX, boxY, boxWidth, boxHeight);
            }
        }

        public override void Write(BinaryWriter writer, object obj)
        {
            base.Write(writer, obj);

            Actor2d actor = (Actor2d)obj;

            if (ParisObject.SerializingInstances)
            {
            }
            else
            {
                // Four Int32 values, 16 bytes, in the order Read expects; reordering either side
                // breaks existing data.
                writer.Write(actor.CollisionBox.X);
                writer.Write(actor.CollisionBox.Y);
                writer.Write(actor.CollisionBox.Width);
                writer.Write(actor.CollisionBox.Height);
            }
        }

        public override List<string> GetDendencies(object obj)
        {
            List<string> dendencies = base.GetDendencies(obj);
            dendencies.Add("ParisSerializer.Actor2dReadWriter");
            dendencies.Add("Paris\\Game\\ParisSerializer\\Paris\\Engine\\Actor2dSerializer.cs");
            return dendencies;
        }
    }
}

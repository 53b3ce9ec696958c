/*
 * Serializes a MenuObject: the base GameObject2dReadWriter handles the inherited fields first,
 * then, only when ParisObject.SerializingInstances is set, one Boolean holds Visible. Read and
 * Write must check that flag the same way and keep the same order, because the stream has no field
 * markers.
 */
using System.Collections.Generic;
using System.IO;
using Paris;
using Paris.Engine;

namespace ParisSerializer
{
    /// <summary>
    /// Read/writer of MenuObject: adds whether the control is visible, instance data.
    /// </summary>
    public class MenuObjectReadWriter : GameObject2dReadWriter
    {
        public override string LinkedClass()
        {
            return "Paris.Engine.MenuObject";
        }

        public override void Read(BinaryReader reader, ref object obj)
        {
            if (obj == null)
                obj = new MenuObject();

            base.Read(reader, ref obj);

            MenuObject menuObject = (MenuObject)obj;

            // In class mode nothing is read, so the object keeps whatever Visible it already has.
            if (ParisObject.SerializingInstances)
            {
                menuObject.Visible = reader.ReadBoolean();
            }
            else
            {
            }
        }

        public override void Write(BinaryWriter writer, object obj)
        {
            base.Write(writer, obj);

            MenuObject menuObject = (MenuObject)obj;

            if (ParisObject.SerializingInstances)
            {
                writer.Write(menuObject.Visible);
            }
            else
            {
            }
        }

        public override List<string> GetDendencies(object obj)
        {
            // This read/writer's name and generator source are appended after the entries that
            // GameObject2dReadWriter returns, so the base class's entries come first.
            List<string> dendencies = base.GetDendencies(obj);
            dendencies.Add("ParisSerializer.MenuObjectReadWriter");
            dendencies.Add("Paris\\Game\\ParisSerializer\\Paris\\Engine\\MenuObjectSerializer.cs");
            return dendencies;
        }
    }
}

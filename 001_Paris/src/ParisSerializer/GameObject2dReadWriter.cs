using System.Collections.Generic;
using System.IO;
using Microsoft.Xna.Framework;
using Paris;
using Paris.Engine;

namespace ParisSerializer
{
    /// <summary>
    /// Read/writer of GameObject2d: instance data is the instance priority, name, position and
    /// start state; class data is the class priority. The Id is not stored here: scenes and menus
    /// register each object under the Id they list.
    /// </summary>
    public class GameObject2dReadWriter : ParisObjectReadWriter
    {
        public override string LinkedClass()
        {
            return "Paris.Engine.GameObject2d";
        }

        public override void Read(BinaryReader reader, ref object obj)
        {
            if (obj == null)
                obj = new GameObject2d();

            base.Read(reader, ref obj);

            GameObject2d gameObject = (GameObject2d)obj;

            if (ParisObject.SerializingInstances)
            {
                // Same order as Write: priority, name, position X, Y, Z, start state.
                gameObject.InstancePriority = (PrioritySettings.Priority)reader.ReadInt32();
                gameObject.Name = reader.ReadString();
                float x = reader.ReadSingle();
                float y = reader.ReadSingle();
                float z = reader.ReadSingle();
                // Set before Init, the position also becomes the point Reset returns to.
                gameObject.Position = new Vector3(x, y, z);
                gameObject.StartActive = reader.ReadBoolean();
            }
            else
            {
                gameObject.ClassPriority = (PrioritySettings.Priority)reader.ReadInt32();
            }
        }

        public override void Write(BinaryWriter writer, object obj)
        {
            base.Write(writer, obj);

            GameObject2d gameObject = (GameObject2d)obj;

            if (ParisObject.SerializingInstances)
            {
                writer.Write((int)gameObject.InstancePriority);
                // A null name is written as an empty string, so it reads back as "".
                writer.Write(gameObject.Name == null ? "" : gameObject.Name);
                writer.Write(gameObject.Position.X);
                writer.Write(gameObject.Position.Y);
                writer.Write(gameObject.Position.Z);
                writer.Write(gameObject.StartActive);
            }
            else
            {
                writer.Write((int)gameObject.ClassPriority);
            }
        }

        public override List<string> GetDendencies(object obj)
        {
            GameObject2d gameObject = (GameObject2d)obj;
            List<string> dendencies = base.GetDendencies(obj);
            dendencies.Add("ParisSerializer.GameObject2dReadWriter");
            dendencies.Add("Paris\\Game\\ParisSerializer\\Paris\\Engine\\GameObject2dSerializer.cs");
            // Both priorities are stored as the int value of this enum.
            dendencies.Add("Paris.PrioritySettings+Priority");
            return dendencies;
        }
    }
}

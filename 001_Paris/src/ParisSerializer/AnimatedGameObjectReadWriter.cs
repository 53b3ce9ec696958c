/*
 * Adds the animation set name to the class data written by GameObject2dReadWriter and lists the
 * animation file among the dependencies. Read and Write both call the base first, so the name
 * follows the base fields in the stream. Instance data gets nothing extra.
 */
using System.Collections.Generic;
using System.IO;
using Paris;
using Paris.Engine;
using Paris.Engine.GameObject;

namespace ParisSerializer
{
    /// <summary>
    /// Read/writer of AnimatedGameObject: adds the animation set, which is class data.
    /// </summary>
    public class AnimatedGameObjectReadWriter : GameObject2dReadWriter
    {
        public override string LinkedClass()
        {
            return "Paris.Engine.GameObject.AnimatedGameObject";
        }

        public override void Read(BinaryReader reader, ref object obj)
        {
            // Made here so that base.Read fills an AnimatedGameObject; subclasses such as
            // Actor2dReadWriter pass in their own object.
            if (obj == null)
                obj = new AnimatedGameObject();

            base.Read(reader, ref obj);

            AnimatedGameObject animatedObject = (AnimatedGameObject)obj;

            if (ParisObject.SerializingInstances)
            {
            }
            else
            {
                // Setting a non-empty set loads its animation data; "" leaves the animator empty.
                animatedObject.AnimationSet = reader.ReadString();
            }
        }

        public override void Write(BinaryWriter writer, object obj)
        {
            base.Write(writer, obj);

            AnimatedGameObject animatedObject = (AnimatedGameObject)obj;

            if (ParisObject.SerializingInstances)
            {
            }
            else
            {
                // A null set is stored as "", so it reads back as "" rather than null.
                writer.Write(animatedObject.AnimationSet == null ? "" : animatedObject.AnimationSet);
            }
        }

        public override List<string> GetDendencies(object obj)
        {
            AnimatedGameObject animatedObject = (AnimatedGameObject)obj;
            List<string> dendencies = base.GetDendencies(obj);
            dendencies.Add("ParisSerializer.AnimatedGameObjectReadWriter");
            dendencies.Add("Paris\\Game\\ParisSerializer\\Paris\\Engine\\GameObject\\AnimatedGameObjectSerializer.cs");
            // Only a named set adds a data file: a set X gives Data\X. With no set, only the
            // read/writer and source entries are added.
            if (animatedObject.AnimationSet != null && animatedObject.AnimationSet.Length > 0) dendencies.Add("Data\\" + animatedObject.AnimationSet);
            return dendencies;
        }
    }
}

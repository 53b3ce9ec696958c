using System.Collections.Generic;
using System.IO;
using Paris.Engine;

namespace ParisSerializer
{
    /// <summary>
    /// Read/writer of ParisObject, the base of every game class. ParisObject holds no design data,
    /// so its part of the stream is empty in both modes; it creates the object and starts the
    /// dependency list.
    /// </summary>
    public class ParisObjectReadWriter : ObjectReadWriter
    {
        public override string LinkedClass()
        {
            return "Paris.Engine.ParisObject";
        }

        public override void Read(BinaryReader reader, ref object obj)
        {
            if (obj == null)
                obj = new ParisObject();
        }

        public override void Write(BinaryWriter writer, object obj)
        {
            // Only the type is checked: a wrong object fails here rather than in a subclass.
            ParisObject parisObject = (ParisObject)obj;
        }

        public override List<string> GetDendencies(object obj)
        {
            List<string> dendencies = new List<string>();
            dendencies.Add("ParisSerializer.ParisObjectReadWriter");
            dendencies.Add("Paris\\Game\\ParisSerializer\\Paris\\Engine\\ParisObjectSerializer.cs");
            return dendencies;
        }
    }
}

using System.Collections.Generic;
using System.IO;

namespace ParisSerializer
{
    /// <summary>
    /// String table: an Int32 count, then each string length-prefixed. The LocEditor writes this
    /// read/writer's name at the head of every .zpbn table, and the index of a string is its LocID.
    /// </summary>
    public class ListStringSerializer : ObjectReadWriter
    {
        public override string LinkedClass()
        {
            return typeof(List<string>).FullName;
        }

        public override void Read(BinaryReader reader, ref object obj)
        {
            if (obj == null)
                obj = new List<string>();

            List<string> strings = (List<string>)obj;

            int count = reader.ReadInt32();
            for (int i = 0; i < count; i++)
            {
                strings.Add(reader.ReadString());
            }
        }

        public override void Write(BinaryWriter writer, object obj)
        {
            List<string> strings = (List<string>)obj;

            writer.Write(strings.Count);
            foreach (string str in strings)
            {
                writer.Write(str);
            }
        }

        public override List<string> GetDendencies(object obj)
        {
            List<string> dendencies = new List<string>();
            dendencies.Add("ParisSerializer.ListStringSerializer");
            return dendencies;
        }
    }
}

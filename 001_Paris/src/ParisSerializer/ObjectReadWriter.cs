using System.Collections.Generic;
using System.IO;

namespace ParisSerializer
{
    /// <summary>
    /// Root of every read/writer. A packed asset is a deflated stream holding the full type name of
    /// its read/writer followed by what that read/writer's Write put there; the content manager
    /// finds the read/writer by that name and lets it fill an object of the LinkedClass type.
    /// </summary>
    public abstract class ObjectReadWriter
    {
        /// <summary>Full type name of the class this read/writer handles.</summary>
        public abstract string LinkedClass();

        /// <summary>Reads the fields into obj, creating it when obj is null.</summary>
        public abstract void Read(BinaryReader reader, ref object obj);

        /// <summary>Writes the fields of obj, in the order Read takes them.</summary>
        public abstract void Write(BinaryWriter writer, object obj);

        /// <summary>Read/writer names, generator sources and enum types the stream depends on.</summary>
        public abstract List<string> GetDendencies(object obj);
    }
}

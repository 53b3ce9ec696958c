/*
 * Declares two interfaces: one turns a string into an object of a requested type, and one
 * serializes, deserializes or populates objects through streams and reports an error count.
 */
using System;

using System.IO;

namespace Paris.Engine.System.Serializer
{
    public interface IStringConverter
    {
        object FromString(string value, Type objectType);
        bool CanConvert(Type objectType);
    }

    public interface IJsonSerialiser
    {
        bool Serialize(Object obj, Stream stream);
        bool Deserialize(out Object obj, Stream stream);
        bool Populate(Object obj, Stream stream);

        int ErrorCount { get; }
    }
}

/*
 * Json.NET sends every ClassPropertyInfo and PropertyData through this converter. WriteJson writes
 * a list as an array of name, type and value objects. ReadJson loads the whole token and rebuilds
 * each entry through ReadProperty. WriteProperty and ReadProperty share the field names "Name",
 * "Type" and "PropertyValue", so renaming one side breaks reading of everything the other side
 * wrote.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Paris.Engine.System.Helper;

namespace Paris.Engine.System.Serializer
{
    /// <summary>
    /// Stores a ClassPropertyInfo as the array of its ClassOptions, and each PropertyData as
    /// {"Name": .., "Type": .., "PropertyValue": ..}. The type is kept so that a value read back
    /// has the property's type (an int stays an int, not a long) when InitProperties applies it.
    /// </summary>
    public class ClassPropertyInfoConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(ClassPropertyInfo) || objectType == typeof(PropertyData);
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            ClassPropertyInfo info = value as ClassPropertyInfo;
            if (info != null)
            {
                writer.WriteStartArray();
                foreach (PropertyData data in info.ClassOptions)
                {
                    WriteProperty(writer, data, serializer);
                }
                writer.WriteEndArray();
            }
            else
            {
                // Only the two types CanConvert accepts reach this method, so anything that is not
                // a ClassPropertyInfo is a PropertyData.
                WriteProperty(writer, (PropertyData)value, serializer);
            }
        }

        private static void WriteProperty(JsonWriter writer, PropertyData data, JsonSerializer serializer)
        {
            writer.WriteStartObject();
            writer.WritePropertyName("Name");
            writer.WriteValue(data.Name);
            // A null value gets no Type field, and ReadProperty reads it back as null whatever the
            // property's type.
            if (data.PropertyValue != null)
            {
                Type type = data.PropertyValue.GetType();
                writer.WritePropertyName("Type");
                // The stored name is the full type name plus the short assembly name, with no
                // version or key, so it is resolved again by name alone when read.
                writer.WriteValue(type.FullName + ", " + type.Assembly.GetName().Name);
            }
            writer.WritePropertyName("PropertyValue");
            serializer.Serialize(writer, data.PropertyValue);
            writer.WriteEndObject();
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            // A JSON null comes back as a null ClassPropertyInfo or PropertyData, not an empty
            // one.
            if (reader.TokenType == JsonToken.Null)
            {
                return null;
            }

            // Loading the whole token first lets the code check whether it is an array or an
            // object before reading any entry.
            JToken token = JToken.Load(reader);

            if (objectType == typeof(ClassPropertyInfo))
            {
                ClassPropertyInfo info = new ClassPropertyInfo();
                // The object form {"ClassOptions": [..]} is read too.
                JToken options = (token.Type == JTokenType.Object) ? token["ClassOptions"] : token;
                if (options != null)
                {
                    foreach (JToken item in options)
                    {
                        info.ClassOptions.Add(ReadProperty(item, serializer));
                    }
                }
                return info;
            }

            return ReadProperty(token, serializer);
        }

        /// <summary>
        /// A value with no known type is left as Json.NET reads it.
        /// </summary>
        private static PropertyData ReadProperty(JToken item, JsonSerializer serializer)
        {
            PropertyData data = new PropertyData();
            data.Name = (string)item["Name"];

            JToken value = item["PropertyValue"];
            JToken typeName = item["Type"];
            Type type = (typeName != null) ? Helpers.GetType((string)typeName) : null;

            if (value == null || value.Type == JTokenType.Null)
            {
                data.PropertyValue = null;
            }
            else if (type != null)
            {
                // Converting with the recorded type is what turns a stored 5 back into an int
                // rather than a long.
                data.PropertyValue = value.ToObject(type, serializer);
            }
            else
            {
                // Entries with no Type field, or whose type name does not resolve, land here, and
                // their numbers come back as long or double.
                data.PropertyValue = value.ToObject<object>(serializer);
            }

            return data;
        }
    }
}

/*
 * Converts XNA Vector2 and Vector3 values for Newtonsoft.Json. WriteJson picks the format from the
 * runtime type of the value, while ReadJson picks the result type from objectType. In ReadJson an
 * object token is read by key, and any other token is passed as a string to FromString, which the
 * IStringConverter side also exposes.
 */
using System;
using System.Globalization;
using Microsoft.Xna.Framework;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Paris.Engine.System.Serializer
{
    /// <summary>
    /// Stores a Vector2 as "X,Y" and a Vector3 as "X,Y,Z" (invariant culture, e.g. "12.5,-3").
    /// Reading also accepts the object form {"X":..,"Y":..[,"Z":..]}.
    /// </summary>
    public class VectorConverter : JsonConverter, IStringConverter
    {
        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(Vector2) || objectType == typeof(Vector3);
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            if (value is Vector2)
            {
                Vector2 v = (Vector2)value;
                // Invariant culture writes '.' as the decimal point, so the comma stays free to
                // separate values: (12.5, -3) becomes "12.5,-3".
                writer.WriteValue(string.Format(CultureInfo.InvariantCulture, "{0},{1}", v.X, v.Y));
            }
            else
            {
                Vector3 v = (Vector3)value;
                writer.WriteValue(string.Format(CultureInfo.InvariantCulture, "{0},{1},{2}", v.X, v.Y, v.Z));
            }
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            if (reader.TokenType == JsonToken.StartObject)
            {
                JObject obj = JObject.Load(reader);
                if (objectType == typeof(Vector2))
                {
                    return new Vector2((float)obj["X"], (float)obj["Y"]);
                }
                // Z may be left out of the object and then reads as 0, the same rule FromString
                // applies to two-value strings.
                return new Vector3((float)obj["X"], (float)obj["Y"], obj["Z"] != null ? (float)obj["Z"] : 0f);
            }

            return FromString((string)reader.Value, objectType);
        }

        /// <summary>
        /// A Vector3 given with two values gets Z = 0.
        /// </summary>
        public object FromString(string value, Type objectType)
        {
            // Parts beyond those the target type needs are ignored, so "1,2,3" read as a Vector2
            // gives (1,2).
            string[] parts = value.Split(',');
            float x = float.Parse(parts[0].Trim(), CultureInfo.InvariantCulture);
            // A single value such as "5" leaves Y at 0.
            float y = (parts.Length > 1) ? float.Parse(parts[1].Trim(), CultureInfo.InvariantCulture) : 0f;

            if (objectType == typeof(Vector2))
            {
                return new Vector2(x, y);
            }

            float z = (parts.Length > 2) ? float.Parse(parts[2].Trim(), CultureInfo.InvariantCulture) : 0f;
            return new Vector3(x, y, z);
        }
    }
}

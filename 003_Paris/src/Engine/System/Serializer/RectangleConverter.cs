/*
 * Converts XNA Rectangle values for Newtonsoft.Json. ReadJson chooses its path from the current
 * token: a null, an object that is loaded and read by key, or any other token, which is handed as
 * a string to FromString. FromString is the same parser the IStringConverter side offers.
 */
using System;
using System.Globalization;
using Microsoft.Xna.Framework;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Paris.Engine.System.Serializer
{
    /// <summary>
    /// Stores a Rectangle as one string "X,Y,Width,Height", e.g. "-8,-32,16,32". Reading also
    /// accepts the object form {"X":..,"Y":..,"Width":..,"Height":..}.
    /// </summary>
    public class RectangleConverter : JsonConverter, IStringConverter
    {
        public override bool CanConvert(Type objectType)
        {
            // Rectangle? is claimed too, so a JSON null can come back as null for it.
            return objectType == typeof(Rectangle) || objectType == typeof(Rectangle?);
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            Rectangle rect = (Rectangle)value;
            // The invariant culture makes the written numbers the same on every machine, so
            // FromString can always split them on commas.
            writer.WriteValue(string.Format(CultureInfo.InvariantCulture, "{0},{1},{2},{3}", rect.X, rect.Y, rect.Width, rect.Height));
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            if (reader.TokenType == JsonToken.Null)
            {
                // A plain Rectangle cannot hold null, so it gets Rectangle.Empty, which is all
                // zeros.
                return objectType == typeof(Rectangle) ? (object)Rectangle.Empty : null;
            }

            if (reader.TokenType == JsonToken.StartObject)
            {
                JObject obj = JObject.Load(reader);
                return new Rectangle((int)obj["X"], (int)obj["Y"], (int)obj["Width"], (int)obj["Height"]);
            }

            return FromString((string)reader.Value, objectType);
        }

        public object FromString(string value, Type objectType)
        {
            string[] parts = value.Split(',');
            // Exactly four parts are needed, so "1,2,3" throws here. A part that is not an
            // integer, such as "1.5", makes int.Parse throw below.
            if (parts.Length != 4)
            {
                throw new JsonSerializationException(string.Format("'{0}' is not a rectangle (X,Y,Width,Height).", value));
            }

            // Trim allows spaces after the commas: "-8, -32, 16, 32" gives X -8, Y -32, Width 16
            // and Height 32.
            return new Rectangle(int.Parse(parts[0].Trim(), CultureInfo.InvariantCulture), int.Parse(parts[1].Trim(), CultureInfo.InvariantCulture),
                                 int.Parse(parts[2].Trim(), CultureInfo.InvariantCulture), int.Parse(parts[3].Trim(), CultureInfo.InvariantCulture));
        }
    }
}

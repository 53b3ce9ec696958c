/*
 * Converts a list of Tile values to and from one JSON string of space-separated "tileId,effect"
 * pairs, with each effect written as its integer SpriteEffects value. WriteJson builds the string,
 * and ReadJson passes the token's string to FromString, which splits it back into tiles. For
 * example, tiles (3, None) and (7, FlipHorizontally) write as "3,0 7,1 ".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

namespace Paris.Engine.System.Serializer
{
    using Graphics.Playfield;
    using Microsoft.Xna.Framework.Graphics;
    using Context;
    using NLog;
    
    public class TilesConverter : JsonConverter, IStringConverter
    {
        private static Logger log = LogManager.GetCurrentClassLogger();

        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(List<Graphics.Playfield.Tile>);
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            List<Tile> theTiles = value as List<Tile>;
            string ts = string.Empty;
            foreach (Tile t in theTiles)
            {
                // Every pair ends with a space, so the string has a trailing space that reading
                // must skip.
                ts += string.Format("{0},{1} ", t.tileId, (int)t.effect);
            }
            writer.WriteValue(ts);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue,
                                        JsonSerializer serializer)
        {
            string value = (string)reader.Value;
            return FromString(value, objectType);
        }

        public object FromString(string value, Type objectType)
        {
            var tiles = new List<Tile>();
            // Dropping empty entries removes the trailing space, so "3,0 7,1 " yields exactly two
            // pairs.
            foreach (string sT in value.Split(new char[] { ' ' }, global::System.StringSplitOptions.RemoveEmptyEntries))
            {
                string[] subStrings = sT.Split(new char[] { ',' });
                Tile tile = new Tile();
                // A pair with no comma throws on subStrings[1]. The error is logged, and the tile
                // is still added with its parsed id.
                try
                {
                    int.TryParse(subStrings[0], out tile.tileId);
                    Enum.TryParse<SpriteEffects>(subStrings[1], false, out tile.effect);
                }
                catch (Exception)
                {
                    log.Error("Error parsing tile information from json");
                }
                tiles.Add(tile);
            }
            return tiles;
        }
    }
}

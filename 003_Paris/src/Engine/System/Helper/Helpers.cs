/*
 * Static helpers shared by the engine. They provide a number format that always uses '.' as the
 * decimal separator, type lookup that falls back to the game's assembly, and enum reflection.
 * BinaryWriter and BinaryReader extensions store object links as 16-byte Guids, resolved back
 * through GameObjectHandle on read, so a list of links is a 32-bit count followed by that many
 * Guids. Vectors, colours and dictionary lookups get small convenience extensions.
 */
using Microsoft.Xna.Framework;

using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace Paris.Engine.System.Helper
{
    public static class Helpers
    {
		/// <summary>
		/// Assembly name that GetType retries with; as a public static field it can be changed
		/// before any lookup that depends on it.
		/// </summary>
		public static string PROJECT_NAME = "MercenaryKings";
        private static NumberFormatInfo ms_ni = null;

        public static NumberFormatInfo NI
        {
            get
            {
                // Built once on first read and reused afterwards.
                if (ms_ni == null)
                {
                    var cultureInfo = CultureInfo.InstalledUICulture;
                    // Cloned so the culture's own format, which may be read-only, stays untouched.
                    // The copy only swaps the decimal separator, so "1.5" formats and parses the
                    // same on machines whose culture uses a comma.
                    ms_ni = (NumberFormatInfo)cultureInfo.NumberFormat.Clone();
                    ms_ni.NumberDecimalSeparator = ".";
                }

                return ms_ni;
            }
        }

        /// <summary>
        /// Tries the name as given first, then retries in the PROJECT_NAME assembly. An
        /// assembly-qualified "Foo.Bar, Paris" has that part swapped for ", " plus PROJECT_NAME,
        /// and a bare "Foo.Bar" gets it appended. Returns null when neither attempt finds the type.
        /// </summary>
        public static Type GetType(string i_sTypeName)
        {
            Type found = null;
            found = Type.GetType(i_sTypeName);

            if (found == null)
            {
                if (i_sTypeName.Contains(','))
                {
					i_sTypeName = i_sTypeName.Replace(", Paris", ", " + PROJECT_NAME);

                    found = Type.GetType(i_sTypeName);
                }
				else
				{
					found = Type.GetType(i_sTypeName + ", " + PROJECT_NAME); 
				}
            }
            
            return found;
        }

        public static T[] GetEnumValues<T>()
        {
            var type = typeof(T);
            if (!type.IsEnum)
            {
                throw new ArgumentException("Type '" + type.Name + "' is not an enum");
            }

            // An enum's members are its public static literal fields; each value is read with a
            // null target because the fields are static.
            return (
              from field in type.GetFields(BindingFlags.Static | BindingFlags.Public)
              where field.IsLiteral
              select (T)field.GetValue(null)
            ).ToArray();
        }

        public static string[] GetEnumStrings<T>()
        {
            var type = typeof(T);
            if (!type.IsEnum)
            {
                throw new ArgumentException("Type '" + type.Name + "' is not an enum");
            }

            return (from field in type.GetFields(BindingFlags.Static | BindingFlags.Public)
                    where field.IsLiteral
                    select field.Name).ToArray();
        }

        public static void WriteObjectLink(this BinaryWriter writer, GameObject2d obj)
        {
            // A null object is written as Guid.Empty, so every link takes exactly 16 bytes.
            WriteGuid(writer, obj != null ? obj.Id : Guid.Empty);
        }

        public static GameObject2d ReadObjectLink(this BinaryReader reader)
        {
            Guid guid = ReadGuid(reader);
            // Whatever the handle resolves for this Guid is returned as is; ReadObjectLinks treats
            // a null result as a missing link.
            GameObject.GameObjectHandle handle = new GameObject.GameObjectHandle(guid);
            return handle.Object;
        }
        
        public static void WriteObjectLinks<T>(this BinaryWriter writer, List<T> objs) where T : GameObject2d
        {
            // Count first, then one Guid per entry, null entries included, matching
            // ReadObjectLinks.
            writer.Write(objs.Count);
            foreach (T obj in objs)
            {
                writer.WriteObjectLink(obj as GameObject2d);
            }
        }
        
        public static List<T> ReadObjectLinks<T>(this BinaryReader reader) where T : GameObject2d
        {
            List<T> objs = new List<T>();
            int num = reader.ReadInt32();
            // Rejects negative counts and, on seekable streams, any count needing more than 16
            // bytes per link from what remains. For example, 40 bytes left allows at most 2 links,
            // so a count of 3 throws instead of reading past the data.
            if (num < 0)
                throw new InvalidDataException("Invalid object link count " + num);
            if (reader.BaseStream.CanSeek)
            {
                long remaining = reader.BaseStream.Length - reader.BaseStream.Position;
                if (num > remaining / 16)
                    throw new InvalidDataException("Invalid object link count " + num);
            }
            for (int i = 0; i < num; ++i)
            {
                T obj = reader.ReadObjectLink() as T;
                // Links that don't resolve or aren't of type T are dropped, so the list can be
                // shorter than the written count and indexes need not match.
                if (obj != null)
                    objs.Add(obj);
            }
            return objs;
        }

        public static void WriteGuid(this BinaryWriter i_writer, Guid i_guid)
        {
            // ToByteArray gives 16 bytes, exactly what ReadGuid consumes; near the end of the
            // stream ReadBytes returns fewer bytes and the Guid constructor throws.
            i_writer.Write(i_guid.ToByteArray());
        }

        public static Guid ReadGuid(this BinaryReader i_reader)
        {
            return new Guid(i_reader.ReadBytes(16));
        }

        /// <summary>
        /// X, Y then Z as singles, the order ReadVector3 reads them back.
        /// </summary>
        public static void Write(this BinaryWriter i_writer, Vector3 i_vector)
        {
            i_writer.Write(i_vector.X);
            i_writer.Write(i_vector.Y);
            i_writer.Write(i_vector.Z);
        }

        public static Vector3 ReadVector3(this BinaryReader i_reader)
        {
            float x = i_reader.ReadSingle();
            float y = i_reader.ReadSingle();
            float z = i_reader.ReadSingle();
            return new Vector3(x, y, z);
        }

        /// <summary>
        /// Value is restricted to classes so that null can serve as the default when the key is
        /// absent.
        /// </summary>
        public static Value GetValueOrDefault<Key, Value>(this Dictionary<Key, Value> dict, Key key, Value defaultValue = null) where Value : class
        {
            Value result;
            if (!dict.TryGetValue(key, out result))
                return defaultValue;

            return result;
        }

        /// <summary>
        /// The colour made translucent by i_fAlpha (0 transparent, 1 opaque); colours are
        /// premultiplied, so every channel is scaled.
        /// </summary>
        public static Color WithAlpha(this Color i_color, float i_fAlpha)
        {
            return i_color * i_fAlpha;
        }

        /// <summary>
        /// Same with the alpha given as a byte, 255 being opaque.
        /// </summary>
        public static Color WithAlpha(this Color i_color, byte i_alpha)
        {
            // For example, 128 gives a factor of about 0.502, halving every channel.
            return i_color * (i_alpha / 255.0f);
        }
    }
}

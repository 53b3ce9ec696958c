using System;
using Microsoft.Xna.Framework.Design;
using System.ComponentModel;
using Microsoft.Xna.Framework;
using Paris.Engine.Graphics.Animations;

namespace Paris.Engine.System.TypeConverters
{
    /// <summary>
    /// Helper class implementing some methods used by XNA custom type converters.
    /// </summary>
    public static class Utils
    {
        /// <summary>
        /// Determines if a value can ve convert to a specific type.
        /// </summary>
        /// <param name="value">Value to convert.</param>
        /// <param name="type">Type to check if value can be convert.</param>
        /// <returns></returns>
        public static bool CanCovert(object value, global::System.Type type)
        {
            // An exact type match skips the converter; a null value throws here.
            if (value.GetType() == type)
                return true;

            TypeConverter converter = TypeDescriptor.GetConverter(type);
            return converter.IsValid(value);
        }
    }
}

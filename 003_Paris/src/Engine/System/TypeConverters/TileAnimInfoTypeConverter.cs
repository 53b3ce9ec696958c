/*
 * Gives the property grid a fixed drop-down of tile animation names. The first instance builds a
 * static list once: an empty entry, then every name of the TilesetAnims enum nested in a type
 * found by name. Because the values are exclusive, only these entries can be picked.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Paris.Engine.System.Helper;

namespace Paris.Engine.System.TypeConverters
{
    public class TileAnimInfoTypeConverter : StringConverter
    {
        static List<String> m_tileAnimValues = null;

        public TileAnimInfoTypeConverter()
        {
            FillList();
        }

        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            return true;
        }

        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            return new StandardValuesCollection(m_tileAnimValues);
        }

        private void FillList()
        {
            if (m_tileAnimValues == null)
            {
                m_tileAnimValues = new List<string>();

                m_tileAnimValues.Add("");

                // If the type cannot be found, the list keeps only the empty entry.
                Type type = Helpers.GetType("Paris.Game.Data.TileLayerAnimationSettings, Paris");

                if (type != null)
                {
                    Type nestedType = type.GetNestedType("TilesetAnims");

                    foreach (string name in Enum.GetNames(nestedType))
                    {
                        m_tileAnimValues.Add(name);
                    }
                }
            }
        }
    }
}

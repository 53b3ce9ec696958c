/*
 * Attribute that records the enum type behind a property so its values can be converted to
 * numbers. Values that are not already int are converted by matching their text against the enum's
 * member names and taking that member's value. Both lookups are linear, case-sensitive scans that
 * fall back to the first member in the enum's list when nothing matches.
 */
using System;

namespace Paris
{
    /** 
     * EnumType is used to keep a track of the name of 
     * a property who is an Enum.
     */
    [AttributeUsage(AttributeTargets.All)]
    public class EnumType : PropertyBaseAttribute
    {
        private Type m_enumType;

        public EnumType(Type l_enumType)
        {
            m_enumType = l_enumType;
        }

        public Type GetEnumType
        {
            get { return m_enumType; }
        }

        public override Object GetBinaryConvertedObject(Object i_object)
        {
            return GetEnumValueFromName(i_object.ToString());
        }

        public override bool ShouldConvert(Object i_object)
        {
            return !(i_object is int);
        }

        /// <summary>
        /// Example: for an enum declaring A = 3 and B = 5, "B" gives 5 and "C" gives 3.
        /// </summary>
        public int GetEnumValueFromName(String i_sName)
        {
            String[] allNames = Enum.GetNames(m_enumType);
            Array allValues = Enum.GetValues(m_enumType);

            for (int i = 0; i < allNames.Length; ++i)
            {
                if (allNames[i] == i_sName)
                {
                    return (int)(allValues.GetValue(i));
                }
            }

            // If not found, return the first value.
            return (int)(allValues.GetValue(0));
        }

        /// <summary>
        /// Reverse of GetEnumValueFromName: for the same enum, 5 gives "B" and 9 gives "A"; if
        /// several names share a value, the first in the list is returned.
        /// </summary>
        public String GetEnumValueFromInt(int i_sValue)
        {
            String[] allNames = Enum.GetNames(m_enumType);
            Array allValues = Enum.GetValues(m_enumType);

            for (int i = 0; i < allNames.Length; ++i)
            {
                if ((int)(allValues.GetValue(i)) == i_sValue)
                {
                    return allNames[i];
                }
            }

            // If not found, return the first value.
            return allNames[0];
        }
    }
}

/*
 * Property-grid converter that shows an integer or enum property as a fixed drop-down of enum
 * member names, taking the enum type from an EnumType attribute on the property. Members marked
 * Browsable(false) are left out of the list but still display as the visible member with the same
 * numeric value. FillValues builds the name and value tables once, on the first call with a
 * property descriptor. The conversions then look up names and values by their shared index.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Reflection;
using Microsoft.Xna.Framework;

namespace Paris
{
	public class EnumTypeConverter : StringConverter
	{	
		private List<string> m_enumValues;		// Will store all the possible returned values
		private EnumType m_enumTypeAttribute;	// Attribute to the enum.
		/// <summary>
		/// Parallel to m_enumValues: index i holds the numeric value of name i. The two invisible
		/// lists are paired the same way.
		/// </summary>
		private List<int> m_intValue;
		
		private List<int> m_invisibleIntValue;
		private List<string> m_invisibleEnumValues;

		public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
		{			
			return true;
		}

		/// <summary>
		/// Exclusive: only the listed names can be chosen, with no free text.
		/// </summary>
		public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
		{
			return true;
		}

		public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
		{
			FillValues(context.PropertyDescriptor);
			return new StandardValuesCollection(m_enumValues);
		}

		// Conversion from c# object to string
		public override object ConvertTo(ITypeDescriptorContext context, global::System.Globalization.CultureInfo culture, object value, Type destinationType)
		{
			if(context != null)
			{
				FillValues(context.PropertyDescriptor);

				// For an enum value, only hidden members are translated here: Old in {A=0, B=1,
				// [Browsable(false)] Old=1} displays as B. Visible members fall through to
				// base.ConvertTo.
				if(this.m_enumTypeAttribute != null &&
					(value.GetType() == this.m_enumTypeAttribute.GetEnumType) &&
					destinationType == typeof(string))
				{
					string instanceValue;
					instanceValue = value.ToString();

					for(int i = 0; i < m_invisibleEnumValues.Count; i++)
					{
						if(m_invisibleEnumValues[i] == instanceValue)
						{
							for (int j = 0; j < m_intValue.Count; j++ )
							{
								if (m_intValue[j] == m_invisibleIntValue[i])
								{
						
									return m_enumValues[j];
								}
							}
						}
					}
				}
				else if(value is int && destinationType == typeof(string))
				{
					// Integer values map to the visible name at the same index; a value with no
					// visible member shows as the first visible name.
					int val = (int)value;
					for (int i = 0; i < m_intValue.Count; i++)
					{
						if (m_intValue[i] == val)
						{

							return m_enumValues[i];
						}
					}
					return m_enumValues[0];
				}
			}
			return base.ConvertTo(context, culture, value, destinationType);
		}

		//Conversion from string to c#
		public override object ConvertFrom(ITypeDescriptorContext context, global::System.Globalization.CultureInfo culture, object value)
		{
			if(value is string)
			{
				// Maps a name to its value through the shared index; the string must be one of the
				// visible names offered by GetStandardValues, and FillValues must already have
				// run.
				int retInt = m_intValue[m_enumValues.IndexOf((string)value)];
				return retInt;
			}
			return base.ConvertFrom(context, culture, value);
		}

		private void FillValues(PropertyDescriptor l_prop)
		{
			// The tables are built only once per converter instance, from the first property
			// descriptor passed in.
			if(this.m_enumValues == null)
			{
				this.m_enumValues = new List<string>();
				this.m_intValue = new List<int>();
				this.m_invisibleIntValue = new List<int>();
				this.m_invisibleEnumValues = new List<string>();

				foreach(Attribute attr in l_prop.Attributes)
				{
					if(attr is EnumType)
					{
						this.m_enumTypeAttribute = (EnumType)attr;

						Type t = this.m_enumTypeAttribute.GetEnumType;

						global::System.Reflection.FieldInfo[] fieldInfos = t.GetFields(
							global::System.Reflection.BindingFlags.Public |
							global::System.Reflection.BindingFlags.Static |
							global::System.Reflection.BindingFlags.GetField);

						
						string[] names=fieldInfos.Select(f => f.Name).ToArray();
						Array values=fieldInfos.Select(f => f.GetValue(null)).ToArray();
						for(int i = 0; i < t.GetFields(BindingFlags.Public | BindingFlags.Static | global::System.Reflection.BindingFlags.GetField).Length; i++)
						{
							bool bFound = true;
							
							// A member is visible unless a BrowsableAttribute says otherwise; the
							// last such attribute found decides.
							foreach (Attribute custAttr in fieldInfos[i].GetCustomAttributes(true))
							{
								if (custAttr is BrowsableAttribute)
								{
									bFound = ((BrowsableAttribute)custAttr).Browsable;
								}
							}
							if (bFound)
							{
								m_enumValues.Add(names[i]);
								// Boxed enum values are unboxed to int here, so the enum's
								// underlying type must be int.
								m_intValue.Add((int)values.GetValue(i));
						
							}
							else
							{
								m_invisibleEnumValues.Add(names[i]);
								m_invisibleIntValue.Add((int)values.GetValue(i));
						
							}
						}
					}
				}
			}
		}
	}

	
}

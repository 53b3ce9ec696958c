/*
 * Lets a property grid expand any enumerable value into one read-only entry per element, and sums
 * it up as an item count. Values that are not enumerable fall back to ExpandableObjectConverter.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Reflection;

using System.ComponentModel;
namespace Paris.Engine.System.TypeConverters
{
    public class CollectionTypeConverter : ExpandableObjectConverter
    {

        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
        {
            IEnumerable enumerable = value as IEnumerable;

            if (enumerable == null)
                return base.GetProperties(context, value, attributes);

        
            int index = 0;

            var ret = new List<PropertyDescriptor>();
            foreach (var obj in enumerable)
            {
                // Entries are named by position in enumeration order: "0", "1", "2" and so on.
                var item = new ItemPropertyDescriptor(index.ToString(), obj);
                ret.Add(item);
                index++;
            }

            
            return new PropertyDescriptorCollection(ret.ToArray());
        }

       
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            // Only conversion to string is handled here; other targets go to the base converter.
            if (destinationType != typeof(string))
                return base.ConvertTo(context, culture, value, destinationType);

            IEnumerable enumerable = value as IEnumerable;

            if (enumerable == null)
                return base.ConvertTo(context, culture, value, destinationType);

            int numItems = 0;
            foreach (var obj in enumerable)
                numItems++;

            // Counts by enumerating, e.g. 1 gives "1 Item", 3 gives "3 Items" and 0 gives "0
            // Item".
            return string.Format("{0} Item{1}", numItems, numItems > 1 ? "s" : "");
        }     

    }

}

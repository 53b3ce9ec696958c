/*
 * Expands an object in the property grid but shows only the properties that carry a
 * GameObjectAttributes attribute, or a subclass of it. All other properties are dropped.
 */
using System;
using System.ComponentModel;

namespace Paris
{
    public class GameObject2dConverter : ExpandableObjectConverter
    {
        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
        {
            PropertyDescriptorCollection propertyDescriptorCollection = TypeDescriptor.GetProperties(value, attributes);

            PropertyDescriptorCollection filteredPropertyDescriptorCollection = new PropertyDescriptorCollection(null);

            foreach (PropertyDescriptor descriptor in propertyDescriptorCollection)
            {
                bool bAdd = false;

                // bAdd ends the scan at the first matching attribute, so a property with several
                // matching attributes is still added only once.
                for (int i = 0; i < descriptor.Attributes.Count && !bAdd; ++i)
                {
                    if (descriptor.Attributes[i] is Engine.GameObjectAttributes)
                    {
                        bAdd = true;

                        filteredPropertyDescriptorCollection.Add(descriptor);
                    }
                }
            }

            return filteredPropertyDescriptorCollection;
        }
    }
}

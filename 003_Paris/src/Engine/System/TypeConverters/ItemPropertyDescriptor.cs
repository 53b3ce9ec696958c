/*
 * Property descriptor wrapping one fixed value under a given name, tagged with
 * ExpandableObjectConverter so a property grid can expand the value's own properties. GetValue
 * returns the stored value whatever component is passed. The reported type is the value's runtime
 * type, or object when the value is null. SetValue and ResetValue are empty, so edits leave the
 * stored value unchanged.
 */
using System;
using System.ComponentModel;

namespace Paris.Engine.System.TypeConverters
{
    public class ItemPropertyDescriptor : PropertyDescriptor
    {
        private object _value;

        public ItemPropertyDescriptor(String name, object value) : base(name, new Attribute[]{new TypeConverterAttribute(typeof(ExpandableObjectConverter))})
        {
            _value = value;
        }

        public override bool IsReadOnly
        {
            get { return false; }
        }

        public override object GetValue(object component)
        {
            return _value;
        }

        public override Type PropertyType
        {
            get { return _value != null ? _value.GetType() : typeof(object); }
        }

        public override bool ShouldSerializeValue(object component)
        {
            return false;
        }

        public override Type ComponentType
        {
            get { return typeof(object); }
        }

        public override bool CanResetValue(object component)
        {
            return false;
        }

        public override void ResetValue(object component)
        {
        }

        public override void SetValue(object component, object value)
        {
        }
    }
}

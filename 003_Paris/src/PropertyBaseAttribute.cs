/*
 * Base attribute usable on any target; by default it converts every object and returns it
 * unchanged, and subclasses override both hooks.
 */
using System;
namespace Paris
{
    [AttributeUsage(AttributeTargets.All)]
    public class PropertyBaseAttribute : Attribute
    {
        public virtual object GetBinaryConvertedObject(object i_object)
        {
            return i_object;
        }

        public virtual bool ShouldConvert(object i_object)
        {
            return true;
        }
    }
}

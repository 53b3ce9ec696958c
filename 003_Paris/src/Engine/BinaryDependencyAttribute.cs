using System;

namespace Paris.Engine
{
    /// <summary>
    /// Marks a class whose binary data depends on another type (for example an enum whose values
    /// it stores), so the binary content is rebuilt when that type changes.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class BinaryDependencyAttribute : Attribute
    {
        public Type Dependency { get; private set; }

        public BinaryDependencyAttribute(Type i_dependency)
        {
            Dependency = i_dependency;
        }
    }
}

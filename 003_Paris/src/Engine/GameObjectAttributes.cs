/*
 * Marks a member with a property scope, per instance or per class, and a copy-paste policy. The
 * policy defaults to Included when only a scope is given and is fixed once constructed, while
 * Scope stays writable.
 */
using System;

namespace Paris.Engine
{
    [AttributeUsage(AttributeTargets.All)]
    public class GameObjectAttributes : Attribute
    {
        public enum CopyPastePolicies { Included, Excluded }

        public enum PropertyScope
        {
            Instance,
            Class
        }

        private PropertyScope m_propertyScope;

        public GameObjectAttributes(PropertyScope l_propertyScope)
        {
            m_propertyScope = l_propertyScope;
            CopyPastePolicy = CopyPastePolicies.Included;
        }

        public GameObjectAttributes(PropertyScope l_propertyScope, CopyPastePolicies policy)
        {
            m_propertyScope = l_propertyScope;
            CopyPastePolicy = policy;
        }

        public CopyPastePolicies CopyPastePolicy { get; private set; }

        public PropertyScope Scope
        {
            get { return m_propertyScope; }
            set { m_propertyScope = value; }
        }
    }
}

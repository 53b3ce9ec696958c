using System.Collections.Generic;

namespace Paris.Engine
{
    /// <summary>
    /// The class-scope properties of a game object template, as saved with the template.
    /// </summary>
    public class ClassPropertyInfo
    {
        private List<PropertyData> m_classOptions = new List<PropertyData>();

        public List<PropertyData> ClassOptions
        {
            get { return m_classOptions; }
            set { m_classOptions = value; }
        }
    }
}

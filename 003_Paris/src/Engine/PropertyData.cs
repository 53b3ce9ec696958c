namespace Paris.Engine
{
    /// <summary>
    /// One saved property of a game object or menu object: the property name and its value.
    /// GameObject2d.GetProperties builds them and InitProperties applies them back by name.
    /// </summary>
    public class PropertyData
    {
        public PropertyData()
        {
        }

        public PropertyData(string i_sName, object i_value)
        {
            Name = i_sName;
            PropertyValue = i_value;
        }

        public string Name { get; set; }

        public object PropertyValue { get; set; }

        public override string ToString()
        {
            return Name + " = " + PropertyValue;
        }
    }
}

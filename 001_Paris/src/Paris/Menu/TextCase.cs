/*
 * Three case options, where Normal, 0, is the enum's default value.
 */
namespace Paris.Menu
{
    public enum TextCase
    {
        Normal,
        Lowercase,
        Uppercase,
    }
}

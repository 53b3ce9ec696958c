/*
 * Three values, None 0, Better 1 and Worst 2, with None the enum default.
 */
namespace Paris.Menu
{
    public enum ChangeType
    {
        None,
        Better,
        Worst,
    }
}


/*
 * Turnip palettes: Default 0 and Flash 1.
 */
namespace Paris.AnimationData
{
    public enum TurnipPaletteList
    {
        Default,
        Flash
    }
}

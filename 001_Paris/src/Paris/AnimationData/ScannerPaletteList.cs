
/*
 * Scanner palettes: Default 0 and Flash 1, then ScannerCaustic 2 and ScannerCryo 3.
 */
namespace Paris.AnimationData
{
    public enum ScannerPaletteList
    {
        Default,
        Flash,
        ScannerCaustic,
        ScannerCryo
    }
}

/*
 * Numbers two abductor palettes: Default is 0 and Flash is 1.
 */
namespace Paris.AnimationData
{
	public enum AbductorPaletteList
	{
		Default,
		Flash
	}
}

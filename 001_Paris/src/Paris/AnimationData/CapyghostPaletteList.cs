/*
 * Numbers two capyghost palettes, with Default as 0 and Flash as 1.
 */
namespace Paris.AnimationData
{
	public enum CapyghostPaletteList
	{
		Default,
		Flash
	}
}

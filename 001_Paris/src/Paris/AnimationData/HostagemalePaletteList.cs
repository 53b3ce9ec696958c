/*
 * Numbers two male hostage palettes: Default is 0 and FlashHurt is 1.
 */
namespace Paris.AnimationData
{
	public enum HostagemalePaletteList
	{
		Default,
		FlashHurt
	}
}

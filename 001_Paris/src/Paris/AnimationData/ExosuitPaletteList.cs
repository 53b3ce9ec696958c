/*
 * Numbers six exosuit palettes 0 to 5, and the steel soldier variants take 2 to 5.
 */
namespace Paris.AnimationData
{
	public enum ExosuitPaletteList
	{
		Default,
		Flash,
		SteelSoldierIncendiary,
		SteelSoldierElectric,
		SteelSoldierCryo,
		SteelSoldierCaustic
	}
}

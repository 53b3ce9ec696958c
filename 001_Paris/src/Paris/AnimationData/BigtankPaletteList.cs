/*
 * Numbers six big tank palettes 0 to 5, and the four rover palettes take 2 to 5.
 */
namespace Paris.AnimationData
{
	public enum BigtankPaletteList
	{
		Default,
		Flash,
		RoverCaustic,
		RoverCryo,
		RoverElectric,
		RoverIncendiary
	}
}

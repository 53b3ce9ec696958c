/*
 * Numbers six spark animations 0 to 5: side is 0, die is 1 and down is 2.
 */
namespace Paris.AnimationData
{
	public enum ElectrocutionerbulletAnimList
	{
		ElectrocutionerSparkSide,
		ElectrocutionerSparkDie,
		ElectrocutionerSparkDown,
		ElectrocutionerSparkUp,
		ElectrocutionerSparkDiagonaldown,
		ElectrocutionerSparkDiagonalup
	}
}

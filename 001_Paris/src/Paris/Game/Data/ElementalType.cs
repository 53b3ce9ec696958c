/*
 * Four elements valued 0 to 3; Count is 4, and None shares that value, so None == Count is true.
 */
namespace Paris.Game.Data
{
	public enum ElementalType
	{
		Incendiary,
		Cryogenic,
		Caustic,
		Electrical,
		Count,
        None = Count
	}
}

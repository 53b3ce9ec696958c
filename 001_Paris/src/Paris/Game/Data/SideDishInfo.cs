/*
 * Empty base class that groups side dishes apart from MainDishInfo.
 */
namespace Paris.Game.Data
{
	public abstract class SideDishInfo : DishInfo
	{
	}
}

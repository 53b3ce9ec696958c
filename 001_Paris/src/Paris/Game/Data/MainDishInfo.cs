/*
 * Main dishes must supply a dish name and a food-skill table, and all of them cost 49.95.
 */
namespace Paris.Game.Data
{
	public abstract class MainDishInfo : DishInfo
	{
		public abstract LocID DishName
		{ get; }

		public override float Price
		{ get { return 49.95f; } }

		public abstract FoodSkillTable[] FoodSkills
		{ get; }
	}
}

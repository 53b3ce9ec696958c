/*
 * Defines two side-dish items, papaya and dragon fruit, with name and description IDs, sell
 * prices, pickup animations, HP boosts and food-skill chances; neither declares a food-skill table
 * of its own.
 */
using Paris.AnimationData;

namespace Paris.Game.Data
{
	/// <summary>
	/// The class names must match ItemType members, since ItemInfo parses the type name to get the
	/// item type.
	/// </summary>
	public class Papaya : SideDishInfo
	{
        public override int NameLocID { get { return 2189; } }

        public override int DescriptionLocID { get { return 2188; } }

        public override float SellPrice
		{ get { return 15.0f; } }

        public override PickupsAnimList PickupAnim
        { get { return PickupsAnimList.Papaya; } }

		public override int HPBoost 
		{ get { return 2; } }

		public override float FoodSkillChance
		{ get { return 25.0f; } }
	}

	public class DragonFruit : SideDishInfo
	{
        public override int NameLocID { get { return 2121; } }

        public override int DescriptionLocID { get { return 2120; } }

        public override float SellPrice
		{ get { return 10.0f; } }

        public override PickupsAnimList PickupAnim
        { get { return PickupsAnimList.Dragonfruit; } }

        public override int HPBoost 
		{ get { return 3; } }

		public override float FoodSkillChance
		{ get { return 15.0f; } }
	}
}

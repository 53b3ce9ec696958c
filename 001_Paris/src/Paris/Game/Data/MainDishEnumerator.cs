/*
 * Defines the four main-dish items, from bone to large meat, as fixed data: name and description
 * IDs, sell prices, pickup animations, HP boost, a food-skill chance and a table of possible food
 * skills. Each class gets its ItemType from its class name through ItemInfo.ItemType, and its dish
 * name reuses its name localisation ID. HP boost rises 2, 4, 6, 8 across the four.
 */
using Paris.AnimationData;

namespace Paris.Game.Data
{
	/// <summary>
	/// The class name must match an ItemType member, ignoring case, because ItemInfo parses
	/// GetType().Name to get the item type; renaming the class breaks that lookup.
	/// </summary>
	public class Bone : MainDishInfo
	{
        public override int NameLocID { get { return 2093; } }

        public override int DescriptionLocID { get { return 2092; } }

        public override float SellPrice
		{ get { return 10.0f; } }

        public override PickupsAnimList PickupAnim
        { get { return PickupsAnimList.Bone; } }

        /// <summary>
        /// Casting NameLocID to LocID makes the dish name the same string as the item name.
        /// </summary>
        public override LocID DishName 
        { get { return (LocID)NameLocID; } }

        /// <summary>
        /// Returns the shared static array, so every call hands out the same instance, and a write
        /// to any element would show in all later reads.
        /// </summary>
        public override FoodSkillTable[] FoodSkills { get { return m_foodSkillsTable; } }

        private static readonly FoodSkillTable[] m_foodSkillsTable =
        { new FoodSkillTable(50, ModFX.Sterilize), new FoodSkillTable(50, ModFX.Coating),
          new FoodSkillTable(50, ModFX.Refresh), new FoodSkillTable(50, ModFX.LukeWarm), new FoodSkillTable(55, ModFX.Sift) };

        public override int HPBoost
		{ get { return 2; } }

		public override float FoodSkillChance 
		{ get { return 60.0f; } }
	}

	public class SmallMeat : MainDishInfo
	{
        public override int NameLocID { get { return 2282; } }

        public override int DescriptionLocID { get { return 2281; } }

        public override float SellPrice
        { get { return 50.0f; } }

        public override PickupsAnimList PickupAnim
        { get { return PickupsAnimList.Smallmeat; } }

        public override LocID DishName
        { get { return (LocID)NameLocID; } }

        public override FoodSkillTable[] FoodSkills { get { return m_foodSkillsTable; } }

        /// <summary>
        /// Chance is stored as a byte, so each value must fit 0 to 255; the Mince entry here uses
        /// 105, which is above 100.
        /// </summary>
        private static readonly FoodSkillTable[] m_foodSkillsTable =
        { new FoodSkillTable(75, ModFX.AlDente), new FoodSkillTable(75, ModFX.Mix), new FoodSkillTable(105, ModFX.Mince) };

        public override int HPBoost
		{ get { return 4; } }

		public override float FoodSkillChance
		{ get { return 30.0f; } }
	}

	public class MediumMeat : MainDishInfo
	{
        public override int NameLocID { get { return 2179; } }

        public override int DescriptionLocID { get { return 2178; } }

        public override float SellPrice
        { get { return 160.0f; } }

        public override PickupsAnimList PickupAnim
        { get { return PickupsAnimList.Mediummeat; } }

        public override LocID DishName
        { get { return (LocID)NameLocID; } }

        public override FoodSkillTable[] FoodSkills { get { return m_foodSkillsTable; } }

        private static readonly FoodSkillTable[] m_foodSkillsTable =
        { new FoodSkillTable(100, ModFX.Butcher), new FoodSkillTable(100, ModFX.Grind), new FoodSkillTable(55, ModFX.Whip) };

        public override int HPBoost
		{ get { return 6; } }

		public override float FoodSkillChance 
		{ get { return 50.0f; } }
	}

	public class LargeMeat : MainDishInfo
	{
        public override int NameLocID { get { return 2169; } }

        public override int DescriptionLocID { get { return 2168; } }

        public override float SellPrice
        { get { return 280.0f; } }

        public override PickupsAnimList PickupAnim
        { get { return PickupsAnimList.Bigmeat; } }

        public override LocID DishName
        { get { return (LocID)NameLocID; } }

        public override FoodSkillTable[] FoodSkills { get { return m_foodSkillsTable; } }

        public override int HPBoost
		{ get { return 8; } }

		public override float FoodSkillChance
		{ get { return 50.0f; } }

        /// <summary>
        /// Declared after the properties that read it; static field initialisers run before any
        /// member of the class is used, so this order has no effect.
        /// </summary>
        private static readonly FoodSkillTable[] m_foodSkillsTable =
        { new FoodSkillTable(90, ModFX.Cauldron), new FoodSkillTable(90, ModFX.Degrease), new FoodSkillTable(75, ModFX.Garnish) };      
	}
}

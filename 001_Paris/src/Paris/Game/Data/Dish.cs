/*
 * Dish items default to no HP boost and no food-skill chance; FoodSkillTable pairs a byte chance
 * with a food skill.
 */
namespace Paris.Game.Data
{
	public abstract class DishInfo : MaterialInfo
	{
		public virtual int HPBoost
		{
			get { return 0;  }
		}

		public virtual float FoodSkillChance
		{
			get { return 0.0f; }
		}
	}

	public struct FoodSkillTable
	{
		public byte Chance;
		public ModFX FoodSkill;

		public FoodSkillTable( byte i_chance, ModFX i_foodSkill )
		{
			Chance = i_chance;
			FoodSkill = i_foodSkill;
		}
	}
}

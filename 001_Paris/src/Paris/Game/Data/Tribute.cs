/*
 * Configures a burst-fire assault rifle with two ammo upgrades and a recipe, and forces its price
 * to zero.
 */
using Paris.Game.Data;
namespace Paris.Game.Data
{
	public class Tribute : GunData
	{
		/// <summary>
		/// Returns 0 regardless of stats, overriding whatever GunData would compute.
		/// </summary>
		public override float Price
		{
			get
			{
				return 0f;
			}
		}
		public Tribute()
		{
			this.NameLocID = 1708;
			this.DescriptionLocID = 1813;
			this.TriggerType = ShotType.Burst;
			this.GunType = Paris.Game.Data.GunType.AssaultRifle;
			this.AmmoUpgrades = new AmmunitionTypeUpgrade[]
			{
				new AmmunitionTypeUpgrade(AmmunitionType.Fragment, 100),
				new AmmunitionTypeUpgrade(AmmunitionType.Homing, 100)
			};
			this.MaterialsNeeded = new MaterialRequirement[]
			{
				new MaterialRequirement(ItemType.Steel, 10),
				new MaterialRequirement(ItemType.StainlessSteel, 5),
				new MaterialRequirement(ItemType.ScarletPelt, 5),
				new MaterialRequirement(ItemType.MegaRotor, 1)
			};
			this.Stats = new float[]
			{
				128f,
				0f,
				2f,
				16f,
				2f,
				32f,
				96f,
				1.28f
			};
		}
	}
}

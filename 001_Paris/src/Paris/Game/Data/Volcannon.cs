/*
 * Configures a semi-automatic incendiary shotgun with lead-shot and bounce upgrades, a
 * four-material recipe and its stats.
 */
using Paris.Game.Data;
namespace Paris.Game.Data
{
	public class Volcannon : GunData
	{
		public Volcannon()
		{
			this.NameLocID = 1713;
			this.DescriptionLocID = 1818;
			this.TriggerType = ShotType.SemiAutomatic;
			this.GunType = Paris.Game.Data.GunType.Shotgun;
			this.ELMType = ElementalType.Incendiary;
			this.AmmoUpgrades = new AmmunitionTypeUpgrade[]
			{
				new AmmunitionTypeUpgrade(AmmunitionType.LeadShot, 100),
				new AmmunitionTypeUpgrade(AmmunitionType.Bounce, 100)
			};
			this.MaterialsNeeded = new MaterialRequirement[]
			{
				new MaterialRequirement(ItemType.QualitySteel, 10),
				new MaterialRequirement(ItemType.QualityWood, 6),
				new MaterialRequirement(ItemType.QualityGlass, 4),
				new MaterialRequirement(ItemType.NapalmTank, 2)
			};
			// Eight positional values, in the same order as the other guns.
			this.Stats = new float[]
			{
				680f,
				280f,
				1f,
				16f,
				1.6f,
				9f,
				75f,
				3.4f
			};
		}
	}
}

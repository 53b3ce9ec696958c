/*
 * Configures a semi-automatic electrical handgun with lead-shot upgrades, a four-material recipe
 * and its stats.
 */
using Paris.Game.Data;
namespace Paris.Game.Data
{
	public class ViolencePistol : GunData
	{
		public ViolencePistol()
		{
			this.NameLocID = 1711;
			this.DescriptionLocID = 1816;
			this.TriggerType = ShotType.SemiAutomatic;
			this.GunType = Paris.Game.Data.GunType.HandGun;
			this.ELMType = ElementalType.Electrical;
			this.AmmoUpgrades = new AmmunitionTypeUpgrade[]
			{
				new AmmunitionTypeUpgrade(AmmunitionType.LeadShot, 100)
			};
			this.MaterialsNeeded = new MaterialRequirement[]
			{
				new MaterialRequirement(ItemType.Titanium, 8),
				new MaterialRequirement(ItemType.QualityCopper, 8),
				new MaterialRequirement(ItemType.RegularSpring, 3),
				new MaterialRequirement(ItemType.WickedIdol, 1)
			};
			// Eight positional values, in the same order as every other gun here.
			this.Stats = new float[]
			{
				550f,
				55f,
				1f,
				16f,
				0.95f,
				10f,
				80f,
				1.5f
			};
		}
	}
}

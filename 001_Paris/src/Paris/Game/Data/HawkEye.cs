/*
 * Configures a semi-automatic magnum with Large and Homing upgrades, four crafting materials and
 * eight stats; no element or per-part list is assigned, so both keep their GunData defaults.
 */
namespace Paris.Game.Data
{
	public class HawkEye : GunData
	{
		public HawkEye()
		{
			NameLocID = 2585;
			DescriptionLocID = 2586;
			TriggerType = ShotType.SemiAutomatic;
			GunType = GunType.Magnum;
			AmmoUpgrades = new AmmunitionTypeUpgrade[]
			{
				new AmmunitionTypeUpgrade(AmmunitionType.Large, 100),
				new AmmunitionTypeUpgrade(AmmunitionType.Homing, 100)
			};
			MaterialsNeeded = new MaterialRequirement[] {
				new MaterialRequirement(ItemType.QualitySteel, 8),
				new MaterialRequirement(ItemType.QualityWood, 6),
				new MaterialRequirement(ItemType.QualityLeather, 4),
				new MaterialRequirement(ItemType.Galena, 2)
			};
			Stats = new float[] { 950f, 0f, 1f, 16f, 1.8f, 8f, 90f, 2.2f };
		}
	}
}

/*
 * Describes a semi-automatic incendiary magnum with a Large upgrade, four crafting materials
 * including a GunIgniter, and eight stats; no per-part list is assigned, so it keeps its GunData
 * default.
 */
namespace Paris.Game.Data
{
	public class GriffonVulture : GunData
	{
		public GriffonVulture()
		{
			NameLocID = 1646;
			DescriptionLocID = 1751;
			TriggerType = ShotType.SemiAutomatic;
			GunType = GunType.Magnum;
			ELMType = ElementalType.Incendiary;
			AmmoUpgrades = new AmmunitionTypeUpgrade[]
			{
				new AmmunitionTypeUpgrade(AmmunitionType.Large, 100)
			};
			MaterialsNeeded = new MaterialRequirement[] {
				new MaterialRequirement(ItemType.Steel, 10),
				new MaterialRequirement(ItemType.Aramid, 5),
				new MaterialRequirement(ItemType.Amber, 4),
				new MaterialRequirement(ItemType.GunIgniter, 1)
			};
			Stats = new float[] { 500f, 180f, 1f, 16f, 1.7f, 6f, 80f, 2.4f };
		}
	}
}

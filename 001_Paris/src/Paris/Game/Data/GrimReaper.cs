/*
 * Configures an automatic machine gun with Pierce and Homing upgrades, three crafting materials, a
 * six-slot per-part list and eight stats, with no element set.
 */
namespace Paris.Game.Data
{
	public class GrimReaper : GunData
	{
		public GrimReaper()
		{
			NameLocID = 2607;
			DescriptionLocID = 2608;
			TriggerType = ShotType.Automatic;
			GunType = GunType.MachineGun;
			AmmoUpgrades = new AmmunitionTypeUpgrade[]
			{
				new AmmunitionTypeUpgrade(AmmunitionType.Pierce, 100),
				new AmmunitionTypeUpgrade(AmmunitionType.Homing, 100)
			};
			MaterialsNeeded = new MaterialRequirement[] {
				new MaterialRequirement(ItemType.QualitySteel, 12),
				new MaterialRequirement(ItemType.QualityPolymer, 8),
				new MaterialRequirement(ItemType.QualitySpring, 4)
			};
			// Chromium fills slots 1 and 2 with different counts, 4 and 2; slots 3 and 5 are None
			// placeholders that hold the six positions.
			MaterialNeededByPart = new MaterialRequirement[] {
				new MaterialRequirement(ItemType.Ceramic, 2),
				new MaterialRequirement(ItemType.Chromium, 4),
				new MaterialRequirement(ItemType.Chromium, 2),
				MaterialRequirement.None,
				new MaterialRequirement(ItemType.Rubber, 2),
				MaterialRequirement.None
			};
			Stats = new float[] { 485f, 0f, 2f, 12f, 5.4f, 75f, 70f, 8.8f };
		}
	}
}

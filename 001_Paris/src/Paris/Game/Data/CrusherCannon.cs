/*
 * Fills in the fixed data for a semi-automatic incendiary shotgun: localization IDs, two
 * ammunition upgrades, crafting materials, a per-part material list and eight stats, all set once
 * in the constructor on fields inherited from GunData.
 */
namespace Paris.Game.Data
{
	public class CrusherCannon : GunData
	{
		public CrusherCannon()
		{
			NameLocID = 1631;
			DescriptionLocID = 1736;
			TriggerType = ShotType.SemiAutomatic;
			GunType = GunType.Shotgun;
			ELMType = ElementalType.Incendiary;
			AmmoUpgrades = new AmmunitionTypeUpgrade[] {
				new AmmunitionTypeUpgrade(AmmunitionType.LeadShot, 100),
				new AmmunitionTypeUpgrade(AmmunitionType.Large, 100)
			};
			MaterialsNeeded = new MaterialRequirement[] {
				new MaterialRequirement(ItemType.QualityAluminum, 15),
				new MaterialRequirement(ItemType.QualityCopper, 9),
				new MaterialRequirement(ItemType.DoomsdayPlate, 3)
			};
			// Six positional slots, like every per-part list in these files; None marks a slot
			// that needs nothing and keeps the later indices aligned.
			MaterialNeededByPart = new MaterialRequirement[] {
				new MaterialRequirement(ItemType.BurningBlood, 1),
				new MaterialRequirement(ItemType.DoomsdayPod, 1),
				MaterialRequirement.None,
				MaterialRequirement.None,
				new MaterialRequirement(ItemType.QualityWood, 4),
				MaterialRequirement.None
			};
			Stats = new float[] { 740f, 280f, 1f, 16f, 2f, 8f, 75f, 4.2f };
		}
	}
}

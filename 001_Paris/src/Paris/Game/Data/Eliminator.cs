/*
 * Fills in an automatic machine gun with Pierce and Large upgrades, three crafting materials, a
 * six-slot per-part list and eight stats; no element is assigned.
 */
namespace Paris.Game.Data
{
	public class Eliminator : GunData
	{
		public Eliminator()
		{
			NameLocID = 2613;
			DescriptionLocID = 2614;
			TriggerType = ShotType.Automatic;
			GunType = GunType.MachineGun;
			AmmoUpgrades = new AmmunitionTypeUpgrade[]
			{
				new AmmunitionTypeUpgrade(AmmunitionType.Pierce, 100),
				new AmmunitionTypeUpgrade(AmmunitionType.Large, 100)
			};
			MaterialsNeeded = new MaterialRequirement[] {
				new MaterialRequirement(ItemType.QualitySteel, 12),
				new MaterialRequirement(ItemType.QualityPolymer, 8),
				new MaterialRequirement(ItemType.Adamantite, 4)
			};
			// Slots 2, 3 and 5 hold None; like every per-part list in these files it has six
			// entries, the last of them None.
			MaterialNeededByPart = new MaterialRequirement[] {
				new MaterialRequirement(ItemType.QualitySilicon, 2),
				new MaterialRequirement(ItemType.Titanium, 4),
				MaterialRequirement.None,
				MaterialRequirement.None,
				new MaterialRequirement(ItemType.QualityAramid, 2),
				MaterialRequirement.None
			};
			Stats = new float[] { 515f, 0f, 2f, 12f, 3f, 40f, 70f, 6.6f };
		}
	}
}

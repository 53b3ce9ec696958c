/*
 * Configures an automatic submachine gun with a Large upgrade, four crafting materials including
 * TrackPlate, and eight stats; it assigns no element or per-part list, so both keep their
 * defaults.
 */
namespace Paris.Game.Data
{
	public class Ironclad : GunData
	{
		public Ironclad()
		{
			NameLocID = 1651;
			DescriptionLocID = 1756;
			TriggerType = ShotType.Automatic;
			GunType = GunType.SubMachineGun;
			AmmoUpgrades = new AmmunitionTypeUpgrade[]
			{
				new AmmunitionTypeUpgrade(AmmunitionType.Large, 100)
			};
			MaterialsNeeded = new MaterialRequirement[] {
				new MaterialRequirement(ItemType.QualitySteel, 9),
				new MaterialRequirement(ItemType.QualityPolymer, 6),
				new MaterialRequirement(ItemType.Titanium, 3),
				new MaterialRequirement(ItemType.TrackPlate, 3)
			};
			Stats = new float[] { 350f, 0f, 1f, 12f, 1.25f, 24f, 80f, 3f };
		}
	}
}

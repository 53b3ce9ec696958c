/*
 * Sets up a semi-automatic magnum with a Large upgrade, four crafting materials and eight stats,
 * leaving element and per-part list at their GunData defaults.
 */
namespace Paris.Game.Data
{
	public class Jackal : GunData
	{
		public Jackal()
		{
			NameLocID = 1652;
			DescriptionLocID = 1757;
			TriggerType = ShotType.SemiAutomatic;
			GunType = GunType.Magnum;
			AmmoUpgrades = new AmmunitionTypeUpgrade[]
			{
				new AmmunitionTypeUpgrade(AmmunitionType.Large, 100)
			};
			MaterialsNeeded = new MaterialRequirement[] {
				new MaterialRequirement(ItemType.Aluminum, 8),
				new MaterialRequirement(ItemType.Polymer, 2),
				new MaterialRequirement(ItemType.RustyPin, 2),
				new MaterialRequirement(ItemType.TrackPlate, 2)
			};
			Stats = new float[] { 335f, 0f, 1f, 16f, 2f, 8f, 80f, 1.9f };
		}
	}
}

/*
 * Sets up a semi-automatic magnum with a Large upgrade, four crafting materials and eight stats,
 * all constants assigned in the constructor; element and per-part list stay at their defaults.
 */
namespace Paris.Game.Data
{
	public class Horse : GunData
	{
		public Horse()
		{
			NameLocID = 1650;
			DescriptionLocID = 1755;
			TriggerType = ShotType.SemiAutomatic;
			GunType = GunType.Magnum;
			AmmoUpgrades = new AmmunitionTypeUpgrade[]
			{
				new AmmunitionTypeUpgrade(AmmunitionType.Large, 100)
			};
			MaterialsNeeded = new MaterialRequirement[] {
				new MaterialRequirement(ItemType.QualitySteel, 8),
				new MaterialRequirement(ItemType.StainlessSteel, 6),
				new MaterialRequirement(ItemType.Titanium, 4),
				new MaterialRequirement(ItemType.Chromium, 4)
			};
			Stats = new float[] { 720f, 0f, 1f, 16f, 0.85f, 6f, 95f, 1.8f };
		}
	}
}

/*
 * Configures a semi-automatic magnum with four crafting materials, eight stats and two ammunition
 * upgrades, and no element or per-part list.
 */
namespace Paris.Game.Data
{
	public class HandCannon : GunData
	{
		public HandCannon()
		{
			NameLocID = 2685;
			DescriptionLocID = 2686;
			TriggerType = ShotType.SemiAutomatic;
			GunType = GunType.Magnum;
			// The second argument is 100 for Large but 80 for LeadShot, one of only two values
			// below 100 in these files; the other is Jager's 85.
			AmmoUpgrades = new AmmunitionTypeUpgrade[] {
				new AmmunitionTypeUpgrade(AmmunitionType.Large, 100),
                new AmmunitionTypeUpgrade(AmmunitionType.LeadShot, 80)
			};
			MaterialsNeeded = new MaterialRequirement[] {
				new MaterialRequirement(ItemType.Wood, 5),
				new MaterialRequirement(ItemType.Steel, 4),
				new MaterialRequirement(ItemType.Brass, 2),
				new MaterialRequirement(ItemType.RustyPin, 1)
			};
			Stats = new float[] { 800f, 0f, 1f, 16f, 1.6f, 2f, 80f, 2.4f };
		}
	}
}

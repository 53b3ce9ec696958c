/*
 * Sets up an automatic machine gun with a Large upgrade, three common crafting materials and eight
 * stats; element and per-part list keep their GunData defaults.
 */
namespace Paris.Game.Data
{
	public class Grinder : GunData
	{
		public Grinder()
		{
			NameLocID = 1647;
			DescriptionLocID = 1752;
			TriggerType = ShotType.Automatic;
			GunType = GunType.MachineGun;
			AmmoUpgrades = new AmmunitionTypeUpgrade[]
			{
				new AmmunitionTypeUpgrade(AmmunitionType.Large, 100)
			};
			MaterialsNeeded = new MaterialRequirement[] {
				new MaterialRequirement(ItemType.Steel, 8),
				new MaterialRequirement(ItemType.Aluminum, 4),
				new MaterialRequirement(ItemType.Polymer, 4)
			};
			Stats = new float[] { 95f, 0f, 2f, 10f, 4.95f, 95f, 50f, 9.5f };
		}
	}
}

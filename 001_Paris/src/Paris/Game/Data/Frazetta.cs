/*
 * Configures a semi-automatic handgun with four crafting materials and eight stats, leaving
 * element, upgrades and per-part list at their GunData defaults.
 */
namespace Paris.Game.Data
{
	public class Frazetta : GunData
	{
		public Frazetta()
		{
			NameLocID = 1640;
			DescriptionLocID = 1745;
			TriggerType = ShotType.SemiAutomatic;
			GunType = GunType.HandGun;
			MaterialsNeeded = new MaterialRequirement[] {
				new MaterialRequirement(ItemType.Aluminum, 10),
				new MaterialRequirement(ItemType.Steel, 4),
				new MaterialRequirement(ItemType.Polymer, 2),
				new MaterialRequirement(ItemType.Chromium, 2)
			};
			Stats = new float[] { 260f, 0f, 1f, 16f, 1.5f, 15f, 85f, 1f };
		}
	}
}

/*
 * Sets up a semi-automatic handgun with the same trigger and gun type as Frazetta but its own
 * materials, including a TitanCrankshaft, and its own stats and localization IDs.
 */
namespace Paris.Game.Data
{
	public class Frazetta93S : GunData
	{
		public Frazetta93S()
		{
			NameLocID = 1641;
			DescriptionLocID = 1746;
			TriggerType = ShotType.SemiAutomatic;
			GunType = GunType.HandGun;
			MaterialsNeeded = new MaterialRequirement[] {
				new MaterialRequirement(ItemType.Aluminum, 8),
				new MaterialRequirement(ItemType.Fiberglass, 6),
				new MaterialRequirement(ItemType.Chromium, 4),
				new MaterialRequirement(ItemType.TitanCrankshaft, 1)
			};
			Stats = new float[] { 320f, 0f, 1f, 16f, 1.6f, 20f, 90f, 1.2f };
		}
	}
}

/*
 * Configures a burst-fire assault rifle with four crafting materials and eight stats; element,
 * ammunition upgrades and per-part list stay at their GunData defaults.
 */
namespace Paris.Game.Data
{
	public class FACommando : GunData
	{
		public FACommando()
		{
			NameLocID = 1636;
			DescriptionLocID = 1741;
			TriggerType = ShotType.Burst;
			GunType = GunType.AssaultRifle;
			MaterialsNeeded = new MaterialRequirement[] {
				new MaterialRequirement(ItemType.Fiberglass, 16),
				new MaterialRequirement(ItemType.QualitySteel, 12),
				new MaterialRequirement(ItemType.Polymer, 8),
				new MaterialRequirement(ItemType.QualityPin, 8)
			};
			Stats = new float[] { 325f, 0f, 2f, 16f, 1.6f, 20f, 95f, 3.4f };
		}
	}
}

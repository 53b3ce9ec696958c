/*
 * Configures a burst-fire assault rifle with three crafting materials, a six-slot per-part list
 * and eight stats, and no element or ammunition upgrades.
 */
namespace Paris.Game.Data
{
	public class FreedomFighter : GunData
	{
		public FreedomFighter()
		{
			NameLocID = 1642;
			DescriptionLocID = 1747;
			TriggerType = ShotType.Burst;
			GunType = GunType.AssaultRifle;
			MaterialsNeeded = new MaterialRequirement[] {
				new MaterialRequirement(ItemType.StainlessSteel, 12),
				new MaterialRequirement(ItemType.Polymer, 9),
				new MaterialRequirement(ItemType.Leather, 3)
			};
			// Slots 3 and 5 are None placeholders; each other slot names one material and count.
			MaterialNeededByPart = new MaterialRequirement[] {
				new MaterialRequirement(ItemType.RustyBolt, 2),
				new MaterialRequirement(ItemType.BladeShard, 1),
				new MaterialRequirement(ItemType.Aluminum, 2),
				MaterialRequirement.None,
				new MaterialRequirement(ItemType.Rubber, 2),
				MaterialRequirement.None
			};
			Stats = new float[] { 170f, 0f, 2f, 10f, 1.55f, 20f, 90f, 4.2f };
		}
	}
}

/*
 * Describes a burst-fire handgun with four crafting materials and eight stats, leaving element,
 * ammunition upgrades and per-part list at their GunData defaults.
 */
namespace Paris.Game.Data
{
	public class DetroitEnforcer : GunData
	{
		public DetroitEnforcer()
		{
			NameLocID = 1633;
			DescriptionLocID = 1738;
			TriggerType = ShotType.Burst;
			GunType = GunType.HandGun;
			MaterialsNeeded = new MaterialRequirement[] {
				new MaterialRequirement(ItemType.Adamantite, 12),
				new MaterialRequirement(ItemType.TitanPlate, 6),
				new MaterialRequirement(ItemType.QualitySpring, 4),
				new MaterialRequirement(ItemType.TitaniumBone, 2)
			};
			Stats = new float[] { 340f, 0f, 1f, 20f, 1.8f, 42f, 85f, 1.6f };
		}
	}
}

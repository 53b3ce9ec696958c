/*
 * Describes a semi-automatic sniper with a Pierce upgrade, three crafting materials, a six-slot
 * per-part list and eight stats, and no element.
 */
namespace Paris.Game.Data
{
	public class HeavenlySpear : GunData
	{
		public HeavenlySpear()
		{
			NameLocID = 1649;
			DescriptionLocID = 1754;
			TriggerType = ShotType.SemiAutomatic;
			GunType = GunType.Sniper;
			AmmoUpgrades = new AmmunitionTypeUpgrade[]
			{
				new AmmunitionTypeUpgrade(AmmunitionType.Pierce, 100)
			};
			MaterialsNeeded = new MaterialRequirement[] {
				new MaterialRequirement(ItemType.QualityTitanium, 10),
				new MaterialRequirement(ItemType.Adamantite, 5),
				new MaterialRequirement(ItemType.QualitySpring, 5)
			};
			// Five of the six slots need a material, each a different item; only the last is None,
			// which keeps the fixed length of six.
			MaterialNeededByPart = new MaterialRequirement[] {
				new MaterialRequirement(ItemType.TitanCrankshaft, 2),
				new MaterialRequirement(ItemType.RubyEye, 1),
				new MaterialRequirement(ItemType.TrackPlate, 2),
				new MaterialRequirement(ItemType.QualityGlass, 4),
				new MaterialRequirement(ItemType.RoboticClaw, 2),
				MaterialRequirement.None
			};
			Stats = new float[] { 777f, 0f, 3f, 16f, 1.5f, 12f, 100f, 7f };
		}
	}
}

/*
 * Sets a semi-automatic sniper with Pierce and Large upgrades, three crafting materials, a
 * six-slot per-part list and eight stats; it assigns no element.
 */
namespace Paris.Game.Data
{
	public class Foamisher : GunData
	{
		public Foamisher()
		{
			NameLocID = 3955;
			DescriptionLocID = 3956;
			TriggerType = ShotType.SemiAutomatic;
			GunType = GunType.Sniper;
			AmmoUpgrades = new AmmunitionTypeUpgrade[]
			{
				new AmmunitionTypeUpgrade(AmmunitionType.Pierce, 100),
				new AmmunitionTypeUpgrade(AmmunitionType.Large, 100)
			};
			MaterialsNeeded = new MaterialRequirement[] {
				new MaterialRequirement(ItemType.QualityPolymer, 15),
				new MaterialRequirement(ItemType.Rubber, 10),
				new MaterialRequirement(ItemType.QualityAramid, 5)
			};
			// Unlike most lists here, five of the six slots need a material, and QualityBolt
			// appears twice, at slots 0 and 4; only the last slot is None.
			MaterialNeededByPart = new MaterialRequirement[] {
				new MaterialRequirement(ItemType.QualityBolt, 2),
				new MaterialRequirement(ItemType.Ceramic, 2),
				new MaterialRequirement(ItemType.Polymer, 2),
				new MaterialRequirement(ItemType.QualityGlass, 2),
				new MaterialRequirement(ItemType.QualityBolt, 2),
				MaterialRequirement.None
			};
			Stats = new float[] { 920f, 0f, 3f, 16f, 1.4f, 6f, 100f, 5f };
		}
	}
}

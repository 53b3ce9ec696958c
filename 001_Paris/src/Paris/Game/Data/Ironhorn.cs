/*
 * Describes a semi-automatic magnum with a Large upgrade, only two crafting materials, a six-slot
 * per-part list and eight stats.
 */
namespace Paris.Game.Data
{
	public class Ironhorn : GunData
	{
		public Ironhorn()
		{
			NameLocID = 3961;
			DescriptionLocID = 3962;
			TriggerType = ShotType.SemiAutomatic;
			GunType = GunType.Magnum;
			AmmoUpgrades = new AmmunitionTypeUpgrade[]
			{
				new AmmunitionTypeUpgrade(AmmunitionType.Large, 100)
			};
			MaterialsNeeded = new MaterialRequirement[] {
				new MaterialRequirement(ItemType.Steel, 9),
				new MaterialRequirement(ItemType.RustyBolt, 3)
			};
			// Slots 0, 1 and 3 need a material; slots 2, 4 and 5 are None placeholders that hold
			// the six positions.
			MaterialNeededByPart = new MaterialRequirement[] {
				new MaterialRequirement(ItemType.Wood, 2),
				new MaterialRequirement(ItemType.Chromium, 2),
				MaterialRequirement.None,
				new MaterialRequirement(ItemType.Glass, 2),
				MaterialRequirement.None,
				MaterialRequirement.None
			};
			Stats = new float[] { 460f, 0f, 1f, 16f, 2.2f, 6f, 80f, 2.2f };
		}
	}
}

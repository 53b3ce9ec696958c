/*
 * Configures a burst-fire incendiary assault rifle with one Bounce upgrade, three crafting
 * materials, a six-slot per-part list and eight stats, all fixed constants set in the constructor.
 */
namespace Paris.Game.Data
{
	public class Firestarter : GunData
	{
		public Firestarter()
		{
			NameLocID = 1637;
			DescriptionLocID = 1742;
			TriggerType = ShotType.Burst;
			GunType = GunType.AssaultRifle;
			ELMType = ElementalType.Incendiary;
			AmmoUpgrades = new AmmunitionTypeUpgrade[]
			{
				new AmmunitionTypeUpgrade(AmmunitionType.Bounce, 100)
			};
			MaterialsNeeded = new MaterialRequirement[] {
				new MaterialRequirement(ItemType.Aluminum, 12),
				new MaterialRequirement(ItemType.Phosphorus, 8),
				new MaterialRequirement(ItemType.Tungsten, 4)
			};
			// Slots 0 to 2 and 4 each name a material and count; slots 3 and 5 are None
			// placeholders that keep the six positions aligned.
			MaterialNeededByPart = new MaterialRequirement[] {
				new MaterialRequirement(ItemType.TrackPlate, 2),
				new MaterialRequirement(ItemType.IronMuzzle, 1),
				new MaterialRequirement(ItemType.RustyBolt, 1),
				MaterialRequirement.None,
				new MaterialRequirement(ItemType.Rubber, 2),
				MaterialRequirement.None
			};
			Stats = new float[] { 180f, 25f, 2f, 12f, 1.9f, 18f, 80f, 4.3f };
		}
	}
}

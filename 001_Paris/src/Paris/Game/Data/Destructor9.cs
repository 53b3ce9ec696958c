/*
 * Configures a burst-fire electrical assault rifle with three crafting materials, a six-slot
 * per-part list and eight stats; no ammunition upgrades are assigned, so AmmoUpgrades keeps its
 * GunData default.
 */
namespace Paris.Game.Data
{
	public class Destructor9 : GunData
	{
		public Destructor9()
		{
			NameLocID = 3957;
			DescriptionLocID = 3958;
			TriggerType = ShotType.Burst;
			GunType = GunType.AssaultRifle;
			ELMType = ElementalType.Electrical;
			MaterialsNeeded = new MaterialRequirement[]
			{
				new MaterialRequirement(ItemType.QualityPolymer, 12),
				new MaterialRequirement(ItemType.QualityCopper, 8),
				new MaterialRequirement(ItemType.QualitySilicon, 4)
			};
			// Slots 3 and 5 are None placeholders, and the list stays six long to match every
			// other per-part list here.
			MaterialNeededByPart = new MaterialRequirement[]
			{
				new MaterialRequirement(ItemType.PowerSupply, 2),
				new MaterialRequirement(ItemType.QuantumChip, 1),
				new MaterialRequirement(ItemType.ElectronTank, 1),
				MaterialRequirement.None,
				new MaterialRequirement(ItemType.QualityCeramic, 2),
				MaterialRequirement.None
			};
			Stats = new float[] { 60f, 600f, 2f, 16f, 2f, 24f, 95f, 2.9f };
		}
	}
}

/*
 * Sets up a semi-automatic electrical handgun with four crafting materials and eight stats,
 * assigning no ammunition upgrades or per-part list, so both keep their base values.
 */
namespace Paris.Game.Data
{
	public class FinalJustice : GunData
	{
		public FinalJustice()
		{
			NameLocID = 2583;
			DescriptionLocID = 2584;
			TriggerType = ShotType.SemiAutomatic;
			GunType = GunType.HandGun;
			ELMType = ElementalType.Electrical;
			MaterialsNeeded = new MaterialRequirement[] {
				new MaterialRequirement(ItemType.QualityPolymer, 14),
				new MaterialRequirement(ItemType.QualityCopper, 9),
				new MaterialRequirement(ItemType.VoltaicNeuron, 2),
				new MaterialRequirement(ItemType.PowerSupply, 1)
			};
			Stats = new float[] { 1250f, 100f, 1f, 16f, 1.4f, 8f, 95f, 1.4f };
		}
	}
}

/*
 * Describes a semi-automatic cryogenic handgun with four crafting materials and eight stats; it
 * sets no ammunition upgrades or per-part list, so both keep their defaults.
 */
namespace Paris.Game.Data
{
	public class Frostbite : GunData
	{
		public Frostbite()
		{
			NameLocID = 1643;
			DescriptionLocID = 1748;
			TriggerType = ShotType.SemiAutomatic;
			GunType = GunType.HandGun;
			ELMType = ElementalType.Cryogenic;
			MaterialsNeeded = new MaterialRequirement[] {
				new MaterialRequirement(ItemType.Fiberglass, 10),
				new MaterialRequirement(ItemType.Glass, 5),
				new MaterialRequirement(ItemType.Nitrogen, 3),
				new MaterialRequirement(ItemType.RustySpring, 2)
			};
			Stats = new float[] { 275f, 125f, 1f, 16f, 1f, 8f, 85f, 1.1f };
		}
	}
}

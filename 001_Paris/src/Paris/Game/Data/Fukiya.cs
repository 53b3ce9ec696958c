/*
 * Configures a semi-automatic caustic handgun with four crafting materials, among them a
 * GunCatalyst, and eight stats; ammunition upgrades and per-part list stay at their defaults.
 */
namespace Paris.Game.Data
{
	public class Fukiya : GunData
	{
		public Fukiya()
		{
			NameLocID = 1644;
			DescriptionLocID = 1749;
			TriggerType = ShotType.SemiAutomatic;
			GunType = GunType.HandGun;
			ELMType = ElementalType.Caustic;
			MaterialsNeeded = new MaterialRequirement[] {
				new MaterialRequirement(ItemType.Copper, 11),
				new MaterialRequirement(ItemType.SulfuricAcid, 8),
				new MaterialRequirement(ItemType.QualityBrass, 5),
				new MaterialRequirement(ItemType.GunCatalyst, 1)
			};
			Stats = new float[] { 260f, 190f, 1f, 16f, 0.9f, 9f, 90f, 0.9f };
		}
	}
}

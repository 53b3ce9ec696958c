/*
 * Sets a semi-automatic incendiary handgun with Pierce and Homing upgrades, four crafting
 * materials and eight stats, all constants assigned in the constructor, with no per-part list.
 */
namespace Paris.Game.Data
{
	public class Dread : GunData
	{
		public Dread()
		{
			NameLocID = 1634;
			DescriptionLocID = 1739;
			TriggerType = ShotType.SemiAutomatic;
			GunType = GunType.HandGun;
			ELMType = ElementalType.Incendiary;
			AmmoUpgrades = new AmmunitionTypeUpgrade[] {
				new AmmunitionTypeUpgrade(AmmunitionType.Pierce, 100),
				new AmmunitionTypeUpgrade(AmmunitionType.Homing, 100)
			};
			MaterialsNeeded = new MaterialRequirement[] {
				new MaterialRequirement(ItemType.QualityTitanium, 16),
				new MaterialRequirement(ItemType.NapalmTank, 2),
				new MaterialRequirement(ItemType.QualitySpring, 2),
				new MaterialRequirement(ItemType.QuantumChip, 2)
			};
			Stats = new float[] { 650f, 125f, 1f, 16f, 1f, 12f, 90f, 1.7f };
		}
	}
}

/*
 * Sets up an automatic electrical submachine gun with a Homing upgrade, four crafting materials
 * and eight stats, assigned once in the constructor, with no per-part list.
 */
namespace Paris.Game.Data
{
	public class Ghost : GunData
	{
		public Ghost()
		{
			NameLocID = 1645;
			DescriptionLocID = 1750;
			TriggerType = ShotType.Automatic;
			GunType = GunType.SubMachineGun;
			ELMType = ElementalType.Electrical;
			AmmoUpgrades = new AmmunitionTypeUpgrade[]
			{
				new AmmunitionTypeUpgrade(AmmunitionType.Homing, 100)
			};
			MaterialsNeeded = new MaterialRequirement[] {
				new MaterialRequirement(ItemType.Aluminum, 12),
				new MaterialRequirement(ItemType.Silicon, 8),
				new MaterialRequirement(ItemType.Lithium, 4),
				new MaterialRequirement(ItemType.RegularPin, 4)
			};
			Stats = new float[] { 210f, 80f, 1f, 12f, 1.5f, 18f, 70f, 3.6f };
		}
	}
}

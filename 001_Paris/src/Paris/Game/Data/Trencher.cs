/*
 * Builds an automatic, electrical machine gun by filling in GunData's name, trigger, ammo, recipe,
 * per-part materials and stat array in its constructor.
 */
using Paris.Game.Data;
namespace Paris.Game.Data
{
	public class Trencher : GunData
	{
		public Trencher()
		{
			this.NameLocID = 1707;
			this.DescriptionLocID = 1812;
			this.TriggerType = ShotType.Automatic;
			this.GunType = Paris.Game.Data.GunType.MachineGun;
			this.ELMType = ElementalType.Electrical;
			this.AmmoUpgrades = new AmmunitionTypeUpgrade[]
			{
				new AmmunitionTypeUpgrade(AmmunitionType.Large, 100)
			};
			this.MaterialsNeeded = new MaterialRequirement[]
			{
				new MaterialRequirement(ItemType.Copper, 16),
				new MaterialRequirement(ItemType.Lithium, 4),
				new MaterialRequirement(ItemType.QualityBrass, 4)
			};
			// Six per-part slots; MaterialRequirement.None fills the slots that list no material.
			this.MaterialNeededByPart = new MaterialRequirement[]
			{
				new MaterialRequirement(ItemType.GunCapacitor, 1),
				new MaterialRequirement(ItemType.GunCapacitor, 1),
				new MaterialRequirement(ItemType.RegularBolt, 2),
				MaterialRequirement.None,
				new MaterialRequirement(ItemType.Rubber, 2),
				MaterialRequirement.None
			};
			// Eight values, the same length every gun constructor here uses; the array is
			// positional, so keep the order when editing.
			this.Stats = new float[]
			{
				200f,
				100f,
				2f,
				10f,
				6f,
				100f,
				60f,
				10f
			};
		}
	}
}

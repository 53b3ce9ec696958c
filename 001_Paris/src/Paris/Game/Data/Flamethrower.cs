/*
 * Describes an automatic incendiary machine gun with a Large upgrade, three crafting materials, a
 * per-part material list and eight stats.
 */
namespace Paris.Game.Data
{
	public class Flamethrower : GunData
	{
		public Flamethrower()
		{
			NameLocID = 1638;
			DescriptionLocID = 1743;
			TriggerType = ShotType.Automatic;
			GunType = GunType.MachineGun;
			ELMType = ElementalType.Incendiary;
			AmmoUpgrades = new AmmunitionTypeUpgrade[]
			{
				new AmmunitionTypeUpgrade(AmmunitionType.Large, 100)
			};
			MaterialsNeeded = new MaterialRequirement[] {
				new MaterialRequirement(ItemType.Phosphorus, 18),
				new MaterialRequirement(ItemType.QualityPolymer, 9),
				new MaterialRequirement(ItemType.QualityCeramic, 3)
			};
			// Only the first three slots need materials; the other three are None, written out so
			// the list keeps its six positions.
			MaterialNeededByPart = new MaterialRequirement[] {
				new MaterialRequirement(ItemType.FusionCore, 2),
				new MaterialRequirement(ItemType.MoleculePhaser, 1),
				new MaterialRequirement(ItemType.NapalmTank, 1),
				MaterialRequirement.None,
				MaterialRequirement.None,
				MaterialRequirement.None
			};
			Stats = new float[] { 0f, 300f, 0f, 20f, 5.5f, 100f, 100f, 3.6f };
		}
	}
}

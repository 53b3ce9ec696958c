/*
 * Sets up a semi-automatic incendiary handgun with one Bounce upgrade and four crafting materials;
 * it assigns no per-part list, so that field keeps its GunData default.
 */
namespace Paris.Game.Data
{
	public class Derringer : GunData
	{
		public Derringer()
		{
			NameLocID = 1632;
			DescriptionLocID = 1737;
			TriggerType = ShotType.SemiAutomatic;
			GunType = GunType.HandGun;
			ELMType = ElementalType.Incendiary;
			AmmoUpgrades = new AmmunitionTypeUpgrade[]
			{
				new AmmunitionTypeUpgrade(AmmunitionType.Bounce, 100)
			};
			MaterialsNeeded = new MaterialRequirement[] {
				new MaterialRequirement(ItemType.Steel, 8),
				new MaterialRequirement(ItemType.Wood, 4),
				new MaterialRequirement(ItemType.RustyPin, 2),
				new MaterialRequirement(ItemType.Phosphorus, 2)
			};
			// Eight values, the same length as every Stats array here; an entry's position carries
			// its meaning.
			Stats = new float[] { 360f, 80f, 1f, 16f, 0.75f, 2f, 85f, 3.4f };
		}
	}
}

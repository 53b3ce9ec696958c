/*
 * Sets up a semi-automatic incendiary sniper with a Pierce upgrade, three crafting materials, a
 * six-slot per-part list and eight stats.
 */
namespace Paris.Game.Data
{
	public class HappyBirthday : GunData
	{
		public HappyBirthday()
		{
			NameLocID = 1648;
			DescriptionLocID = 1753;
			TriggerType = ShotType.SemiAutomatic;
			GunType = GunType.Sniper;
			ELMType = ElementalType.Incendiary;
			AmmoUpgrades = new AmmunitionTypeUpgrade[]
			{
				new AmmunitionTypeUpgrade(AmmunitionType.Pierce, 100)
			};
			MaterialsNeeded = new MaterialRequirement[]
			{
				new MaterialRequirement(ItemType.QualitySteel, 10),
				new MaterialRequirement(ItemType.DragonFruit, 5),
				new MaterialRequirement(ItemType.Papaya, 5)
			};
			// Materials repeat across slots, BurningBlood at 0 and 1 and QualityPin at 2, 3 and 4;
			// the last slot is None, as in every per-part list here.
			MaterialNeededByPart = new MaterialRequirement[]
			{
				new MaterialRequirement(ItemType.BurningBlood, 1),
				new MaterialRequirement(ItemType.BurningBlood, 1),
				new MaterialRequirement(ItemType.QualityPin, 2),
				new MaterialRequirement(ItemType.QualityPin, 2),
				new MaterialRequirement(ItemType.QualityPin, 2),
				MaterialRequirement.None
			};
			Stats = new float[] { 610f, 110f, 3f, 16f, 1.7f, 10f, 100f, 6.8f };
		}
	}
}

/*
 * Configures a semi-automatic shotgun with a LeadShot upgrade, only two crafting materials and
 * eight stats, and no element or per-part list.
 */
namespace Paris.Game.Data
{
	public class Dunali : GunData
	{
		public Dunali()
		{
			NameLocID = 1635;
			DescriptionLocID = 1740;
			TriggerType = ShotType.SemiAutomatic;
			GunType = GunType.Shotgun;
			AmmoUpgrades = new AmmunitionTypeUpgrade[]
			{
				new AmmunitionTypeUpgrade(AmmunitionType.LeadShot, 100)
			};
			MaterialsNeeded = new MaterialRequirement[]
			{
				new MaterialRequirement(ItemType.Steel, 9),
				new MaterialRequirement(ItemType.Wood, 6),
			};
			Stats = new float[] { 820f, 0f, 1f, 16f, 2f, 2f, 55f, 4.1f };
		}
	}
}

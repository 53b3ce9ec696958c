/*
 * Configures a semi-automatic handgun with a Pierce upgrade, two crafting materials and eight
 * stats.
 */
namespace Paris.Game.Data
{
	public class Jager : GunData
	{
		public Jager()
		{
			NameLocID = 1653;
			DescriptionLocID = 1758;
			TriggerType = ShotType.SemiAutomatic;
			GunType = GunType.HandGun;
			// Uses 85 rather than the 100 most upgrades here use; HandCannon is the only other
			// exception, with 80 for LeadShot.
			AmmoUpgrades = new AmmunitionTypeUpgrade[]
			{
				new AmmunitionTypeUpgrade(AmmunitionType.Pierce, 85)
			};
			MaterialsNeeded = new MaterialRequirement[]
			{
				new MaterialRequirement(ItemType.Steel, 5),
				new MaterialRequirement(ItemType.Wood, 2)
			};
			Stats = new float[] { 175f, 0f, 1f, 16f, 1.5f, 8f, 85f, 0.9f };
		}
	}
}

/*
 * Configures a burst-fire caustic shotgun with lead-shot upgrades, a four-material recipe and its
 * stats.
 */
using Paris.Game.Data;
namespace Paris.Game.Data
{
	public class TrooperShot : GunData
	{
		public TrooperShot()
		{
			this.NameLocID = 1710;
			this.DescriptionLocID = 1815;
			this.TriggerType = ShotType.Burst;
			this.GunType = Paris.Game.Data.GunType.Shotgun;
			this.ELMType = ElementalType.Caustic;
			this.AmmoUpgrades = new AmmunitionTypeUpgrade[]
			{
				new AmmunitionTypeUpgrade(AmmunitionType.LeadShot, 100)
			};
			this.MaterialsNeeded = new MaterialRequirement[]
			{
				new MaterialRequirement(ItemType.StainlessSteel, 8),
				new MaterialRequirement(ItemType.SulfuricAcid, 6),
				new MaterialRequirement(ItemType.TitanPlate, 2),
				new MaterialRequirement(ItemType.GunCatalyst, 2)
			};
			// Eight positional stat values; keep the same order as the other guns.
			this.Stats = new float[]
			{
				700f,
				90f,
				1f,
				8f,
				1.6f,
				9f,
				65f,
				3.5f
			};
		}
	}
}

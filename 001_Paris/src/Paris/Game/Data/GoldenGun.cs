/*
 * Configures a semi-automatic handgun with four crafting materials and eight stats, and no
 * element, upgrades or per-part list.
 */
namespace Paris.Game.Data
{
	public class GoldenGun : GunData
	{
		public GoldenGun()
		{
			NameLocID = 2579;
			DescriptionLocID = 2580;
			TriggerType = ShotType.SemiAutomatic;
			GunType = GunType.HandGun;
			// One of two guns here that set mRank, the other being Joker with Recruit; the rest
			// keep the GunData default.
			mRank = Ranks.Colonel;
			MaterialsNeeded = new MaterialRequirement[] {
				new MaterialRequirement(ItemType.QualityBrass, 16),
				new MaterialRequirement(ItemType.GoldCoin, 8),
				new MaterialRequirement(ItemType.ImperialAlloy, 4),
				new MaterialRequirement(ItemType.WickedIdol, 2)
			};
			Stats = new float[] { 2000f, 0f, 1f, 16f, 0.55f, 1f, 85f, 6.1f };
		}
	}
}

/*
 * Configures an automatic submachine gun that needs only Steel to craft, with mRank set to Recruit
 * and no upgrades or per-part list.
 */
namespace Paris.Game.Data
{
	public class Joker : GunData
	{
		public Joker()
		{
			NameLocID = 3953;
			DescriptionLocID = 3954;
			TriggerType = ShotType.Automatic;
			GunType = GunType.SubMachineGun;
			mRank = Ranks.Recruit;
			MaterialsNeeded = new MaterialRequirement[]
			{
				new MaterialRequirement(ItemType.Steel, 16)
			};
			Stats = new float[] { 50f, 0f, 1f, 16f, 2.2f, 24f, 80f, 4f };
		}
	}
}

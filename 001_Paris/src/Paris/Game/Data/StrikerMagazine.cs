/*
 * Magazine part using Over priority instead of the base Under, plus its own animation.
 */
using Paris.AnimationData;

namespace Paris.Game.Data
{
	public class StrikerMagazine : MagazinePartInfo
	{
		public override float Priority { get { return GunPartPriority.Over.GetValue(); } }
		public override int AnimationID { get { return (int)MagazineAnimList.Magazinestriker; } }
	}
}

/*
 * Magazine part with its own animation, a Pierce adjustment of +9 and a LeadShot adjustment of
 * -10.
 */
using Paris.AnimationData;

namespace Paris.Game.Data
{
	public class StingerMagazine : MagazinePartInfo
	{
		public override int AnimationID { get { return (int)MagazineAnimList.Magazinestinger; } }
		public override AmmunitionTypeUpgrade[] AmmTypeUpgrade
		{
			get
			{
				return new[]
				{
					new AmmunitionTypeUpgrade( AmmunitionType.Pierce, 9 ),
					new AmmunitionTypeUpgrade( AmmunitionType.LeadShot, -10 )
				};
			}
		}
	}
}

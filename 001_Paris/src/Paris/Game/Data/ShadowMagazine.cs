/*
 * Magazine part with its own animation, a LeadShot adjustment of -10 and a Bounce adjustment of
 * +14.
 */
using Paris.AnimationData;

namespace Paris.Game.Data
{
	public class ShadowMagazine : MagazinePartInfo
	{
		public override int AnimationID { get { return (int)MagazineAnimList.Magazineshadow; } }
		public override AmmunitionTypeUpgrade[] AmmTypeUpgrade
		{
			get
			{
				return new[]
				{
					new AmmunitionTypeUpgrade( AmmunitionType.LeadShot, -10 ),
					new AmmunitionTypeUpgrade( AmmunitionType.Bounce, 14 ),
				};
			}
		}
	}
}

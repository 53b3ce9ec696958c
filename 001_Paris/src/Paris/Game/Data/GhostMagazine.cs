/*
 * Magazine part with its own animation, a LeadShot adjustment of -10 and a Homing adjustment of
 * +10.
 */
using Paris.AnimationData;

namespace Paris.Game.Data
{
	public class GhostMagazine : MagazinePartInfo
	{
		public override int AnimationID { get { return (int)MagazineAnimList.Magazineghost; } }
		public override AmmunitionTypeUpgrade[] AmmTypeUpgrade
		{
			get
			{
				return new[]
				{
					new AmmunitionTypeUpgrade( AmmunitionType.LeadShot, -10 ),
					new AmmunitionTypeUpgrade( AmmunitionType.Homing, 10 )
				};
			}
		}
	}
}

/*
 * Magazine part with its own animation, a Large adjustment of -5 and a LeadShot adjustment of -10.
 */
using Paris.AnimationData;

namespace Paris.Game.Data
{
	public class MagmastormMagazine : MagazinePartInfo
	{
		public override int AnimationID { get { return (int)MagazineAnimList.Magazinemagmastorm; } }
		public override AmmunitionTypeUpgrade[] AmmTypeUpgrade
		{
			get
			{
				return new[]
				{
					new AmmunitionTypeUpgrade( AmmunitionType.Large, -5 ),
					new AmmunitionTypeUpgrade( AmmunitionType.LeadShot, -10 )
				};
			}
		}
	}
}

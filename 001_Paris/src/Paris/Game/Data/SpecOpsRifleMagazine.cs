/*
 * Magazine part with its own animation, a Large adjustment of +9 and a LeadShot adjustment of -10.
 */
using Paris.AnimationData;

namespace Paris.Game.Data
{
	public class SpecOpsRifleMagazine : MagazinePartInfo
	{
		public override int AnimationID { get { return (int)MagazineAnimList.Magazinespecopsrifle; } }
		public override AmmunitionTypeUpgrade[] AmmTypeUpgrade
		{
			get
			{
				return new[]
				{
					new AmmunitionTypeUpgrade( AmmunitionType.Large, 9 ),
					new AmmunitionTypeUpgrade( AmmunitionType.LeadShot, -10 )
				};
			}
		}
	}
}

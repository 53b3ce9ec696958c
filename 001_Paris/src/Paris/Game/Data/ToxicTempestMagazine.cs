/*
 * Magazine part with its own animation and Large and LeadShot ammunition adjustments of -10 each,
 * rebuilt per read.
 */
using Paris.AnimationData;

namespace Paris.Game.Data
{
	public class ToxicTempestMagazine : MagazinePartInfo
	{
		public override int AnimationID { get { return (int)MagazineAnimList.Magazinetoxictempest; } }
		public override AmmunitionTypeUpgrade[] AmmTypeUpgrade
		{
			get
			{
				return new[]
				{
					new AmmunitionTypeUpgrade( AmmunitionType.Large, -10 ),
					new AmmunitionTypeUpgrade( AmmunitionType.LeadShot, -10 )
				};
			}
		}
	}
}

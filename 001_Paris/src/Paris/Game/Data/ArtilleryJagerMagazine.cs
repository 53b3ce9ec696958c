/*
 * Magazine part with its own animation and two ammunition-type adjustments, Large and LeadShot,
 * each set to -10.
 */
using Paris.AnimationData;

namespace Paris.Game.Data
{
	public class ArtilleryJagerMagazine : MagazinePartInfo
	{
		public override int AnimationID { get { return (int)MagazineAnimList.Magazineartilleryjager; } }
		public override AmmunitionTypeUpgrade[] AmmTypeUpgrade
		{
			get
			{
				// A new array is built on every read, so changes a caller makes never reach later
				// reads.
				return new[]
				{
					new AmmunitionTypeUpgrade( AmmunitionType.Large, -10 ),
					new AmmunitionTypeUpgrade( AmmunitionType.LeadShot, -10 )
				};
			}
		}
	}
}

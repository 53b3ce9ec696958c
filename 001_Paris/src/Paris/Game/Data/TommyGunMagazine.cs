/*
 * Magazine part using Over priority instead of the base Under, with its own animation and Large
 * and LeadShot ammunition adjustments of -10 each.
 */
using Paris.AnimationData;

namespace Paris.Game.Data
{
	public class TommyGunMagazine : MagazinePartInfo
	{
		public override float Priority { get { return GunPartPriority.Over.GetValue(); } }
		public override int AnimationID { get { return (int)MagazineAnimList.Magazinetommygun; } }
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

/*
 * Magazine part with its own animation and two ammunition-type adjustments, Large and LeadShot,
 * each at -10, rebuilt on every read.
 */
using Paris.AnimationData;

namespace Paris.Game.Data
{
	public class FreedomFighterMagazine : MagazinePartInfo
	{
		public override int AnimationID { get { return (int)MagazineAnimList.Magazinefreedomfighter; } }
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

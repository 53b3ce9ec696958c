/*
 * Magazine part with its own animation, a LeadShot adjustment of -10 and a Fragment adjustment of
 * +13.
 */
using Paris.AnimationData;

namespace Paris.Game.Data
{
	public class PolarBrigadeMagazine : MagazinePartInfo
	{
		public override int AnimationID { get { return (int)MagazineAnimList.Magazinepolarbrigade; } }
		public override AmmunitionTypeUpgrade[] AmmTypeUpgrade
		{
			get
			{
				return new[]
				{
					new AmmunitionTypeUpgrade( AmmunitionType.LeadShot, -10 ),
					new AmmunitionTypeUpgrade( AmmunitionType.Fragment, 13 ),
				};
			}
		}
	}
}

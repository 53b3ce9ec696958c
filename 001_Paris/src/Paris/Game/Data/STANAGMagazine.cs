/*
 * Assault-rifle magazine that, unlike the animation-only magazines, fixes its own name and
 * description IDs, Major rank, price, stat table, two-material cost, and Large and LeadShot
 * adjustments of -10.
 */
using Paris.AnimationData;

namespace Paris.Game.Data
{
	public class STANAGMagazine : MagazinePartInfo
	{
		/// <summary>
		/// Eight fixed values that Stats returns as-is, so every instance shares this static array
		/// and a caller changing an entry changes it for all.
		/// </summary>
		private static readonly float[] m_stats = new float[]{
			0f, 0f, 0f, 0f, -0.65f, 20f, 0, 0.3f
		};

		private static readonly MaterialRequirement[] m_mats = new MaterialRequirement[] 
		{
			new MaterialRequirement( ItemType.QualityAluminum, 2 ),
			new MaterialRequirement( ItemType.RegularSpring, 2 )
		};

		public override int NameLocID { get { return 1696; } }
		public override int DescriptionLocID { get { return 1801; } }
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

		public override Game.Data.Ranks RequiredRank { get{ return Ranks.Major; } }
		public override float Price { get{ return 1149.95f; } }
		public override int AnimationID { get { return (int)MagazineAnimList.Magazinestanag; } }
		public override float[] Stats { get { return m_stats; } }
		public override MaterialRequirement[] MaterialsNeeded { get { return m_mats; } }
		public override GunType GunType { get { return GunType.AssaultRifle; } }
	}
}

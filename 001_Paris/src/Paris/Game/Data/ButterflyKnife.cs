/*
 * Defines a physical knife whose rank is fixed instead of derived from DPS.
 */
using Paris.Game.Data;

namespace Paris.Game.Data
{
	public class ButterflyKnife : KnifeInfo
	{
		private static readonly MaterialRequirement[] m_mats = new MaterialRequirement[]
		{
			new MaterialRequirement(ItemType.QualitySteel, 8),
			new MaterialRequirement(ItemType.Fiberglass, 4),
			new MaterialRequirement(ItemType.QualityPin, 4),
			new MaterialRequirement(ItemType.ImperialAlloy, 2)
		};
		public override SndID Sound
		{
			get
			{
				return SndID.KnifeAttackThin;
			}
		}
		public override int NameLocID
		{
			get
			{
				return 1841;
			}
		}
		public override int DescriptionLocID
		{
			get
			{
				return 1842;
			}
		}
		/// <summary>
		/// Bypasses KnifeInfo's cached lookup of rank from DPS; Price reads this value, adding
		/// (int)LieutenantColonel × 100 × base weight to the DPS term.
		/// </summary>
		public override Ranks RequiredRank
		{
			get
			{
				return Ranks.LieutenantColonel;
			}
		}
		public override float RawDamage
		{
			get
			{
				return 870f;
			}
		}
		public override int KnifeAnim
		{
			get
			{
				return 10;
			}
		}
		public override MaterialRequirement[] MaterialsNeeded
		{
			get
			{
				return ButterflyKnife.m_mats;
			}
		}
	}
}

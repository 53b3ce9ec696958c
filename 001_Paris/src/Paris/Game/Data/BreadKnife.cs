/*
 * Defines a physical knife with a thin attack sound and a three-material recipe.
 */
using Paris.Game.Data;

namespace Paris.Game.Data
{
	public class BreadKnife : KnifeInfo
	{
		private static readonly MaterialRequirement[] m_mats = new MaterialRequirement[]
		{
			new MaterialRequirement(ItemType.StainlessSteel, 8),
			new MaterialRequirement(ItemType.Polymer, 4),
			new MaterialRequirement(ItemType.Rubber, 2)
		};
		/// <summary>
		/// Replaces the KingKnifeAttack default.
		/// </summary>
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
				return 1837;
			}
		}
		public override int DescriptionLocID
		{
			get
			{
				return 1838;
			}
		}
		public override float RawDamage
		{
			get
			{
				// At SpeedRatio 0.3 the DPS is 400, and Price is 400²/1600 = 100; that is already
				// a multiple of 25, so the result is 99.95.
				return 400f;
			}
		}
		public override int KnifeAnim
		{
			get
			{
				return 8;
			}
		}
		public override MaterialRequirement[] MaterialsNeeded
		{
			get
			{
				return BreadKnife.m_mats;
			}
		}
	}
}

/*
 * Defines a physical knife with a chainsaw attack sound and the largest raw damage in this set.
 */
using Paris.Game.Data;

namespace Paris.Game.Data
{
	public class Chainsaw : KnifeInfo
	{
		private static readonly MaterialRequirement[] m_mats = new MaterialRequirement[]
		{
			new MaterialRequirement(ItemType.QualitySteel, 8),
			new MaterialRequirement(ItemType.QualityPolymer, 8),
			new MaterialRequirement(ItemType.Chromium, 4),
			new MaterialRequirement(ItemType.MegaRotor, 2)
		};
		public override SndID Sound
		{
			get
			{
				return SndID.KnifeAttackChainSaw;
			}
		}
		public override int NameLocID
		{
			get
			{
				return 1847;
			}
		}
		public override int DescriptionLocID
		{
			get
			{
				return 1848;
			}
		}
		public override float RawDamage
		{
			get
			{
				// At SpeedRatio 0.3 the DPS is 1350, which is past the 1200 cap and under 1400, so
				// the rank index is 1.
				return 1350f;
			}
		}
		public override int KnifeAnim
		{
			get
			{
				return 13;
			}
		}
		public override MaterialRequirement[] MaterialsNeeded
		{
			get
			{
				return Chainsaw.m_mats;
			}
		}
	}
}

/*
 * Defines a physical knife with a thick attack sound and a three-material recipe.
 */
using Paris.Game.Data;

namespace Paris.Game.Data
{
	public class CapySpear : KnifeInfo
	{
		private static readonly MaterialRequirement[] m_mats = new MaterialRequirement[]
		{
			new MaterialRequirement(ItemType.QualityWood, 8),
			new MaterialRequirement(ItemType.QualityFabric, 4),
			new MaterialRequirement(ItemType.DepletedUranium, 2)
		};
		public override SndID Sound
		{
			get
			{
				return SndID.KnifeAttackThick;
			}
		}
		public override int NameLocID
		{
			get
			{
				return 1843;
			}
		}
		public override int DescriptionLocID
		{
			get
			{
				return 1844;
			}
		}
		public override float RawDamage
		{
			get
			{
				// At SpeedRatio 0.3 the DPS is 825; Price is 825²/1600 ≈ 425.4, floored to 425,
				// giving 424.95.
				return 825f;
			}
		}
		public override int KnifeAnim
		{
			get
			{
				return 11;
			}
		}
		public override MaterialRequirement[] MaterialsNeeded
		{
			get
			{
				return CapySpear.m_mats;
			}
		}
	}
}

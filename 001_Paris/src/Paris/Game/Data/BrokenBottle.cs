/*
 * Defines a physical knife with a thin attack sound and a two-material recipe.
 */
using Paris.Game.Data;

namespace Paris.Game.Data
{
	public class BrokenBottle : KnifeInfo
	{
		private static readonly MaterialRequirement[] m_mats = new MaterialRequirement[]
		{
			new MaterialRequirement(ItemType.Glass, 12),
			new MaterialRequirement(ItemType.Rubber, 2)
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
				return 1839;
			}
		}
		public override int DescriptionLocID
		{
			get
			{
				return 1840;
			}
		}
		public override float RawDamage
		{
			get
			{
				// At SpeedRatio 0.3 the DPS is 360; Price is 360²/1600 = 81, floored to 75, giving
				// 74.95.
				return 360f;
			}
		}
		public override int KnifeAnim
		{
			get
			{
				return 9;
			}
		}
		public override MaterialRequirement[] MaterialsNeeded
		{
			get
			{
				return BrokenBottle.m_mats;
			}
		}
	}
}

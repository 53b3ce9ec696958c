/*
 * Defines a physical knife with fixed raw damage, attack-box index and recipe, and uses
 * KnifeInfo's defaults for the rest.
 */
using Paris.Game.Data;

namespace Paris.Game.Data
{
	public class BlitzhoundKnife : KnifeInfo
	{
		private static readonly MaterialRequirement[] m_mats = new MaterialRequirement[]
		{
			new MaterialRequirement(ItemType.Steel, 10),
			new MaterialRequirement(ItemType.BlitzhoundFang, 2),
			new MaterialRequirement(ItemType.IronMuzzle, 2),
			new MaterialRequirement(ItemType.BlitzhoundPaw, 1)
		};
		public override int NameLocID
		{
			get
			{
				return 1835;
			}
		}
		public override int DescriptionLocID
		{
			get
			{
				return 1836;
			}
		}
		public override float RawDamage
		{
			get
			{
				// SpeedRatio scales DPS linearly: at 0.3 the DPS is 565, and at 0.6 it doubles to
				// 1130, still under 1200, so the rank index stays 0.
				return 565f;
			}
		}
		public override int KnifeAnim
		{
			get
			{
				return 7;
			}
		}
		public override MaterialRequirement[] MaterialsNeeded
		{
			get
			{
				return BlitzhoundKnife.m_mats;
			}
		}
	}
}

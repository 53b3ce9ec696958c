/*
 * Defines an incendiary knife whose recipe is made of special parts only, with damage values that
 * KnifeInfo combines.
 */
using Paris.Game.Data;

namespace Paris.Game.Data
{
	public class BlitzhoundBlade : KnifeInfo
	{
		private static readonly MaterialRequirement[] m_mats = new MaterialRequirement[]
		{
			new MaterialRequirement(ItemType.BlitzhoundFang, 2),
			new MaterialRequirement(ItemType.BlitzhoundPaw, 2),
			new MaterialRequirement(ItemType.IronMuzzle, 1),
			new MaterialRequirement(ItemType.BladeIgniter, 1)
		};
		public override int NameLocID
		{
			get
			{
				return 1833;
			}
		}
		public override int DescriptionLocID
		{
			get
			{
				return 1834;
			}
		}
		public override float RawDamage
		{
			get
			{
				return 400f;
			}
		}
		public override float ELMDamage
		{
			get
			{
				// At SpeedRatio 0.3 the DPS is 400 + 170 = 570; Price is 570²/1600 ≈ 203.1,
				// floored to 200, giving 199.95.
				return 170f;
			}
		}
		public override ElementalType ElmType
		{
			get
			{
				return ElementalType.Incendiary;
			}
		}
		public override int KnifeAnim
		{
			get
			{
				return 6;
			}
		}
		public override MaterialRequirement[] MaterialsNeeded
		{
			get
			{
				return BlitzhoundBlade.m_mats;
			}
		}
	}
}

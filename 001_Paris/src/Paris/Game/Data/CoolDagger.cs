/*
 * Defines a cryogenic knife whose raw and elemental damage are equal.
 */
using Paris.Game.Data;

namespace Paris.Game.Data
{
	public class CoolDagger : KnifeInfo
	{
		private static readonly MaterialRequirement[] m_mats = new MaterialRequirement[]
		{
			new MaterialRequirement(ItemType.StainlessSteel, 6),
			new MaterialRequirement(ItemType.Chromium, 4),
			new MaterialRequirement(ItemType.Rubber, 4),
			new MaterialRequirement(ItemType.Nitrogen, 2)
		};
		public override int NameLocID
		{
			get
			{
				return 1855;
			}
		}
		public override int DescriptionLocID
		{
			get
			{
				return 1856;
			}
		}
		public override float RawDamage
		{
			get
			{
				return 255f;
			}
		}
		public override float ELMDamage
		{
			get
			{
				// At SpeedRatio 0.3 the DPS is 255 + 255 = 510; Price is 510²/1600 ≈ 162.6,
				// floored to 150, giving 149.95.
				return 255f;
			}
		}
		public override ElementalType ElmType
		{
			get
			{
				return ElementalType.Cryogenic;
			}
		}
		public override int KnifeAnim
		{
			get
			{
				return 17;
			}
		}
		public override MaterialRequirement[] MaterialsNeeded
		{
			get
			{
				return CoolDagger.m_mats;
			}
		}
	}
}

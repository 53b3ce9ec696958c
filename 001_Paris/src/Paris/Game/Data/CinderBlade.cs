/*
 * Defines an incendiary knife whose raw and elemental damage are nearly equal.
 */
using Paris.Game.Data;

namespace Paris.Game.Data
{
	public class CinderBlade : KnifeInfo
	{
		private static readonly MaterialRequirement[] m_mats = new MaterialRequirement[]
		{
			new MaterialRequirement(ItemType.Polymer, 8),
			new MaterialRequirement(ItemType.Tungsten, 4),
			new MaterialRequirement(ItemType.Phosphorus, 2),
			new MaterialRequirement(ItemType.Amber, 2)
		};
		public override int NameLocID
		{
			get
			{
				return 1849;
			}
		}
		public override int DescriptionLocID
		{
			get
			{
				return 1850;
			}
		}
		public override float RawDamage
		{
			get
			{
				return 190f;
			}
		}
		public override float ELMDamage
		{
			get
			{
				// At SpeedRatio 0.3 the DPS is 190 + 180 = 370; Price is 370²/1600 ≈ 85.6, floored
				// to 75, giving 74.95.
				return 180f;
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
				return 14;
			}
		}
		public override MaterialRequirement[] MaterialsNeeded
		{
			get
			{
				return CinderBlade.m_mats;
			}
		}
	}
}

/*
 * Defines a physical knife with constant raw damage, attack-box index and a three-material recipe.
 */
using Paris.Game.Data;

namespace Paris.Game.Data
{
	public class CombatKnife : KnifeInfo
	{
		private static readonly MaterialRequirement[] m_mats = new MaterialRequirement[]
		{
			new MaterialRequirement(ItemType.Steel, 8),
			new MaterialRequirement(ItemType.Leather, 6),
			new MaterialRequirement(ItemType.RustyBolt, 2)
		};
		public override int NameLocID
		{
			get
			{
				return 1853;
			}
		}
		public override int DescriptionLocID
		{
			get
			{
				return 1854;
			}
		}
		public override float RawDamage
		{
			get
			{
				// At SpeedRatio 0.3 the DPS is 480; Price is 144, floored to 125, giving 124.95.
				return 480f;
			}
		}
		public override int KnifeAnim
		{
			get
			{
				return 16;
			}
		}
		public override MaterialRequirement[] MaterialsNeeded
		{
			get
			{
				return CombatKnife.m_mats;
			}
		}
	}
}

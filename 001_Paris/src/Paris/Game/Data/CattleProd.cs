/*
 * Defines an electrical knife with an electric attack sound, whose elemental damage exceeds its
 * raw damage.
 */
using Paris.Game.Data;

namespace Paris.Game.Data
{
	public class CattleProd : KnifeInfo
	{
		private static readonly MaterialRequirement[] m_mats = new MaterialRequirement[]
		{
			new MaterialRequirement(ItemType.Fiberglass, 8),
			new MaterialRequirement(ItemType.Rubber, 4),
			new MaterialRequirement(ItemType.Copper, 4),
			new MaterialRequirement(ItemType.GunCapacitor, 2)
		};
		/// <summary>
		/// Replaces the KingKnifeAttack default.
		/// </summary>
		public override SndID Sound
		{
			get
			{
				return SndID.KnifeAttackElectric;
			}
		}
		public override int NameLocID
		{
			get
			{
				return 1845;
			}
		}
		public override int DescriptionLocID
		{
			get
			{
				return 1846;
			}
		}
		public override float RawDamage
		{
			get
			{
				return 350f;
			}
		}
		public override float ELMDamage
		{
			get
			{
				// DPS is 350 + 500 = 850 at SpeedRatio 0.3, below 1200, so the rank index is 0.
				return 500f;
			}
		}
		public override ElementalType ElmType
		{
			get
			{
				return ElementalType.Electrical;
			}
		}
		public override int KnifeAnim
		{
			get
			{
				return 12;
			}
		}
		public override MaterialRequirement[] MaterialsNeeded
		{
			get
			{
				return CattleProd.m_mats;
			}
		}
	}
}

/*
 * Defines a caustic knife with a thin attack sound and a recipe, and leaves DPS, rank, weight and
 * price to KnifeInfo.
 */
using Paris.Game.Data;

namespace Paris.Game.Data
{
	public class AssassinBlade : KnifeInfo
	{
		private static readonly MaterialRequirement[] m_mats = new MaterialRequirement[]
		{
			new MaterialRequirement(ItemType.Steel, 8),
			new MaterialRequirement(ItemType.Rubber, 4),
			new MaterialRequirement(ItemType.SulfuricAcid, 4),
			new MaterialRequirement(ItemType.BlitzhoundFang, 1)
		};
		/// <summary>
		/// Replaces the KingKnifeAttack default sound.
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
				return 1823;
			}
		}
		public override int DescriptionLocID
		{
			get
			{
				return 1824;
			}
		}
		public override float RawDamage
		{
			get
			{
				return 350f;
			}
		}
		/// <summary>
		/// At SpeedRatio 0.3 the DPS is 350 + 105 = 455, which is under 1200, so the rank index is
		/// 0; Price is 455²/1600 ≈ 129.4, floored to 125, less 0.05, giving 124.95.
		/// </summary>
		public override float ELMDamage
		{
			get
			{
				return 105f;
			}
		}
		public override ElementalType ElmType
		{
			get
			{
				return ElementalType.Caustic;
			}
		}
		public override int KnifeAnim
		{
			get
			{
				return 1;
			}
		}
		public override MaterialRequirement[] MaterialsNeeded
		{
			get
			{
				return AssassinBlade.m_mats;
			}
		}
	}
}

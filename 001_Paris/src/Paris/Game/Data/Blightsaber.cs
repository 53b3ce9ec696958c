/*
 * Defines a caustic knife with a laser attack sound, whose elemental damage exceeds its raw
 * damage.
 */
using Paris.Game.Data;

namespace Paris.Game.Data
{
	public class Blightsaber : KnifeInfo
	{
		private static readonly MaterialRequirement[] m_mats = new MaterialRequirement[]
		{
			new MaterialRequirement(ItemType.QualityTitanium, 8),
			new MaterialRequirement(ItemType.MoleculePhaser, 2),
			new MaterialRequirement(ItemType.KinglyStone, 2),
			new MaterialRequirement(ItemType.IneffableOrgan, 1)
		};
		/// <summary>
		/// Replaces the KingKnifeAttack default.
		/// </summary>
		public override SndID Sound
		{
			get
			{
				return SndID.KnifeAttackLaser;
			}
		}
		public override int NameLocID
		{
			get
			{
				return 1831;
			}
		}
		public override int DescriptionLocID
		{
			get
			{
				return 1832;
			}
		}
		public override float RawDamage
		{
			get
			{
				return 510f;
			}
		}
		public override float ELMDamage
		{
			get
			{
				// At SpeedRatio 0.3 the DPS is 510 + 720 = 1230, just over the first cap of 1200,
				// so RequiredRank resolves to (Ranks)1 and Price gains the rank × 100 × weight
				// term.
				return 720f;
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
				return 5;
			}
		}
		public override MaterialRequirement[] MaterialsNeeded
		{
			get
			{
				return Blightsaber.m_mats;
			}
		}
	}
}

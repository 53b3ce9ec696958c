/*
 * Defines an incendiary knife by overriding KnifeInfo's damage, element, attack-box index and
 * recipe getters with constants.
 */
using Paris.Game.Data;

namespace Paris.Game.Data
{
	public class BarbecueKnife : KnifeInfo
	{
		private static readonly MaterialRequirement[] m_mats = new MaterialRequirement[]
		{
			new MaterialRequirement(ItemType.StainlessSteel, 8),
			new MaterialRequirement(ItemType.Wood, 4),
			new MaterialRequirement(ItemType.BladeIgniter, 1),
			new MaterialRequirement(ItemType.TitanPlate, 1)
		};
		public override int NameLocID
		{
			get
			{
				return 1825;
			}
		}
		public override int DescriptionLocID
		{
			get
			{
				return 1826;
			}
		}
		public override float RawDamage
		{
			get
			{
				return 510f;
			}
		}
		/// <summary>
		/// A small incendiary part; DPS adds it to RawDamage, giving 545 at SpeedRatio 0.3.
		/// </summary>
		public override float ELMDamage
		{
			get
			{
				return 35f;
			}
		}
		public override ElementalType ElmType
		{
			get
			{
				return ElementalType.Incendiary;
			}
		}
		/// <summary>
		/// Index into KnivesAnimListData.ATTACKBOX_INFO; KnifeInfo.Weight compares this entry's box
		/// area with entry 64's.
		/// </summary>
		public override int KnifeAnim
		{
			get
			{
				return 2;
			}
		}
		public override MaterialRequirement[] MaterialsNeeded
		{
			get
			{
				return BarbecueKnife.m_mats;
			}
		}
	}
}

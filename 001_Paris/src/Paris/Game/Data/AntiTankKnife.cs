/*
 * Defines a caustic knife: fixed damage, element, attack-box index and recipe, which KnifeInfo
 * turns into DPS, rank, weight and price.
 */
using Paris.Game.Data;

namespace Paris.Game.Data
{
	public class AntiTankKnife : KnifeInfo
	{
		/// <summary>
		/// One recipe array is shared by every instance, because MaterialsNeeded returns this same
		/// static reference each time.
		/// </summary>
		private static readonly MaterialRequirement[] m_mats = new MaterialRequirement[]
		{
			new MaterialRequirement(ItemType.QualitySteel, 10),
			new MaterialRequirement(ItemType.QualityLeather, 4),
			new MaterialRequirement(ItemType.Titanium, 4),
			new MaterialRequirement(ItemType.AcidTank, 2)
		};
		public override int NameLocID
		{
			get
			{
				return 1821;
			}
		}
		public override int DescriptionLocID
		{
			get
			{
				return 1822;
			}
		}
		public override float RawDamage
		{
			get
			{
				return 500f;
			}
		}
		/// <summary>
		/// Added to RawDamage for DPS, so at SpeedRatio 0.3 the DPS is 500 + 420 = 920.
		/// </summary>
		public override float ELMDamage
		{
			get
			{
				return 420f;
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
				return 0;
			}
		}
		public override MaterialRequirement[] MaterialsNeeded
		{
			get
			{
				return AntiTankKnife.m_mats;
			}
		}
	}
}

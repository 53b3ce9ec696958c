/*
 * Knife item data tied to two IAP entries, with a thick-attack sound, 800 raw damage, no elemental
 * damage, its own animation and a four-material cost.
 */
using Paris.AnimationData;

namespace Paris.Game.Data
{
	public class FlinthookKnife : KnifeInfo
	{
		public override SndID Sound { get { return SndID.KnifeAttackThick; } }
		public override IAP[] IAPRequirement { get { return m_iapRequirements; } }
		public override int NameLocID { get { return 3887; } }
		public override int DescriptionLocID { get { return 3888; } }
		public override float SpeedRatio { get { return 1; } }
		public override bool ResetOnStart { get { return true; } }
		public override float RawDamage { get { return 800; } }
		public override float ELMDamage { get { return 0; } }
		public override ElementalType ElmType { get { return ElementalType.Count; } }
		public override int KnifeAnim { get { return (int)KnivesAnimList.Flinthookanchor; } }

		public override MaterialRequirement[] MaterialsNeeded { get { return m_mats; } }

		/// <summary>
		/// Static array returned as-is by IAPRequirement; how its two entries combine is decided by
		/// whoever reads it.
		/// </summary>
		private static readonly IAP[] m_iapRequirements = new[] {
			IAP.FlinthookDLC,
			IAP.FlinthookGame
		};

		/// <summary>
		/// Static and shared by every instance, so MaterialsNeeded hands out the same array each
		/// time and a caller changing an entry changes it for all.
		/// </summary>
		private static readonly MaterialRequirement[] m_mats = new MaterialRequirement[]
		{
			new MaterialRequirement( Game.Data.ItemType.Titanium, 15 ),
			new MaterialRequirement( Game.Data.ItemType.QualityBrass, 5 ),
			new MaterialRequirement( Game.Data.ItemType.QualityWood, 4 ),
			new MaterialRequirement( Game.Data.ItemType.Diamond, 2 )
		};
	}
}

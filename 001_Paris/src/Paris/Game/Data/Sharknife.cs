/*
 * Knife item data with a thick-attack sound, 900 raw plus 300 electrical damage, its own animation
 * and a four-material cost.
 */
using Paris.AnimationData;

namespace Paris.Game.Data
{
	// Sharknife
	public class Sharknife : KnifeInfo
	{
		public override SndID Sound { get { return SndID.KnifeAttackThick; } }
		public override int NameLocID { get { return 1965; } }
		public override int DescriptionLocID { get { return 1966; } }
		public override float RawDamage { get { return 900; } }
		public override float ELMDamage { get { return 300; } }
		public override ElementalType ElmType { get { return ElementalType.Electrical; } }
		public override int KnifeAnim { get { return (int)KnivesAnimList.Sharknife; } }

		public override MaterialRequirement[] MaterialsNeeded { get { return m_mats; } }

		/// <summary>
		/// Static and shared by every instance, so MaterialsNeeded returns this same array and a
		/// caller changing it affects every Sharknife.
		/// </summary>
		private static readonly MaterialRequirement[] m_mats = new MaterialRequirement[]
		{
			new MaterialRequirement( Game.Data.ItemType.QualitySteel, 12 ),
			new MaterialRequirement( Game.Data.ItemType.QualityCopper, 8 ),
			new MaterialRequirement( Game.Data.ItemType.QualityPolymer, 6 ),
			new MaterialRequirement( Game.Data.ItemType.ElectronTank, 2 )
		};
	}
}

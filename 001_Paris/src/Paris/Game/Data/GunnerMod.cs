/*
 * Declares the gunner mod recipe: four materials, two skills granted together, one side effect and
 * the rank needed. ModInfo derives weight and price from that rank.
 */
using Paris.Engine.System.Localisation;

namespace Paris.Game.Data {
	public class GunnerMod : ModInfo {
		private static readonly MaterialRequirement[] m_mats = { new MaterialRequirement( ItemType.Lead, 10 ), new MaterialRequirement( ItemType.Silicon, 2 ), new MaterialRequirement( ItemType.Lithium, 2 ), new MaterialRequirement( ItemType.RustyBolt, 2 ) };
		/// <summary>
		/// Both effects are granted when the mod applies, in this order.
		/// </summary>
		private static readonly ModFX[] m_skills = { ModFX.BonusBullet, ModFX.DoubleBullet };
		private static readonly ModFX[] m_sideEffects = { ModFX.ElementalDown };

		public override int NameLocID { get { return (int)LocID.itmModGunner; } }
		public override int DescriptionLocID { get { return (int)LocID.itmModGunnerDesc; } }
		public override MaterialRequirement[] MaterialsNeeded { get { return m_mats; } }
		public override ModFX[] Skills { get { return m_skills; } }
		public override ModFX[] SideEffects { get { return m_sideEffects; } }
		public override Ranks RequiredRank { get { return Ranks.Corporal; } }
	}
}

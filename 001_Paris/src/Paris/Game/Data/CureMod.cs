/*
 * Declares the cure mod recipe: four materials, one skill, one side effect and the rank needed,
 * which ModInfo uses to compute weight, price and sell price.
 */
using Paris.Engine.System.Localisation;

namespace Paris.Game.Data {
	public class CureMod : ModInfo {
		private static readonly MaterialRequirement[] m_mats = { new MaterialRequirement( ItemType.Amber, 6 ), new MaterialRequirement( ItemType.Fabric, 4 ), new MaterialRequirement( ItemType.Silicon, 2 ), new MaterialRequirement( ItemType.RustyBolt, 2 ) };
		private static readonly ModFX[] m_skills = { ModFX.HealthRegen };
		private static readonly ModFX[] m_sideEffects = { ModFX.AttackDown };

		public override int NameLocID { get { return (int)LocID.itmModCure; } }
		public override int DescriptionLocID { get { return (int)LocID.itmModCureDesc; } }
		public override MaterialRequirement[] MaterialsNeeded { get { return m_mats; } }
		public override ModFX[] Skills { get { return m_skills; } }
		public override ModFX[] SideEffects { get { return m_sideEffects; } }
		/// <summary>
		/// A higher rank raises the inherited Price and lowers the inherited Weight.
		/// </summary>
		public override Ranks RequiredRank { get { return Ranks.Corporal; } }
	}
}

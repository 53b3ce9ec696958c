/*
 * Declares the micro computer mod recipe: four materials, two skills, no side effects and the rank
 * needed, from which ModInfo derives weight and price.
 */
using Paris.Engine.System.Localisation;

namespace Paris.Game.Data {
	public class MicroComputerMod : ModInfo {
		private static readonly MaterialRequirement[] m_mats = { new MaterialRequirement( ItemType.Glass, 6 ), new MaterialRequirement( ItemType.Silicon, 2 ), new MaterialRequirement( ItemType.Lithium, 2 ), new MaterialRequirement( ItemType.RustyBolt, 2 ) };
		private static readonly ModFX[] m_skills = { ModFX.Analyzer, ModFX.Tracker };
		/// <summary>
		/// An empty array, not null, so side-effect loops simply run zero times.
		/// </summary>
		private static readonly ModFX[] m_sideEffects = { };

		public override int NameLocID { get { return (int)LocID.itmModMicroComputer; } }
		public override int DescriptionLocID { get { return (int)LocID.itmModMicroComputerDesc; } }
		public override MaterialRequirement[] MaterialsNeeded { get { return m_mats; } }
		public override ModFX[] Skills { get { return m_skills; } }
		public override ModFX[] SideEffects { get { return m_sideEffects; } }
		public override Ranks RequiredRank { get { return Ranks.Corporal; } }
	}
}

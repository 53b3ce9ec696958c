/*
 * Declares the base turtle shell mod recipe: materials, one skill, one side effect and the
 * required rank that ModInfo uses for weight and price. TurtleShellPlusMod extends it.
 */
using Paris.Engine.System.Localisation;

namespace Paris.Game.Data {
	public class TurtleShellMod : ModInfo {
		private static readonly MaterialRequirement[] m_mats = { new MaterialRequirement( ItemType.Ceramic, 5 ), new MaterialRequirement( ItemType.QualityLead, 2 ), new MaterialRequirement( ItemType.Silicon, 2 ), new MaterialRequirement( ItemType.DoomsdayPlate, 1 ) };
		private static readonly ModFX[] m_skills = { ModFX.DefenseUp };
		private static readonly ModFX[] m_sideEffects = { ModFX.Clumsy };

		public override int NameLocID { get { return (int)LocID.itmModTurtleShell; } }
		public override int DescriptionLocID { get { return (int)LocID.itmModTurtleShellDescription; } }
		public override MaterialRequirement[] MaterialsNeeded { get { return m_mats; } }
		public override ModFX[] Skills { get { return m_skills; } }
		public override ModFX[] SideEffects { get { return m_sideEffects; } }
		/// <summary>
		/// Feeds the inherited Weight and Price formulas for this class only, because the Plus
		/// variant overrides both rank and weight.
		/// </summary>
		public override Ranks RequiredRank { get { return Ranks.Captain; } }
	}
}

/*
 * Declares the base firefighter mod recipe: materials, one skill, one side effect and the required
 * rank. FirefighterPlusMod extends this class and inherits its skill.
 */
using Paris.Engine.System.Localisation;

namespace Paris.Game.Data {
	public class FirefighterMod : ModInfo {
		private static readonly MaterialRequirement[] m_mats = { new MaterialRequirement( ItemType.Aramid, 6 ), new MaterialRequirement( ItemType.Nitrogen, 2 ), new MaterialRequirement( ItemType.Silicon, 2 ), new MaterialRequirement( ItemType.RustySpring, 2 ) };
		private static readonly ModFX[] m_skills = { ModFX.Fireproof };
		private static readonly ModFX[] m_sideEffects = { ModFX.Chilly };

		public override int NameLocID { get { return (int)LocID.itmModFirefighter; } }
		public override int DescriptionLocID { get { return (int)LocID.itmModFirefighterDescription; } }
		public override MaterialRequirement[] MaterialsNeeded { get { return m_mats; } }
		public override ModFX[] Skills { get { return m_skills; } }
		public override ModFX[] SideEffects { get { return m_sideEffects; } }
		/// <summary>
		/// FirefighterPlusMod overrides this rank with its own, while reusing this class's name and
		/// skills.
		/// </summary>
		public override Ranks RequiredRank { get { return Ranks.Sergeant; } }
	}
}

/*
 * Declares the fellowship mod recipe: four materials, one skill, one side effect and a required
 * rank, with weight and price derived in ModInfo.
 */
using Paris.Engine.System.Localisation;

namespace Paris.Game.Data {
	public class FellowshipMod : ModInfo {
		private static readonly MaterialRequirement[] m_mats = { new MaterialRequirement( ItemType.Galena, 6 ), new MaterialRequirement( ItemType.Silicon, 2 ), new MaterialRequirement( ItemType.RustySpring, 2 ), new MaterialRequirement( ItemType.IronMuzzle, 1 ) };
		private static readonly ModFX[] m_skills = { ModFX.Generous };
		private static readonly ModFX[] m_sideEffects = { ModFX.Coward };

		public override int NameLocID { get { return (int)LocID.itmModFellowship; } }
		public override int DescriptionLocID { get { return (int)LocID.itmModFellowshipDesc; } }
		public override MaterialRequirement[] MaterialsNeeded { get { return m_mats; } }
		public override ModFX[] Skills { get { return m_skills; } }
		public override ModFX[] SideEffects { get { return m_sideEffects; } }
		/// <summary>
		/// Sets the rank that ModInfo's Weight, Price and SellPrice formulas read, so it controls
		/// those values too.
		/// </summary>
		public override Ranks RequiredRank { get { return Ranks.Sergeant; } }
	}
}

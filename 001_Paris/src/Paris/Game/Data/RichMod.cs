/*
 * Declares the rich mod recipe: four material requirements, one skill, one side effect and the
 * required rank, with weight and price derived in ModInfo.
 */
using Paris.Engine.System.Localisation;

namespace Paris.Game.Data {
	public class RichMod : ModInfo {
		private static readonly MaterialRequirement[] m_mats = { new MaterialRequirement( ItemType.Copper, 6 ), new MaterialRequirement( ItemType.Amber, 4 ), new MaterialRequirement( ItemType.Silicon, 2 ), new MaterialRequirement( ItemType.Lithium, 2 ) };
		private static readonly ModFX[] m_skills = { ModFX.Moneymaker };
		private static readonly ModFX[] m_sideEffects = { ModFX.Jinx };

		public override int NameLocID { get { return (int)LocID.itmModRich; } }
		public override int DescriptionLocID { get { return (int)LocID.itmModRichDesc; } }
		public override MaterialRequirement[] MaterialsNeeded { get { return m_mats; } }
		public override ModFX[] Skills { get { return m_skills; } }
		public override ModFX[] SideEffects { get { return m_sideEffects; } }
		/// <summary>
		/// The rank value feeds ModInfo's Price formula, (rank + 1) × (100 + rank × 25) minus 0.05.
		/// </summary>
		public override Ranks RequiredRank { get { return Ranks.Private; } }
	}
}

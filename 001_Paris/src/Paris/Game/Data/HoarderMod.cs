/*
 * Declares the hoarder mod recipe: four material requirements, one skill, one side effect and a
 * required rank that ModInfo turns into weight and price.
 */
using Paris.Engine.System.Localisation;

namespace Paris.Game.Data {
	public class HoarderMod : ModInfo {
		private static readonly MaterialRequirement[] m_mats = { new MaterialRequirement( ItemType.Aluminum, 4 ), new MaterialRequirement( ItemType.Lead, 4 ), new MaterialRequirement( ItemType.Silicon, 2 ), new MaterialRequirement( ItemType.Lithium, 2 ) };
		private static readonly ModFX[] m_skills = { ModFX.Gatherer };
		/// <summary>
		/// Arrays are static and returned by reference, so one shared instance serves every caller.
		/// </summary>
		private static readonly ModFX[] m_sideEffects = { ModFX.Jinx };

		public override int NameLocID { get { return (int)LocID.itmModHoarder; } }
		public override int DescriptionLocID { get { return (int)LocID.itmModHoarderDesc; } }
		public override MaterialRequirement[] MaterialsNeeded { get { return m_mats; } }
		public override ModFX[] Skills { get { return m_skills; } }
		public override ModFX[] SideEffects { get { return m_sideEffects; } }
		public override Ranks RequiredRank { get { return Ranks.Recruit; } }
	}
}

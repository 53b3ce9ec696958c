/*
 * Declares the paratrooper mod recipe: four materials, one skill, no side effects and the required
 * rank. Unlike most mods, it also fixes its own weight.
 */
using Paris.Engine.System.Localisation;

namespace Paris.Game.Data {
	public class ParatrooperMod : ModInfo {
		private static readonly MaterialRequirement[] m_mats = { new MaterialRequirement( ItemType.Leather, 2 ), new MaterialRequirement( ItemType.Fabric, 2 ), new MaterialRequirement( ItemType.Silicon, 2 ), new MaterialRequirement( ItemType.Feather, 2 ) };
		private static readonly ModFX[] m_skills = { ModFX.Parachute };
		private static readonly ModFX[] m_sideEffects = { };

		public override int NameLocID { get { return (int)LocID.itmModParatrooper; } }
		public override int DescriptionLocID { get { return (int)LocID.itmModParatrooperDescription; } }
		/// <summary>
		/// A fixed weight replaces ModInfo's rank-based formula, so changing RequiredRank no longer
		/// affects weight, though it still affects price.
		/// </summary>
		public override float Weight { get { return 1.2f; } }
		public override MaterialRequirement[] MaterialsNeeded { get { return m_mats; } }
		public override ModFX[] Skills { get { return m_skills; } }
		public override ModFX[] SideEffects { get { return m_sideEffects; } }
		public override Ranks RequiredRank { get { return Ranks.Recruit; } }
	}
}

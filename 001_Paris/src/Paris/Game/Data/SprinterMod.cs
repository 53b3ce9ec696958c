/*
 * Declares the base sprinter mod recipe: materials, one skill, one side effect, the required rank
 * and a fixed weight. SprinterPlusMod extends it.
 */
using Paris.Engine.System.Localisation;

namespace Paris.Game.Data {
	public class SprinterMod : ModInfo {
		private static readonly MaterialRequirement[] m_mats = { new MaterialRequirement( ItemType.Fabric, 6 ), new MaterialRequirement( ItemType.Leather, 2 ), new MaterialRequirement( ItemType.Silicon, 2 ), new MaterialRequirement( ItemType.Lithium, 1 ) };
		private static readonly ModFX[] m_skills = { ModFX.SpeedUp };
		private static readonly ModFX[] m_sideEffects = { ModFX.DefenseDown };

		public override int NameLocID { get { return (int)LocID.itmModSprinter; } }
		public override int DescriptionLocID { get { return (int)LocID.itmModSprinterDesc; } }
		/// <summary>
		/// A fixed weight overrides ModInfo's rank formula, and SprinterPlusMod inherits this
		/// override.
		/// </summary>
		public override float Weight { get { return 0.5f; } }
		public override MaterialRequirement[] MaterialsNeeded { get { return m_mats; } }
		public override ModFX[] Skills { get { return m_skills; } }
		public override ModFX[] SideEffects { get { return m_sideEffects; } }
		public override Ranks RequiredRank { get { return Ranks.Private; } }
	}
}

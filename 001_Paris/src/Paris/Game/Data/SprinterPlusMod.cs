/*
 * Upgraded sprinter mod: it inherits the name and skill, gets a "+" suffix, and uses its own
 * recipe, description and rank with no side effects.
 */
using Paris.Engine.System.Localisation;

namespace Paris.Game.Data {
	public class SprinterPlusMod : SprinterMod {
		private static readonly MaterialRequirement[] m_mats = { new MaterialRequirement( ItemType.QualityFabric, 6 ), new MaterialRequirement( ItemType.Leather, 2 ), new MaterialRequirement( ItemType.Silicon, 2 ), new MaterialRequirement( ItemType.RegularSpring, 2 ) };

		public override int DescriptionLocID { get { return (int)LocID.itmModSprinterPlusDesc; } }
		/// <summary>
		/// Repeats SprinterMod's 0.5, so the value would be the same without this override.
		/// </summary>
		public override float Weight { get { return 0.5f; } }
		public override MaterialRequirement[] MaterialsNeeded { get { return m_mats; } }
		public override ModFX[] SideEffects { get { return ModInfo.msEmpty; } }
		public override Ranks RequiredRank { get { return Ranks.Major; } }
	}
}

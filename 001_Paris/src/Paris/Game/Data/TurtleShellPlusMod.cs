/*
 * Upgraded turtle shell mod: it keeps the base name and skill with a "+" suffix, and replaces the
 * recipe, description and rank while removing the side effect.
 */
using Paris.Engine.System.Localisation;

namespace Paris.Game.Data {
	public class TurtleShellPlusMod : TurtleShellMod {
		private static readonly MaterialRequirement[] m_mats = { new MaterialRequirement( ItemType.Ceramic, 5 ), new MaterialRequirement( ItemType.QualityPin, 2 ), new MaterialRequirement( ItemType.Silicon, 2 ), new MaterialRequirement( ItemType.TurtleShell, 1 ) };

		public override int DescriptionLocID { get { return (int)LocID.itmModTurtleShellPlusDescription; } }
		public override MaterialRequirement[] MaterialsNeeded { get { return m_mats; } }
		public override ModFX[] SideEffects { get { return ModInfo.msEmpty; } }
		public override Ranks RequiredRank { get { return Ranks.LieutenantColonel; } }

		/// <summary>
		/// A fixed weight, so the higher rank does not lower the weight the way ModInfo's formula
		/// would.
		/// </summary>
		public override float Weight { get { return 1.7f; } }
	}
}

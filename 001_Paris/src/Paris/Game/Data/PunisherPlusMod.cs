/*
 * Upgraded punisher mod: it keeps the base name and skill, gets a "+" suffix through ModInfo.Name,
 * and replaces the recipe, description and rank while dropping the side effect.
 */
using Paris.Engine.System.Localisation;

namespace Paris.Game.Data {
	public class PunisherPlusMod : PunisherMod {
		private static readonly MaterialRequirement[] m_mats = { new MaterialRequirement( ItemType.Silicon, 4 ), new MaterialRequirement( ItemType.QualityPin, 2 ), new MaterialRequirement( ItemType.TitanCrankshaft, 2 ), new MaterialRequirement( ItemType.ElectronTank, 1 ) };

		public override int DescriptionLocID { get { return (int)LocID.itmModPunisherPlusDesc; } }
		public override MaterialRequirement[] MaterialsNeeded { get { return m_mats; } }
		/// <summary>
		/// Shared empty array, so the upgrade removes the side effect.
		/// </summary>
		public override ModFX[] SideEffects { get { return ModInfo.msEmpty; } }
		public override Ranks RequiredRank { get { return Ranks.LieutenantColonel; } }
	}
}

/*
 * Declares the base punisher mod recipe: materials, one skill, one side effect and the required
 * rank. PunisherPlusMod extends this class and inherits its name and skill.
 */
using Paris.Engine.System.Localisation;

namespace Paris.Game.Data {
	public class PunisherMod : ModInfo {
		private static readonly MaterialRequirement[] m_mats = { new MaterialRequirement( ItemType.Silicon, 4 ), new MaterialRequirement( ItemType.RegularBolt, 2 ), new MaterialRequirement( ItemType.TitanCrankshaft, 1 ), new MaterialRequirement( ItemType.FuelCell, 1 ) };
		private static readonly ModFX[] m_skills = { ModFX.AttackUp };
		private static readonly ModFX[] m_sideEffects = { ModFX.Hunger };

		public override int NameLocID { get { return (int)LocID.itmModPunisher; } }
		public override int DescriptionLocID { get { return (int)LocID.itmModPunisherDesc; } }
		public override MaterialRequirement[] MaterialsNeeded { get { return m_mats; } }
		public override ModFX[] Skills { get { return m_skills; } }
		public override ModFX[] SideEffects { get { return m_sideEffects; } }
		/// <summary>
		/// Drives the inherited weight and price. The Plus variant overrides it with its own rank.
		/// </summary>
		public override Ranks RequiredRank { get { return Ranks.Captain; } }
	}
}

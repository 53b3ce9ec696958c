/*
 * Declares the speed loader mod recipe: four materials, one skill, one side effect and the rank
 * needed, from which ModInfo derives weight and price.
 */
using Paris.Engine.System.Localisation;

namespace Paris.Game.Data {
	public class SpeedLoaderMod : ModInfo {
		private static readonly MaterialRequirement[] m_mats = { new MaterialRequirement( ItemType.Rubber, 6 ), new MaterialRequirement( ItemType.Silicon, 2 ), new MaterialRequirement( ItemType.RustyBolt, 2 ), new MaterialRequirement( ItemType.RoboticClaw, 1 ) };
		private static readonly ModFX[] m_skills = { ModFX.FastReload };
		/// <summary>
		/// Applies together with the skill, since both arrays describe the same mod.
		/// </summary>
		private static readonly ModFX[] m_sideEffects = { ModFX.TriggerLazy };

		public override int NameLocID { get { return (int)LocID.itmModSpeedloader; } }
		public override int DescriptionLocID { get { return (int)LocID.itmModSpeedloaderDesc; } }
		public override MaterialRequirement[] MaterialsNeeded { get { return m_mats; } }
		public override ModFX[] Skills { get { return m_skills; } }
		public override ModFX[] SideEffects { get { return m_sideEffects; } }
		public override Ranks RequiredRank { get { return Ranks.Corporal; } }
	}
}

/*
 * Declares the base heater mod recipe: materials, one skill, one side effect and the required
 * rank. HeaterPlusMod extends it and inherits the name and skill.
 */
using Paris.Engine.System.Localisation;

namespace Paris.Game.Data {
	public class HeaterMod : ModInfo {
		private static readonly MaterialRequirement[] m_mats = { new MaterialRequirement( ItemType.Pelt, 6 ), new MaterialRequirement( ItemType.Leather, 3 ), new MaterialRequirement( ItemType.Feather, 2 ), new MaterialRequirement( ItemType.GunIgniter, 1 ) };
		private static readonly ModFX[] m_skills = { ModFX.Antifreeze };
		private static readonly ModFX[] m_sideEffects = { ModFX.Flammable };

		public override int NameLocID { get { return (int)LocID.itmModHeater; } }
		public override int DescriptionLocID { get { return (int)LocID.itmModHeaterDesc; } }
		public override MaterialRequirement[] MaterialsNeeded { get { return m_mats; } }
		public override ModFX[] Skills { get { return m_skills; } }
		public override ModFX[] SideEffects { get { return m_sideEffects; } }
		/// <summary>
		/// Read by ModInfo to compute weight and both prices.
		/// </summary>
		public override Ranks RequiredRank { get { return Ranks.Sergeant; } }
	}
}

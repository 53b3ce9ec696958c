/*
 * Declares the resistor mod recipe: four materials, one skill, one side effect and a required
 * rank, which ModInfo turns into weight, price and sell price.
 */
using Paris.Engine.System.Localisation;

namespace Paris.Game.Data {
	public class ResistorMod : ModInfo {
		private static readonly MaterialRequirement[] m_mats = { new MaterialRequirement( ItemType.Aramid, 6 ), new MaterialRequirement( ItemType.Rubber, 3 ), new MaterialRequirement( ItemType.Silicon, 2 ), new MaterialRequirement( ItemType.TitanPlate, 1 ) };
		private static readonly ModFX[] m_skills = { ModFX.Electrician };
		/// <summary>
		/// Static and shared, so every instance returns the same array reference.
		/// </summary>
		private static readonly ModFX[] m_sideEffects = { ModFX.Heartburn };

		public override int NameLocID { get { return (int)LocID.itmModResistor; } }
		public override int DescriptionLocID { get { return (int)LocID.itmModResistorDesc; } }
		public override MaterialRequirement[] MaterialsNeeded { get { return m_mats; } }
		public override ModFX[] Skills { get { return m_skills; } }
		public override ModFX[] SideEffects { get { return m_sideEffects; } }
		public override Ranks RequiredRank { get { return Ranks.Sergeant; } }
	}
}

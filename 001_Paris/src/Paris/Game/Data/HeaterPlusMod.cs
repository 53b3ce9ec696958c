/*
 * Upgraded heater mod: it keeps the base name and skill, gains a "+" via ModInfo.Name, and
 * replaces the recipe, description and rank while dropping the side effect.
 */
using Paris.Engine.System.Localisation;

namespace Paris.Game.Data {
	public class HeaterPlusMod : HeaterMod {
		private static readonly MaterialRequirement[] m_mats = { new MaterialRequirement( ItemType.ScarletPelt, 4 ), new MaterialRequirement( ItemType.Titanium, 3 ), new MaterialRequirement( ItemType.Silicon, 2 ), new MaterialRequirement( ItemType.Afterburner, 1 ) };

		public override int DescriptionLocID { get { return (int)LocID.itmModHeaterPlusDesc; } }
		public override MaterialRequirement[] MaterialsNeeded { get { return m_mats; } }
		/// <summary>
		/// Shared empty array, so the upgrade has no side effect.
		/// </summary>
		public override ModFX[] SideEffects { get { return ModInfo.msEmpty; } }
		public override Ranks RequiredRank { get { return Ranks.Major; } }
	}
}

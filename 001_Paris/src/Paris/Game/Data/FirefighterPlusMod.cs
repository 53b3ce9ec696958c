/*
 * Upgraded firefighter mod: it inherits the name and skill, so ModInfo appends "+" to the name,
 * and it swaps in its own recipe, description, empty side effects and a higher rank.
 */
using Paris.Engine.System.Localisation;

namespace Paris.Game.Data {
	public class FirefighterPlusMod : FirefighterMod {
		private static readonly MaterialRequirement[] m_mats = { new MaterialRequirement( ItemType.Aramid, 8 ), new MaterialRequirement( ItemType.Silicon, 2 ), new MaterialRequirement( ItemType.RegularSpring, 2 ), new MaterialRequirement( ItemType.SapphireCore, 1 ) };

		public override int DescriptionLocID { get { return (int)LocID.itmModFirefighterPlusDescription; } }
		public override MaterialRequirement[] MaterialsNeeded { get { return m_mats; } }
		/// <summary>
		/// Returns the shared empty array, which removes the base mod's side effect.
		/// </summary>
		public override ModFX[] SideEffects { get { return ModInfo.msEmpty; } }
		public override Ranks RequiredRank { get { return Ranks.Major; } }
	}
}

/*
 * Declares the eagle eye mod recipe as shared static arrays of materials, skill and side effect,
 * plus the required rank that drives ModInfo's weight and price.
 */
using Paris.Engine.System.Localisation;

namespace Paris.Game.Data {
	public class EagleEyeMod : ModInfo {
		/// <summary>
		/// The recipe array is shared across all instances and returned by reference, so treat it
		/// as read-only.
		/// </summary>
		private static readonly MaterialRequirement[] m_mats = { new MaterialRequirement( ItemType.Glass, 6 ), new MaterialRequirement( ItemType.Silicon, 2 ), new MaterialRequirement( ItemType.Lithium, 2 ), new MaterialRequirement( ItemType.RegularBolt, 2 ) };
		private static readonly ModFX[] m_skills = { ModFX.LethalWeapon };
		private static readonly ModFX[] m_sideEffects = { ModFX.DefenseDown };

		public override int NameLocID { get { return (int)LocID.itmModEagleEye; } }
		public override int DescriptionLocID { get { return (int)LocID.itmModEagleEyeDescription; } }
		public override MaterialRequirement[] MaterialsNeeded { get { return m_mats; } }
		public override ModFX[] Skills { get { return m_skills; } }
		public override ModFX[] SideEffects { get { return m_sideEffects; } }
		public override Ranks RequiredRank { get { return Ranks.Captain; } }
	}
}

/*
 * Declares the lucky penny mod recipe, one skill, one side effect and the required rank. ModInfo
 * computes weight and price from that rank.
 */
using Paris.Engine.System.Localisation;

namespace Paris.Game.Data {
	public class LuckyPennyMod : ModInfo {
		/// <summary>
		/// Three requirements instead of four, so consumers must read the array length rather than
		/// assume a fixed count.
		/// </summary>
		private static readonly MaterialRequirement[] m_mats = { new MaterialRequirement( ItemType.Silicon, 2 ), new MaterialRequirement( ItemType.Lithium, 2 ), new MaterialRequirement( ItemType.Copper, 10 ) };
		private static readonly ModFX[] m_skills = { ModFX.Lucky };
		private static readonly ModFX[] m_sideEffects = { ModFX.Poor };

		public override int NameLocID { get { return (int)LocID.itmModLuckyPenny; } }
		public override int DescriptionLocID { get { return (int)LocID.itmModLuckyPennyDescription; } }
		public override MaterialRequirement[] MaterialsNeeded { get { return m_mats; } }
		public override ModFX[] Skills { get { return m_skills; } }
		public override ModFX[] SideEffects { get { return m_sideEffects; } }
		public override Ranks RequiredRank { get { return Ranks.Recruit; } }
	}
}

/*
 * Declares the chef mod recipe as static data: four material requirements, one skill, no side
 * effect and a required rank, from which ModInfo derives weight and price.
 */
using Paris.Engine.System.Localisation;

namespace Paris.Game.Data {
	public class ChefMod : ModInfo {
		private static readonly MaterialRequirement[] m_mats = { new MaterialRequirement( ItemType.Bone, 5 ), new MaterialRequirement( ItemType.SmallMeat, 2 ), new MaterialRequirement( ItemType.Silicon, 2 ), new MaterialRequirement( ItemType.Lithium, 1 ) };
		private static readonly ModFX[] m_skills = { ModFX.Gourmet };
		/// <summary>
		/// An empty array rather than null, so code that loops over side effects needs no null
		/// check.
		/// </summary>
		private static readonly ModFX[] m_sideEffects = { };

		public override int NameLocID { get { return (int)LocID.itmModChef; } }
		public override int DescriptionLocID { get { return (int)LocID.itmModChefDesc; } }
		public override MaterialRequirement[] MaterialsNeeded { get { return m_mats; } }
		public override ModFX[] Skills { get { return m_skills; } }
		public override ModFX[] SideEffects { get { return m_sideEffects; } }
		public override Ranks RequiredRank { get { return Ranks.Recruit; } }
	}
}

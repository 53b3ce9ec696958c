/*
 * Defines the antidote mod and its upgraded variant as fixed recipe data: materials, granted
 * skill, side effect and required rank. ModInfo turns these into the weight, price and displayed
 * name.
 */
using Paris.Engine.System.Localisation;

namespace Paris.Game.Data {
	public class AntidoteMod : ModInfo {
		/// <summary>
		/// These static arrays are returned by reference, so every instance hands out the same
		/// array and callers should only read them.
		/// </summary>
		private static readonly MaterialRequirement[] m_mats = { new MaterialRequirement( ItemType.Papaya, 4 ), new MaterialRequirement( ItemType.DragonFruit, 4 ), new MaterialRequirement( ItemType.Silicon, 2 ), new MaterialRequirement( ItemType.RustySpring, 2 ) };
		private static readonly ModFX[] m_skills = { ModFX.Antiacid };
		private static readonly ModFX[] m_sideEffects = { ModFX.LightningRod };

		public override int NameLocID { get { return (int)LocID.itmModAntidote; } }
		public override int DescriptionLocID { get { return (int)LocID.itmModAntidoteDesc; } }
		public override MaterialRequirement[] MaterialsNeeded { get { return m_mats; } }
		public override ModFX[] Skills { get { return m_skills; } }
		public override ModFX[] SideEffects { get { return m_sideEffects; } }
		/// <summary>
		/// RequiredRank feeds ModInfo's Weight, Price and SellPrice formulas, so changing it
		/// changes those values too.
		/// </summary>
		public override Ranks RequiredRank { get { return Ranks.Sergeant; } }
	}

	/// <summary>
	/// Inherits NameLocID and Skills, so it keeps the same name, grants the same skill, and gets a
	/// trailing "+" because its class name contains Plus.
	/// </summary>
	public class AntidotePlusMod : AntidoteMod {
		private static readonly MaterialRequirement[] m_mats = { new MaterialRequirement( ItemType.DragonFruit, 8 ), new MaterialRequirement( ItemType.Silicon, 2 ), new MaterialRequirement( ItemType.RegularSpring, 2 ), new MaterialRequirement( ItemType.BurningBlood, 1 ) };

		public override int DescriptionLocID { get { return (int)LocID.itmModAntidotePlusDesc; } }
		public override MaterialRequirement[] MaterialsNeeded { get { return m_mats; } }
		/// <summary>
		/// Drops the side effect by returning the shared empty array from ModInfo.
		/// </summary>
		public override ModFX[] SideEffects { get { return ModInfo.msEmpty; } }
		public override Ranks RequiredRank { get { return Ranks.Major; } }
	}
}

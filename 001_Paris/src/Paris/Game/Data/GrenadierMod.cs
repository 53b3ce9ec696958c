/*
 * Describes a mod that grants GrenadeBoost and costs Phosphorus, Polymer, Silicon and pins. It has
 * no side effects, requires Lieutenant rank and uses localisation IDs 1558 and 1559. The values
 * are static and shared by all instances.
 */
namespace Paris.Game.Data
{
    public class GrenadierMod : ModInfo
    { 
        /// <summary>
        /// The getters hand out these shared arrays directly, so callers must not modify them.
        /// </summary>
        private static readonly ModFX[] m_skills = new ModFX[] { ModFX.GrenadeBoost };
        private static readonly MaterialRequirement[] m_mats = new MaterialRequirement[] {
            new MaterialRequirement(ItemType.Phosphorus,  6),
            new MaterialRequirement(ItemType.Polymer,     6),
            new MaterialRequirement(ItemType.Silicon,     2),
            new MaterialRequirement(ItemType.RegularPin,  2) };
        /// <summary>
        /// This empty array belongs to this class and is not ModInfo.msEmpty. It still gives
        /// SideEffects a zero-length result rather than null.
        /// </summary>
        private static readonly ModFX[] m_sideEffects = new ModFX[] { };

        #region Inherited Members
        public override int NameLocID
        {
            get { return 1558; }
        }

        public override int DescriptionLocID
        {
            get { return 1559; }
        }

        public override MaterialRequirement[] MaterialsNeeded
        {
            get { return m_mats; }
        }

        public override ModFX[] Skills
        {
            get { return m_skills; }
        }

        public override ModFX[] SideEffects
        {
            get { return m_sideEffects; }
        }

        public override Ranks RequiredRank
        {
            get { return Ranks.Lieutenant; }
        }
        #endregion
    }
}

/*
 * Describes a mod that grants EquipLeadShot and costs polymer, IronMuzzle, springs and a
 * QuantumChip. It brings the TriggerLazy and TinyClip side effects, requires General rank and uses
 * localisation IDs 1600 and 1601. Every property returns fixed shared data.
 */
namespace Paris.Game.Data
{
    public class ShotShellsMod : ModInfo
    { 
        /// <summary>
        /// All instances share these static arrays, and the getters pass them out without copying,
        /// so they must be treated as read-only.
        /// </summary>
        private static readonly ModFX[] m_skills = new ModFX[] { ModFX.EquipLeadShot };
        private static readonly MaterialRequirement[] m_mats = new MaterialRequirement[] {
            new MaterialRequirement(ItemType.QualityPolymer, 8),
            new MaterialRequirement(ItemType.IronMuzzle, 4),
            new MaterialRequirement(ItemType.QualitySpring, 2),
            new MaterialRequirement(ItemType.QuantumChip, 1) };
        private static readonly ModFX[] m_sideEffects = new ModFX[] { ModFX.TriggerLazy, ModFX.TinyClip };

        #region Inherited Members
        public override int NameLocID
        {
            get { return 1600; }
        }

        public override int DescriptionLocID
        {
            get { return 1601; }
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
            get { return Ranks.General; }
        }
        #endregion
    }
}

/*
 * Describes a mod that grants EquipPierce and costs Adamantite, springs, a QuantumChip and an
 * IncisorThorn. It brings the TriggerLazy and TinyClip side effects, requires General rank and
 * uses localisation IDs 1586 and 1587. All data is fixed and shared.
 */
namespace Paris.Game.Data
{
    public class PierceAmmoMod : ModInfo
    { 
        /// <summary>
        /// The getters return these static arrays directly, so every instance and caller sees the
        /// same objects. They must not be modified.
        /// </summary>
        private static readonly ModFX[] m_skills = new ModFX[] { ModFX.EquipPierce };
        private static readonly MaterialRequirement[] m_mats = new MaterialRequirement[] {
            new MaterialRequirement(ItemType.Adamantite, 8),
            new MaterialRequirement(ItemType.QualitySpring, 2),
            new MaterialRequirement(ItemType.QuantumChip, 1),
            new MaterialRequirement(ItemType.IncisorThorn, 1) };
        private static readonly ModFX[] m_sideEffects = new ModFX[] { ModFX.TriggerLazy, ModFX.TinyClip };

        #region Inherited Members
        public override int NameLocID
        {
            get { return 1586; }
        }

        public override int DescriptionLocID
        {
            get { return 1587; }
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

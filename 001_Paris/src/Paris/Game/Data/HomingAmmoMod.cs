/*
 * Describes a mod that grants EquipHoming and costs Galena, bolts, silicon and a QuantumChip. It
 * brings the TinyClip and TriggerLazy side effects, requires Colonel rank and uses localisation
 * IDs 1572 and 1573. Each property returns a constant or a shared static array.
 */
namespace Paris.Game.Data
{
    public class HomingAmmoMod : ModInfo
    { 
        /// <summary>
        /// Every HomingAmmoMod shares these arrays, and the getters expose them as they are.
        /// Mutating one changes all instances.
        /// </summary>
        private static readonly ModFX[] m_skills = new ModFX[] { ModFX.EquipHoming };
        private static readonly MaterialRequirement[] m_mats = new MaterialRequirement[] {
            new MaterialRequirement(ItemType.Galena, 8),
            new MaterialRequirement(ItemType.QualityBolt, 2),
            new MaterialRequirement(ItemType.QualitySilicon, 2),
            new MaterialRequirement(ItemType.QuantumChip, 1) };
        private static readonly ModFX[] m_sideEffects = new ModFX[] { ModFX.TinyClip, ModFX.TriggerLazy };

        #region Inherited Members
        public override int NameLocID
        {
            get { return 1572; }
        }

        public override int DescriptionLocID
        {
            get { return 1573; }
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
            get { return Ranks.Colonel; }
        }
        #endregion
    }
}

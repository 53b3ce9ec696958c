/*
 * Describes a mod that grants EquipFragment and costs copper, bolts, silicon and a FusionCore. It
 * brings the TinyClip and TriggerLazy side effects, requires Colonel rank and uses localisation
 * IDs 1552 and 1553. All properties return constants or shared static arrays.
 */
namespace Paris.Game.Data
{
    public class FragmentAmmoMod : ModInfo
    { 
        /// <summary>
        /// These static arrays are shared by every FragmentAmmoMod instance and are returned
        /// directly by the getters. Treat them as read-only.
        /// </summary>
        private static readonly ModFX[] m_skills = new ModFX[] { ModFX.EquipFragment };
        private static readonly MaterialRequirement[] m_mats = new MaterialRequirement[] {
            new MaterialRequirement(ItemType.QualityCopper, 8),
            new MaterialRequirement(ItemType.QualityBolt, 2),
            new MaterialRequirement(ItemType.QualitySilicon, 2),
            new MaterialRequirement(ItemType.FusionCore, 1) };
        private static readonly ModFX[] m_sideEffects = new ModFX[] { ModFX.TinyClip, ModFX.TriggerLazy };

        #region Inherited Members
        public override int NameLocID
        {
            get { return 1552; }
        }

        public override int DescriptionLocID
        {
            get { return 1553; }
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

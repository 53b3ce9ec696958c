/*
 * Describes a mod that grants EquipLarge and costs 12 QualityLead, springs, a QuantumChip and a
 * TitaniumBone. It brings the TinyClip and TriggerLazy side effects, requires General rank and
 * uses localisation IDs 1576 and 1577. All values are static.
 */
namespace Paris.Game.Data
{
    public class LargeAmmoMod : ModInfo
    { 
        /// <summary>
        /// The overridden properties return these shared static arrays directly. Writing into a
        /// returned array would change the mod for every instance.
        /// </summary>
        private static readonly ModFX[] m_skills = new ModFX[] { ModFX.EquipLarge };
        private static readonly MaterialRequirement[] m_mats = new MaterialRequirement[] {
            new MaterialRequirement(ItemType.QualityLead, 12),
            new MaterialRequirement(ItemType.QualitySpring, 2),
            new MaterialRequirement(ItemType.QuantumChip, 1),
            new MaterialRequirement(ItemType.TitaniumBone, 1) };
        private static readonly ModFX[] m_sideEffects = new ModFX[] { ModFX.TinyClip, ModFX.TriggerLazy };

        #region Inherited Members
        public override int NameLocID
        {
            get { return 1576; }
        }

        public override int DescriptionLocID
        {
            get { return 1577; }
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

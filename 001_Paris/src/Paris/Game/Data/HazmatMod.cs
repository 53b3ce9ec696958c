/*
 * Describes a mod that grants AcidCancel and costs polymer, bolts, silicon and a BulwarkSkin. It
 * carries the Frail side effect, requires Colonel rank and uses localisation IDs 1564 and 1565.
 * All data is static and the same for every instance.
 */
namespace Paris.Game.Data
{
    public class HazmatMod : ModInfo
    { 
        /// <summary>
        /// The getters return these shared arrays directly, with no defensive copy, so they are
        /// effectively read-only.
        /// </summary>
        private static readonly ModFX[] m_skills = new ModFX[] { ModFX.AcidCancel };
        private static readonly MaterialRequirement[] m_mats = new MaterialRequirement[] {
            new MaterialRequirement(ItemType.QualityPolymer, 8),
            new MaterialRequirement(ItemType.QualityBolt, 2),
            new MaterialRequirement(ItemType.QualitySilicon, 2),
            new MaterialRequirement(ItemType.BulwarkSkin, 1) };
        private static readonly ModFX[] m_sideEffects = new ModFX[] { ModFX.Frail };
       
        #region Inherited Members
        public override int NameLocID
        {
            get { return 1564; }
        }

        public override int DescriptionLocID
        {
            get { return 1565; }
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

/*
 * Describes a mod that grants ElectricCancel and costs 12 Rubber, aramid, a QuantumChip and a
 * BulwarkSkin. It carries the Frail side effect, requires General rank and uses localisation IDs
 * 1598 and 1599. All values are static per type.
 */
namespace Paris.Game.Data
{
    public class RubberSkinMod : ModInfo
    { 
        /// <summary>
        /// These arrays are created once and returned by reference from every getter. Modifying one
        /// would change RubberSkinMod everywhere.
        /// </summary>
        private static readonly ModFX[] m_skills = new ModFX[] { ModFX.ElectricCancel };
        private static readonly MaterialRequirement[] m_mats = new MaterialRequirement[] {
            new MaterialRequirement(ItemType.Rubber, 12),
            new MaterialRequirement(ItemType.QualityAramid, 2),
            new MaterialRequirement(ItemType.QuantumChip, 1),
            new MaterialRequirement(ItemType.BulwarkSkin, 1) };
        private static readonly ModFX[] m_sideEffects = new ModFX[] { ModFX.Frail };

        #region Inherited Members
        public override int NameLocID
        {
            get { return 1598; }
        }

        public override int DescriptionLocID
        {
            get { return 1599; }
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

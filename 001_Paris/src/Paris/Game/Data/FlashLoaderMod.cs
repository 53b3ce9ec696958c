/*
 * Describes a mod that grants InstantReload and costs aluminum, silicon, pins and two MegaRotors.
 * It carries the Frail and Weakling side effects, requires LieutenantColonel rank and uses
 * localisation IDs 1550 and 1551. Every value is static and identical across instances.
 */
namespace Paris.Game.Data
{
    public class FlashLoaderMod : ModInfo
    { 
        /// <summary>
        /// The arrays are allocated once per type and returned without copying. Every caller
        /// therefore sees the same objects, and they must not be written to.
        /// </summary>
        private static readonly ModFX[] m_skills = new ModFX[] { ModFX.InstantReload };
        private static readonly MaterialRequirement[] m_mats = new MaterialRequirement[] {
            new MaterialRequirement(ItemType.QualityAluminum, 8),
            new MaterialRequirement(ItemType.Silicon, 2),
            new MaterialRequirement(ItemType.QualityPin, 2),
            new MaterialRequirement(ItemType.MegaRotor, 2) };
        private static readonly ModFX[] m_sideEffects = new ModFX[] { ModFX.Frail, ModFX.Weakling };

        #region Inherited Members
        public override int NameLocID
        {
            get { return 1550; }
        }

        public override int DescriptionLocID
        {
            get { return 1551; }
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
            get { return Ranks.LieutenantColonel; }
        }
        #endregion
    }
}

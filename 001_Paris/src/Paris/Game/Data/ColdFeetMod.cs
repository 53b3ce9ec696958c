/*
 * Describes a mod that grants FireCancel and costs Aramid, bolts, silicon and a CPUCooler. It
 * carries the Frail side effect, requires Colonel rank and uses localisation IDs 1532 and 1533.
 * All properties return constants or static data.
 */
namespace Paris.Game.Data
{
    public class ColdFeetMod : ModInfo
    { 
        /// <summary>
        /// Each getter returns these static arrays as they are, with no copy, so the same array
        /// objects are handed to every caller and must not be modified.
        /// </summary>
        private static readonly ModFX[] m_skills = new ModFX[] { ModFX.FireCancel };
        private static readonly MaterialRequirement[] m_mats = new MaterialRequirement[] {
            new MaterialRequirement(ItemType.Aramid, 8),
            new MaterialRequirement(ItemType.QualityBolt, 2),
            new MaterialRequirement(ItemType.QualitySilicon, 2),
            new MaterialRequirement(ItemType.CPUCooler, 1) };
        private static readonly ModFX[] m_sideEffects = new ModFX[] { ModFX.Frail };
       
        #region Inherited Members
        public override int NameLocID
        {
            get { return 1532; }
        }

        public override int DescriptionLocID
        {
            get { return 1533; }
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

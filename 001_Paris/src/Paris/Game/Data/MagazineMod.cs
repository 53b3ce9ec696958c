/*
 * Describes a mod that grants LargeClip and costs aluminum, Lead, Silicon and bolts. It carries
 * the SlowReload side effect, requires Captain rank and uses localisation IDs 1580 and 1581. Each
 * property returns a constant or a static array shared across instances.
 */
namespace Paris.Game.Data
{
    public class MagazineMod : ModInfo
    { 
        /// <summary>
        /// These static arrays are shared by every MagazineMod and handed out without copying, so
        /// treat them as read-only.
        /// </summary>
        private static readonly ModFX[] m_skills = new ModFX[] { ModFX.LargeClip };
        private static readonly MaterialRequirement[] m_mats = new MaterialRequirement[] {
            new MaterialRequirement(ItemType.QualityAluminum,  8),
            new MaterialRequirement(ItemType.Lead,             4),
            new MaterialRequirement(ItemType.Silicon,          2),
            new MaterialRequirement(ItemType.RegularBolt,      2) };
        private static readonly ModFX[] m_sideEffects = new ModFX[] { ModFX.SlowReload };

        #region Inherited Members
        public override int NameLocID
        {
            get { return 1580; }
        }

        public override int DescriptionLocID
        {
            get { return 1581; }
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
            get { return Ranks.Captain; }
        }
        #endregion
    }
}

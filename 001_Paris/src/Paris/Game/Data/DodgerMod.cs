/*
 * Describes a mod that grants Evasion and costs Rubber, Silicon, pins and a BlitzhoundPaw. It
 * carries the BluntEdge side effect and requires Lieutenant rank. DodgerPlusMod derives from this
 * class and does not override NameLocID or Skills, so it reuses this class's name ID 1538 and its
 * Evasion skill.
 */
namespace Paris.Game.Data
{
    public class DodgerMod : ModInfo
    { 
        /// <summary>
        /// These fields are private, so DodgerPlusMod's own m_mats is a separate field. The Skills
        /// getter here still reads this class's m_skills for both classes.
        /// </summary>
        private static readonly ModFX[] m_skills = new ModFX[] { ModFX.Evasion };
        private static readonly MaterialRequirement[] m_mats = new MaterialRequirement[] {
            new MaterialRequirement(ItemType.Rubber,  8),
            new MaterialRequirement(ItemType.Silicon, 2),
            new MaterialRequirement(ItemType.RegularPin, 2),
            new MaterialRequirement(ItemType.BlitzhoundPaw, 1) };
        private static readonly ModFX[] m_sideEffects = new ModFX[] { ModFX.BluntEdge };

        #region Inherited Members
        public override int NameLocID
        {
            get { return 1538; }
        }

        public override int DescriptionLocID
        {
            get { return 1539; }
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
            get { return Ranks.Lieutenant; }
        }
        #endregion
    }
}

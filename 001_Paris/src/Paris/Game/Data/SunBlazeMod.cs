/*
 * Describes a mod that grants ColdCancel and costs ScarletPelt, a NapalmTank, a QuantumChip and a
 * FusionCore. It carries the Frail side effect, requires General rank and uses localisation IDs
 * 1608 and 1609. The values are constant across instances.
 */
namespace Paris.Game.Data
{
    public class SunBlazeMod : ModInfo
    {
        /// <summary>
        /// The getters return these static arrays directly, so every caller shares one copy.
        /// Writing to it would change the mod's data for all instances.
        /// </summary>
        private static readonly ModFX[] m_skills = new ModFX[] { ModFX.ColdCancel };
        private static readonly MaterialRequirement[] m_mats = new MaterialRequirement[] {
            new MaterialRequirement(ItemType.ScarletPelt, 7),
            new MaterialRequirement(ItemType.NapalmTank, 1),
            new MaterialRequirement(ItemType.QuantumChip, 1),
            new MaterialRequirement(ItemType.FusionCore, 1) };
        private static readonly ModFX[] m_sideEffects = new ModFX[] { ModFX.Frail };

        #region Inherited Members
        public override int NameLocID
        {
            get { return 1608; }
        }

        public override int DescriptionLocID
        {
            get { return 1609; }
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

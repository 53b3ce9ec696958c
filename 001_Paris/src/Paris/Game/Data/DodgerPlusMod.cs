/*
 * Upgraded Dodger mod that keeps DodgerMod's name and Evasion skill. It replaces the description,
 * the material list and the rank, which rises to LieutenantColonel, and it drops all side effects.
 */
namespace Paris.Game.Data
{
    public class DodgerPlusMod : DodgerMod
    {
        /// <summary>
        /// This field hides nothing in DodgerMod, because that class's m_mats is private. The
        /// MaterialsNeeded override below is what makes this list the one callers see.
        /// </summary>
        private static readonly MaterialRequirement[] m_mats = new MaterialRequirement[] {
            new MaterialRequirement(ItemType.QualityLeather,  8),
            new MaterialRequirement(ItemType.Silicon,         2),
            new MaterialRequirement(ItemType.QualityPin,      2),
            new MaterialRequirement(ItemType.BlitzhoundPaw,   2) };

        #region Inherited Members
        public override int DescriptionLocID
        {
            get { return 1541; }
        }

        public override MaterialRequirement[] MaterialsNeeded
        {
            get { return m_mats; }
        }

        /// <summary>
        /// ModInfo.msEmpty stands in for DodgerMod's BluntEdge side effect, so this version reports
        /// no side effects.
        /// </summary>
        public override ModFX[] SideEffects
        {
            get { return ModInfo.msEmpty; }
        }

        public override Ranks RequiredRank
        {
            get { return Ranks.LieutenantColonel; }
        }
        #endregion
    }
}

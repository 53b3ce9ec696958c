/*
 * Upgraded Resistor mod that extends ResistorMod. It replaces the description, materials and rank,
 * which becomes Major, and it clears the side effects. NameLocID and Skills are not overridden
 * here, so they come from ResistorMod.
 */
namespace Paris.Game.Data
{
    public class ResistorPlusMod : ResistorMod
    {
        /// <summary>
        /// This is a private static list separate from any field in ResistorMod. Only the
        /// MaterialsNeeded override below exposes it.
        /// </summary>
        private static readonly MaterialRequirement[] m_mats = new MaterialRequirement[] {
            new MaterialRequirement(ItemType.Aramid, 8),
            new MaterialRequirement(ItemType.Ceramic, 3),
            new MaterialRequirement(ItemType.Silicon, 2),
            new MaterialRequirement(ItemType.TurtleShell, 1) };

        #region Inherited Members
        public override int DescriptionLocID
        {
            get { return 1595; }
        }

        public override MaterialRequirement[] MaterialsNeeded
        {
            get { return m_mats; }
        }

        /// <summary>
        /// Returns the shared empty ModInfo.msEmpty, so this version reports no side effects
        /// whatever ResistorMod defines.
        /// </summary>
        public override ModFX[] SideEffects
        {
            get { return ModInfo.msEmpty; }
        }

        public override Ranks RequiredRank
        {
            get { return Ranks.Major; }
        }
        #endregion
    }
}

/*
 * Upgraded Geomancer mod that keeps GeomancerMod's name and ElementalUp skill. It swaps in its own
 * description, a material list with no Amber and a KinglyStone added, and LieutenantColonel rank,
 * and it has no side effects.
 */
namespace Paris.Game.Data
{
    public class GeomancerPlusMod : GeomancerMod
    {
        /// <summary>
        /// This is a separate private field from GeomancerMod's m_mats. The list is only exposed
        /// through the MaterialsNeeded override below.
        /// </summary>
        private static readonly MaterialRequirement[] m_mats = new MaterialRequirement[] {
            new MaterialRequirement(ItemType.Silicon, 4),
            new MaterialRequirement(ItemType.RubyEye, 2),
            new MaterialRequirement(ItemType.SapphireCore, 1),
            new MaterialRequirement(ItemType.KinglyStone, 1) };

        #region Inherited Members
        public override int DescriptionLocID
        {
            get { return 1557; }
        }

        public override MaterialRequirement[] MaterialsNeeded
        {
            get { return m_mats; }
        }

        /// <summary>
        /// Returns the shared ModInfo.msEmpty in place of the base mod's LostBullet and PricyBullet
        /// side effects.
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

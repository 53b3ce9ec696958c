/*
 * Describes a mod that grants ElementalUp and costs Amber, Silicon, a RubyEye and a SapphireCore.
 * It carries the LostBullet and PricyBullet side effects and requires Lieutenant rank.
 * GeomancerPlusMod inherits this class's name ID 1554 and its Skills without overriding them.
 */
namespace Paris.Game.Data
{
    public class GeomancerMod : ModInfo
    { 
        /// <summary>
        /// The Skills getter reads this private static array, and it serves both this class and
        /// GeomancerPlusMod. Editing the array therefore changes the skill for both mods.
        /// </summary>
        private static readonly ModFX[] m_skills = new ModFX[] { ModFX.ElementalUp };
        private static readonly MaterialRequirement[] m_mats = new MaterialRequirement[] {
            new MaterialRequirement(ItemType.Amber, 6),
            new MaterialRequirement(ItemType.Silicon, 2),
            new MaterialRequirement(ItemType.RubyEye, 1),
            new MaterialRequirement(ItemType.SapphireCore, 1) };
        private static readonly ModFX[] m_sideEffects = new ModFX[] { ModFX.LostBullet, ModFX.PricyBullet };

        #region Inherited Members
        public override int NameLocID
        {
            get { return 1554; }
        }

        public override int DescriptionLocID
        {
            get { return 1555; }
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

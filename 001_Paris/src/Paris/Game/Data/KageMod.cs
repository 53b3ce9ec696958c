/*
 * Describes a mod that grants Assassin and costs BladeShard, Silicon, a BladeTooth and
 * BurningBlood. It carries the LostBullet and SlowReload side effects, requires Major rank and
 * uses localisation IDs 1574 and 1575. The values are fixed per type.
 */
namespace Paris.Game.Data
{
    public class KageMod : ModInfo
    { 
        /// <summary>
        /// These arrays are static, so one copy serves all instances. The getters return them
        /// without copying, and callers must leave them unchanged.
        /// </summary>
        private static readonly ModFX[] m_skills = new ModFX[] { ModFX.Assassin };
        private static readonly MaterialRequirement[] m_mats = new MaterialRequirement[] {
            new MaterialRequirement(ItemType.BladeShard, 4),
            new MaterialRequirement(ItemType.Silicon, 2),
            new MaterialRequirement(ItemType.BladeTooth, 1),
            new MaterialRequirement(ItemType.BurningBlood, 1) };
        private static readonly ModFX[] m_sideEffects = new ModFX[] { ModFX.LostBullet, ModFX.SlowReload };

        #region Inherited Members
        public override int NameLocID
        {
            get { return 1574; }
        }

        public override int DescriptionLocID
        {
            get { return 1575; }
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
            get { return Ranks.Major; }
        }
        #endregion
    }
}

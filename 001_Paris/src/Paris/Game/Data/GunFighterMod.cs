/*
 * Describes a mod that grants TriggerHappy and costs copper, Silicon, springs and a DoomsdayPod.
 * It carries the LostBullet side effect, requires Major rank and uses localisation IDs 1560 and
 * 1561. Every property returns fixed data.
 */
namespace Paris.Game.Data
{
    public class GunFighterMod : ModInfo
    { 
        /// <summary>
        /// These static arrays are created once and returned to every caller without copying. Any
        /// write to them would alter this mod for all instances.
        /// </summary>
        private static readonly ModFX[] m_skills = new ModFX[] { ModFX.TriggerHappy };
        private static readonly MaterialRequirement[] m_mats = new MaterialRequirement[] {
            new MaterialRequirement(ItemType.QualityCopper, 8),
            new MaterialRequirement(ItemType.Silicon, 2),
            new MaterialRequirement(ItemType.RegularSpring, 2),
            new MaterialRequirement(ItemType.DoomsdayPod, 1) };
        private static readonly ModFX[] m_sideEffects = new ModFX[] { ModFX.LostBullet };

        #region Inherited Members
        public override int NameLocID
        {
            get { return 1560; }
        }

        public override int DescriptionLocID
        {
            get { return 1561; }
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

/*
 * Describes a mod that grants Adrenaline and costs Tusk, Silicon, a BlitzhoundFang and a
 * SapphireCore. It carries HarmlessWeapon as its side effect, requires Lieutenant rank and uses
 * localisation IDs 1536 and 1537.
 */
namespace Paris.Game.Data
{
    public class DangerZoneMod : ModInfo
    {
        /// <summary>
        /// These static arrays are shared by all instances and returned directly by the overridden
        /// properties. Changing an element through a getter would change the mod's data everywhere.
        /// </summary>
        private static readonly ModFX[] m_skills = new ModFX[] { ModFX.Adrenaline };
        private static readonly MaterialRequirement[] m_mats = new MaterialRequirement[] {
            new MaterialRequirement(ItemType.Tusk, 4),
            new MaterialRequirement(ItemType.Silicon, 2),
            new MaterialRequirement(ItemType.BlitzhoundFang, 1),
            new MaterialRequirement(ItemType.SapphireCore, 1) };
        private static readonly ModFX[] m_sideEffects = new ModFX[] { ModFX.HarmlessWeapon };

        #region Inherited Members
        public override int NameLocID
        {
            get { return 1536; }
        }

        public override int DescriptionLocID
        {
            get { return 1537; }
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

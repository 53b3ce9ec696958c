/*
 * Describes a mod that grants EquipBounce and costs four materials, including 8 Rubber. It brings
 * the TinyClip and TriggerLazy side effects, requires Colonel rank and uses localisation IDs 1528
 * and 1529. Every property returns a constant or one of the static arrays below, so all instances
 * report the same data.
 */
namespace Paris.Game.Data
{
    public class BounceAmmoMod : ModInfo
    { 
        /// <summary>
        /// These arrays are created once and shared by every instance, and the getters return them
        /// directly. A caller that writes into a returned array changes it for all BounceAmmoMod
        /// objects, so treat the arrays as read-only.
        /// </summary>
        private static readonly ModFX[] m_skills = new ModFX[] { ModFX.EquipBounce };
        private static readonly MaterialRequirement[] m_mats = new MaterialRequirement[] {
            new MaterialRequirement(ItemType.Rubber, 8),
            new MaterialRequirement(ItemType.QualityBolt, 2),
            new MaterialRequirement(ItemType.QualitySilicon, 2),
            new MaterialRequirement(ItemType.FetidPulp, 1) };
        private static readonly ModFX[] m_sideEffects = new ModFX[] { ModFX.TinyClip, ModFX.TriggerLazy };

        #region Inherited Members
        public override int NameLocID
        {
            get { return 1528; }
        }

        public override int DescriptionLocID
        {
            get { return 1529; }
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
            get { return Ranks.Colonel; }
        }
        #endregion
    }
}

/*
 * Defines an electrical ammunition part that needs Major rank and costs 3599.95. It takes four
 * crafting materials and uses the player spark-shot projectile with the large bullet sound.
 */
namespace Paris.Game.Data
{
    public class SparkShot : AmmunitionPartInfo
    {
        private static readonly float[] m_stats = new float[] { 150, 35, 0, 0, 0, 0, 0, 1.7f };
        private static readonly MaterialRequirement[] m_mats = new MaterialRequirement[]
        {
            new MaterialRequirement(ItemType.QualityLead, 10),
            new MaterialRequirement(ItemType.Polymer, 8),
            new MaterialRequirement(ItemType.QualityCopper, 6),
            new MaterialRequirement(ItemType.FuelCell, 2),
        };

        public override int NameLocID { get { return 1049; } }
        public override int DescriptionLocID { get { return 1050; } }
        /// <summary>
        /// Cloned on each read, so callers can modify the result without touching the shared
        /// m_stats. Index 0 is 150 and index 1 is 35.
        /// </summary>
        public override float[] Stats { get { return (float[])m_stats.Clone(); } }
        public override MaterialRequirement[] MaterialsNeeded { get { return m_mats; } }
        public override float Price { get { return 3599.95f; } }
        public override Ranks RequiredRank { get { return Ranks.Major; } }

        public override ProjectileSettingType ProjectileSetting
        {
            get
            {
                return ProjectileSettingType.PlayerSparkShot;
            }
        }
        public override SndID SoundFX
        {
            get
            {
                return SndID.GunBulletType_Large;
            }
        }
        /// <summary>
        /// Pairs with the nonzero value at stat index 1, giving this round its electrical element.
        /// The other ammunition parts shown leave that index at 0.
        /// </summary>
        public override ElementalType ELMType
        {
            get
            {
                return ElementalType.Electrical;
            }
        }
    }
}

/*
 * Defines a missile ammunition part that needs LieutenantColonel rank and costs 5999.95. It takes
 * four crafting materials and uses the player super-missile projectile setting with the large
 * bullet sound.
 */
namespace Paris.Game.Data
{
    public class SuperMissile : AmmunitionPartInfo
    {
        private static readonly float[] m_stats = new float[] { 145, 0, 0, 0, 0, 0, 0, 2.5f };
        private static readonly MaterialRequirement[] m_mats = new MaterialRequirement[]
        {
            new MaterialRequirement(ItemType.QualityAluminum, 12),
            new MaterialRequirement(ItemType.Galena, 4),
            new MaterialRequirement(ItemType.Silicon, 4),
            new MaterialRequirement(ItemType.ImperialAlloy, 2),
        };

        public override int NameLocID { get { return 1051; } }
        public override int DescriptionLocID { get { return 1052; } }
        /// <summary>
        /// Cloned on each read so m_stats stays unchanged. Index 0 is 145 and index 7 is 2.5, both
        /// above SniperMissile's 130 and 2.2.
        /// </summary>
        public override float[] Stats { get { return (float[])m_stats.Clone(); } }
        public override MaterialRequirement[] MaterialsNeeded { get { return m_mats; } }
        public override float Price { get { return 5999.95f; } }
        public override Ranks RequiredRank { get { return Ranks.LieutenantColonel; } }
        public override ProjectileSettingType ProjectileSetting { get { return ProjectileSettingType.PlayerSuperMissile; } }
        public override SndID SoundFX
        {
            get
            {
                return SndID.GunBulletType_Large;
            }
        }
    }
}

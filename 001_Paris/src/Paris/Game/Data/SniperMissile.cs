/*
 * Defines a missile ammunition part that needs Colonel rank and costs 9999.95. It requires four
 * crafting materials, uses the player sniper-missile projectile setting and plays the homing
 * bullet sound.
 */
namespace Paris.Game.Data
{
    public class SniperMissile : AmmunitionPartInfo
    {
        private static readonly float[] m_stats = new float[] { 130, 0, 0, 0, 0, 0, 0, 2.2f };
        private static readonly MaterialRequirement[] m_mats = new MaterialRequirement[]
        {
            new MaterialRequirement(ItemType.Titanium, 12),
            new MaterialRequirement(ItemType.DepletedUranium, 6),
            new MaterialRequirement(ItemType.Galena, 4),
            new MaterialRequirement(ItemType.QualityBolt, 2),
        };

        public override int NameLocID { get { return 1045; } }
        public override int DescriptionLocID { get { return 1046; } }
        /// <summary>
        /// Returns a clone, so a caller may change its copy without altering m_stats for later
        /// reads. Index 0 holds 130 and index 7 holds 2.2.
        /// </summary>
        public override float[] Stats { get { return (float[])m_stats.Clone(); } }
        public override MaterialRequirement[] MaterialsNeeded { get { return m_mats; } }
        public override ProjectileSettingType ProjectileSetting { get { return ProjectileSettingType.PlayerSniperMissile; } }

        public override float Price { get { return 9999.95f; } }
        public override Ranks RequiredRank { get { return Ranks.Colonel; } }
        public override SndID SoundFX
        {
            get
            {
                return SndID.GunBulletType_Homing;
            }
        }
    }
}

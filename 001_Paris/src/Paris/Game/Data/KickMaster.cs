namespace Paris.Game.Data
{
    /// <summary>
    /// Defines the KickMaster burst-fire assault rifle. The constructor sets its IDs, stats (clip
    /// size 16) and a placeholder crafting list. Three overrides make every instance report rank
    /// Recruit, a price of 0 and one in-app purchase requirement, BackerKnifeGun.
    /// </summary>
    public class KickMaster : GunData
    {
        #region Constructor
        public KickMaster()
        {
            NameLocID = 2593;
            DescriptionLocID = 2594;

            TriggerType = ShotType.Burst;
            this.GunType = GunType.AssaultRifle;

            //DAMAGE, RANGE, SPRAY, DRAIN, CRIT_CHANCE, CLIP_SIZE, RELOAD, FPS
            Stats = new float[] { 160, 0, 2, 16, 2.4f, 16, 80, 4.2f };

            // The crafting list holds one MaterialRequirement.None entry instead of being empty or
            // null.
            MaterialsNeeded = new MaterialRequirement[] { MaterialRequirement.None };
        }
        #endregion

        #region Properties
        /// <summary>
        /// Returns the constant Ranks.Recruit and ignores any rank value stored in the base class.
        /// </summary>
        public override Ranks RequiredRank
        {
            get
            {
                return Ranks.Recruit;
            }
        }

        public override float Price
        {
            get
            {
                return 0;
            }
        }

        public override IAP[] IAPRequirement
        {
            get
            {
                return m_iapRequirements;
            }
        }

        /// <summary>
        /// Static and readonly, so every KickMaster instance returns this same one-element array
        /// from IAPRequirement rather than allocating its own.
        /// </summary>
        static readonly IAP[] m_iapRequirements = new IAP[] { IAP.BackerKnifeGun };
        #endregion
    }
}

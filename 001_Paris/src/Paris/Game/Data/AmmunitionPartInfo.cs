/*
 * Base class for ammunition parts. Each subclass supplies constants such as stats, materials,
 * price, sound and a ProjectileSetting. At construction, this class turns that setting's bullet
 * flags into a primary and a secondary ammunition type. The animation ID and sell price are also
 * derived from the subclass values, and ComputeStats copies the subclass Stats into the computed
 * stats.
 */
using System;
using System.Collections.Generic;
using Paris.Game.Data;
using Paris.System.Utilities;

namespace Paris.Game.Data
{
	/// <summary>
	/// Contains all solvent ammunition weapon part information
	/// </summary>
	public abstract class AmmunitionPartInfo : GunPartInfo
	{
        private static readonly int m_availableStats = 3;
        protected AmmunitionType m_primaryType = AmmunitionType.Standard;
        protected AmmunitionType m_secondaryType = AmmunitionType.Standard;

        #region Constructor
        /// <summary>
        /// Default construtor of ammunition part info
        /// </summary>
		public AmmunitionPartInfo()
		{
            // This runs before any derived constructor body, but ProjectileSetting is virtual and
            // dispatches to the subclass override. Overrides must therefore return values that
            // need no derived fields.
            var flags = BulletData.GetInfo( ProjectileSetting ).Flags;

            // Fragment needs to be first since other ammo types have the fragment flag
            if( flags.HasFlag( BulletFlags.Fragment ) )
            {
                m_primaryType = AmmunitionType.Fragment;
                flags = flags.Remove( BulletFlags.Fragment );
                // Merges in the flags of the setting the fragments themselves use, minus LeadShot.
                // The first of those behaviours found by the scan below then becomes the secondary
                // type.
                flags = flags | BulletData.GetInfo( BulletData.GetInfo( ProjectileSetting ).FragmentSetting ).Flags.Remove( BulletFlags.LeadShot );
            }

            // Scans from Pierce through Homing in enum order. The first matching type fills the
            // primary while it is still Standard, the next different one fills the secondary, and
            // any further matches are ignored. For example, flags holding Pierce and Homing give
            // primary Pierce and secondary Homing.
            for( int i = (int)AmmunitionType.Pierce; i <= (int)AmmunitionType.Homing; i++ )
            {
                var b = BulletData.ToBulletFlags( (AmmunitionType)i );
                if( flags.HasFlag( b ) )
                {
                    if( m_primaryType == AmmunitionType.Standard )
                        m_primaryType = (AmmunitionType)i;
                    else if( m_secondaryType == AmmunitionType.Standard && m_primaryType != (AmmunitionType)i )
                        m_secondaryType = (AmmunitionType)i;
                }
            }
        }

        #endregion

        #region Public Methods

        public override WeaponParts PartType
		{
			get { return WeaponParts.Ammunition; }
		}

		public override float Priority
		{
			get { return 0.0009999999f; }
		}

		public override int AvailableStats
		{
			get { return m_availableStats; }
		}

        public AmmunitionType PrimaryAmmoType
        {
            get { return m_primaryType; }
        }

        public AmmunitionType SecondaryAmmoType
        {
            get { return m_secondaryType; }
        }

        public virtual SndID SoundFX
        {
            get { return SndID.None; }
        }

        public virtual ProjectileSettingType ProjectileSetting
        {
            get { return ProjectileSettingType.Player; }
        }

        public override int AnimationID
        {
            get { return (int)(BulletData.GetInfo(ProjectileSetting).BulletAnimation); }
        }

        public override Ranks RequiredRank
        {
            get { return Ranks.Recruit; }
        }

        public override float SellPrice
        {
            get
            {   
                // Half the price, truncated to a whole number: 9999.95 gives 4999 and 499.95 gives
                // 249.
                return (int)(Price * 0.5f);
            }
        }

        #endregion

        protected override void ComputeStats()
        {
            mComputedStats = Stats;
        }
    }
}

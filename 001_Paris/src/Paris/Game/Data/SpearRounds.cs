/*
 * Defines a cheap piercing ammunition part available from Private rank. It uses a tungsten recipe,
 * the spear-rounds projectile setting and the pierce sound.
 */
using System;
using Paris.Game.Data;

namespace Paris.Game.Data
{
    public class SpearRounds : AmmunitionPartInfo
    {
    
        #region Private members

        /// <summary>
        /// Slots follow the labelled order read through Stats; all but DMG and WT are zero.
        /// </summary>
        private static readonly float[] m_stats = {        
			/*DMG*/     120f,		
			/*ELM*/     0f,		
			/*RNG*/     0f,		
			/*SPD*/     0f,		
			/*MAG*/     0f,		
			/*CLP*/     0f,		
			/*ACC*/     0f,		
			/*WT */     1.2f,		
	    }; 

        private static readonly MaterialRequirement[] m_mats = {        
		    new MaterialRequirement(ItemType.Copper, 8),		
		    new MaterialRequirement(ItemType.Lead, 2),		
		    new MaterialRequirement(ItemType.Tungsten, 6),		
	    };

        #endregion

        #region Public Interface

        public override Int32 NameLocID
		{
			get { return 941; }
		}

		public override Int32 DescriptionLocID
		{
			get { return 942; }
		}
		
		public override Single Price
		{
			get { return 499.95f; }
		}

		public override MaterialRequirement[] MaterialsNeeded
		{
			get { return m_mats; }
		}

		public override Single[] Stats
		{
			// A fresh clone per call keeps the static table intact.
			get { return (float[])m_stats.Clone(); }
		}
        #endregion
        
		/// <summary>
		/// The base constructor reads this before this class's constructor body runs, turning its
		/// bullet flags into the ammo types.
		/// </summary>
		public override ProjectileSettingType ProjectileSetting 
		{ 
			get { return ProjectileSettingType.PlayerSpearRounds; }
		}

        public override Ranks RequiredRank
        {
            get
            {
                return Ranks.Private;
            }
        }

		public override SndID SoundFX 
		{ 
			get { return SndID.GunBulletType_Pierce; }
		}
    }
}

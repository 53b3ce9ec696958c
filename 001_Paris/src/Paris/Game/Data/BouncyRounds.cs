/*
 * Defines a low-cost bouncing ammunition part available from Private rank. It has no elemental
 * stat and a two-material recipe of copper and steel.
 */
using System;
using Paris.Game.Data;

namespace Paris.Game.Data
{
    public class BouncyRounds : AmmunitionPartInfo
    {
        #region Private members

        private static readonly float[] m_stats = {		
			/*DMG*/     110f,		
			/*ELM*/     0f,		
			/*RNG*/     0f,		
			/*SPD*/     0f,		
			/*MAG*/     0f,		
			/*CLP*/     0f,		
			/*ACC*/     0f,		
			/*WT */     0.7f,		
	    }; 

        private static readonly MaterialRequirement[] m_mats = {        
		    new MaterialRequirement(ItemType.Copper, 6),		
		    new MaterialRequirement(ItemType.Steel, 10),		
	    };

        #endregion

        #region Public Interface

        public override Int32 NameLocID
		{
			get { return 943; }
		}

		public override Int32 DescriptionLocID
		{
			get { return 944; }
		}
		
		public override Single Price
		{
			// Base SellPrice halves and truncates this to 249.
			get { return 499.95f; }
		}

		public override MaterialRequirement[] MaterialsNeeded
		{
			get { return m_mats; }
		}

		public override Single[] Stats
		{
			// A copy per call, so the static table keeps the reference values.
			get { return (float[])m_stats.Clone(); }
		}
        #endregion
        
		/// <summary>
		/// The base constructor reads this to derive the ammo types, so it must not rely on
		/// instance fields.
		/// </summary>
		public override ProjectileSettingType ProjectileSetting 
		{ 
			get { return ProjectileSettingType.PlayerBounce; } 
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
			get { return SndID.GunBulletType_Bounce; } 
		}
    }
}
